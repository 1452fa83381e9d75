public enum TaskType {
	KillPeacefulAnimal,
	KillPredator,
	KillBoss,
	FeedChild
}
