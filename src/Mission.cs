using UnityEngine;

// A mission: counts the tasks of its type up to its goal.
public class Mission : MonoBehaviour {
	public TaskType taskType;
	public int goal;
	public int progress;

	public static void Progress(TaskType taskType, int amount) {
		foreach (Mission mission in FindObjectsOfType<Mission>()) {
			if (mission.taskType == taskType) {
				mission.progress = System.Math.Min(mission.progress + amount, mission.goal);
			}
		}
	}
}
