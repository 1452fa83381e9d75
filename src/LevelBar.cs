using UnityEngine;

public class LevelBar : MonoBehaviour {
	public int Fill { get; set; }
	public int MaxValue { get; set; }
}
