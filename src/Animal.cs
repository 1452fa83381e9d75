using UnityEngine;

public class Animal : MonoBehaviour {
	public int side;
	[HideInInspector]
	public Ability[] abilities;
	[HideInInspector]
	public Animator animator;
	[HideInInspector]
	public AudioSource audioSource;
	[HideInInspector]
	public Rigidbody rb;

	void Awake() {
		animator = GetComponent<Animator>();
		audioSource = GetComponent<AudioSource>();
		rb = GetComponent<Rigidbody>();
		abilities = GetComponentsInChildren<Ability>(true);
		foreach (Ability a in abilities) {
			a.animal = this;
		}
	}

	void Start() {
		foreach (Ability a in abilities) {
			a.AbilityStart();
		}
	}

	public T GetAbility<T>() where T : Ability {
		foreach (Ability a in abilities) {
			if (a is T t) {
				return t;
			}
		}
		return null;
	}
}
