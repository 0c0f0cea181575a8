// A plain stand-in for the Unity engine, not Unity itself: the scene, the frame loop, time, input and the
// device, with only the members that the scripts and example/ call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Removes a GameObject from the scene at once, unlike Unity, which destroys it at the end
		/// of the frame. A component passed here is ignored, where Unity would remove it.
		/// </summary>
		public static void Destroy(Object o) {
			GameObject.scene.Remove(o as GameObject);
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.name = name;
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive(bool value) {
			activeSelf = value;
		}

		/// <summary>
		/// A method that no script has is skipped silently here; Unity's SendMessage by default
		/// logs an error when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
				m.Call(methodName, value);
		}

		public static GameObject Find(string name) {
			return scene.FirstOrDefault(g => g.activeSelf && g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Animation animation { get { return gameObject.animation; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type) {
			return gameObject.components.FirstOrDefault(c => c.GetType().Name == type);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		internal void Call(string method, params object[] args) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
		}

		public void Invoke(string method, float time) {
			Engine.due.Add(new Engine.Due { time = Time.time + time, script = this, method = method });
		}

		public bool IsInvoking(string method) {
			return Engine.due.Any(d => d.script == this && d.method == method);
		}

		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				// Any yield other than WaitForSeconds is queued at the current time, so a routine
				// yielding null from Update resumes in the same frame's due pass. Unity resumes it
				// on the next frame.
				Engine.due.Add(new Engine.Due { time = Time.time + (wait == null ? 0f : wait.seconds), script = this, routine = routine });
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class SerializeField : System.Attribute {
	}

	/// <summary>
	/// The engine's part that the scripts never call: a new level, and one frame of the loop.
	/// </summary>
	public static class Engine {
		internal class Due {
			public float time;
			public MonoBehaviour script;
			public string method;
			public IEnumerator routine;
		}

		internal static List<Due> due = new List<Due>();

		/// <summary>Empties the scene, and resets time, input and the device.</summary>
		public static void NewLevel() {
			GameObject.scene.Clear();
			due.Clear();
			Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0f;
			Input.mousePosition = Input.acceleration = Vector3.zero;
			Input.mouseButton = Input.wasHeld = false;
			Input.touches.Clear();
			Application.platform = RuntimePlatform.WindowsEditor;
			PlayerPrefs.values.Clear();
		}

		/// <summary>Start where not yet called, then Update and LateUpdate of every active script, then the
		/// Invoke calls and coroutines that are due.</summary>
		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.timeSinceLevelLoad = Time.time;
			List<MonoBehaviour> scripts = GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour s in scripts.Where(s => !s.started)) {
				s.started = true;
				s.Call("Start");
			}
			foreach (MonoBehaviour s in scripts)
				s.Call("Update");
			foreach (MonoBehaviour s in scripts)
				s.Call("LateUpdate");
			foreach (Due d in due.Where(d => d.time <= Time.time).ToList()) {
				due.Remove(d);
				if (d.method != null)
					d.script.Call(d.method);
				else
					d.script.StartCoroutine(d.routine);
			}
			Input.wasHeld = Input.mouseButton;
			Input.touches.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < Input.touches.Count; i++)
				Input.touches[i] = new Touch { position = Input.touches[i].position, phase = TouchPhase.Stationary };
		}
	}

	public static class Time {
		public static float deltaTime, time, timeSinceLevelLoad;
	}

	public static class Debug {
		public static void Log(object message) {
			System.Console.WriteLine(message);
		}
	}

	public static class Resources {
		public static Object Load(string path, System.Type type) {
			// Always null here; Unity returns the asset at that path when one exists.
			return null;
		}
	}

	public static class Screen {
		public static int width = 1280, height = 720;
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application {
		public static RuntimePlatform platform;
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) {
			return values.TryGetValue(key, out int v) ? v : 0;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>What the player's device gives; mouseButton and touches are set from outside, and the
	/// button's edges are taken between frames.</summary>
	public static class Input {
		public static Vector3 mousePosition, acceleration;
		public static bool mouseButton;
		internal static bool wasHeld;
		public static List<Touch> touches = new List<Touch>();

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		public static bool GetMouseButton(int button) {
			// The button index is ignored, so every button reads as the single mouseButton; Unity
			// tells buttons 0, 1 and 2 apart.
			return mouseButton;
		}

		public static bool GetMouseButtonDown(int button) {
			return mouseButton && !wasHeld;
		}

		public static bool GetMouseButtonUp(int button) {
			return !mouseButton && wasHeld;
		}
	}
}
