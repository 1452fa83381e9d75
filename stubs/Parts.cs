// Stand-in for the Unity engine: plain values, physics and animation parts, sound and the
// inspector attributes that the game's scripts use. Nothing is simulated or played.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 down => new Vector3(0f, -1f, 0f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1f, 1f, 1f, 1f);
	}

	[Flags]
	public enum RigidbodyConstraints {
		FreezePositionX = 2,
		FreezePositionZ = 8,
		FreezeRotation = 112
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class Animator : Component {
		Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => parameters[name] = value;

		public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;

		// No state machine consumes triggers here: a set trigger stays set.
		public void SetTrigger(string name) => SetBool(name, true);
	}

	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip) {
			Debug.Log("sound: " + clip.name);
		}
	}

	public abstract class PropertyAttribute : Attribute {
	}

	public class HeaderAttribute : PropertyAttribute {
		public HeaderAttribute(string header) {
		}
	}

	public class HideInInspector : Attribute {
	}
}
