// A plain stand-in for the Unity engine, not Unity itself: the components that the scripts use, holding
// their values and doing no physics, rendering or sound.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Transform : Component {
		public Vector3 position, localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt(Transform target) {
			rotation = Quaternion.LookRotation(target.position - position);
		}

		public void Rotate(float x, float y, float z) {
			rotation = rotation * Quaternion.Euler(x, y, z);
		}
	}

	public class Rigidbody : Component {
		public float mass = 1f;
		public bool isKinematic;
		public Vector3 centerOfMass;
	}

	public class Collider : Component {
		public bool enabled = true, isTrigger;
	}

	public class Collision {
		public Collider collider;
	}

	public class WheelCollider : Collider {
		public float steerAngle, brakeTorque, motorTorque, rpm;
	}

	public struct WheelHit {
	}

	/// <summary>Moves its transform only while enabled, never below the ground at y = 0.</summary>
	public class CharacterController : Collider {
		public void Move(Vector3 motion) {
			if (enabled) {
				Vector3 p = transform.position + motion;
				transform.position = new Vector3(p.x, System.MathF.Max(p.y, 0f), p.z);
			}
		}

		public void SimpleMove(Vector3 speed) {
			Move(speed * Time.deltaTime);
		}
	}

	/// <summary>Orthographic, looking along +Z, one world unit a pixel, the screen's centre at its x and y.</summary>
	public class Camera : Component {
		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(); } }
		public static Camera[] allCameras { get { return GameObject.scene.Where(g => g.activeSelf).Select(g => g.GetComponent<Camera>()).Where(c => c != null).ToArray(); } }

		public Vector3 WorldToScreenPoint(Vector3 p) {
			return p - transform.position + new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			return p + transform.position - new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		}

		public Ray ScreenPointToRay(Vector3 p) {
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), Vector3.forward);
		}
	}

	public enum WrapMode { Default, Loop }

	public class AnimationState {
		public WrapMode wrapMode;
		public int layer;
	}

	public class AnimationClip : Object {
	}

	/// <summary>Records the clips it is asked to play; a clip it does not hold does nothing.</summary>
	public class Animation : Component {
		Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		List<string> playing = new List<string>();

		public AnimationState this[string name] { get { return clips.GetValueOrDefault(name); } }

		public void AddClip(AnimationClip clip, string newName) {
			clips[newName] = new AnimationState();
		}

		public bool IsPlaying(string name) {
			return playing.Contains(name);
		}

		public void Play(string name) {
			if (clips.ContainsKey(name))
				playing = new List<string> { name };
		}

		public void CrossFade(string name) {
			Play(name);
		}

		public void PlayQueued(string name) {
			if (clips.ContainsKey(name))
				playing.Add(name);
		}
	}

	public class AudioClip : Object {
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	/// <summary>Keeps whether and from when it plays, its settings, and the clip last played as a one-shot.</summary>
	public class AudioSource : Component {
		public AudioClip clip, lastOneShot;
		public bool playOnAwake = true, loop;
		public float volume = 1f, pitch = 1f;
		public AudioRolloffMode rolloffMode;
		float playsFrom = -1f;

		public bool isPlaying { get { return playsFrom >= 0f && Time.time >= playsFrom; } }

		public void PlayDelayed(float delay) {
			playsFrom = Time.time + delay;
		}

		public void Stop() {
			playsFrom = -1f;
		}

		public void PlayOneShot(AudioClip clip) {
			lastOneShot = clip;
		}
	}

	public class TextMesh : Component {
		public string text = "";
		public Color color;
	}

	public class NavMeshAgent : Component {
		public Vector3 destination;

		public bool SetDestination(Vector3 target) {
			destination = target;
			return true;
		}
	}

	public class Texture2D : Object {
	}

	public class Sprite : Object {
	}
}

namespace UnityEngine.UI {
	class Image {
	}
}
