// Stand-in for the Unity engine (UnityEngine), the game's host: only the members that src/ and the example call.
// There is no physics, rendering or animation: Rigidbody, AudioSource and the Android activity print what they are
// asked to do. Engine, which is not Unity's, runs the scene's frames as the Unity player does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// An active copy in the scene, with copies of the original's components, awake at once.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var o = (GameObject)original;
			var copy = new GameObject(o.name) { tag = o.tag };
			foreach (var c in o.components) {
				if (!(c is Transform)) copy.Add(c.Copy());
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var b in copy.components.OfType<MonoBehaviour>()) b.Run("Awake");
			return copy;
		}

		// Gone from the scene after the frame.
		public static void Destroy (Object obj) {
			obj.destroyed = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T> () where T : Component, new() {
			return (T)Add(new T());
		}

		internal Component Add (Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);
		}

		// Calls the method of that name, public or private, on each of the object's scripts.
		public void SendMessage (string methodName, object value = null) {
			object[] args = value == null ? new object[0] : new[] { value };
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToArray()) received |= b.Send(methodName, args);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Copy () {
			return (Component)MemberwiseClone();
		}
	}

	public class MonoBehaviour : Component {
		private bool awoken;
		private bool started;

		// Awake and Start once each, Update every time.
		internal void Run (string message) {
			if (message == "Awake") {
				if (awoken) return;
				awoken = true;
			}
			if (message == "Start") {
				if (started) return;
				started = true;
			}
			Send(message, new object[0]);
		}

		internal bool Send (string message, object[] args) {
			var method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
			if (method != null) method.Invoke(this, args);
			return method != null;
		}
	}

	// Not Unity's API: the scene, and its frames as the Unity player runs them.
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject>();

		public static void NewScene () {
			scene.Clear();
			Time.timeScale = 1f;
		}

		// Every Awake, then every Start not yet run, then Update, on the active objects; then the destroyed are gone.
		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			var behaviours = scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
			foreach (var message in new[] { "Awake", "Start", "Update" }) {
				foreach (var b in behaviours) {
					if (b.gameObject.activeSelf) b.Run(message);
				}
			}
			scene.RemoveAll(g => g.destroyed);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;

		// No parents here: the local position is the position.
		public Vector3 localPosition { get { return position; } set { position = value; } }

		public void Rotate (Vector3 eulers) {
			rotation.eulerAngles = rotation.eulerAngles + eulers;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Vector2 {
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public class Camera : Component {
		public int pixelWidth;
		public int pixelHeight;

		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }
	}

	public static class Input {
		public static Vector3 mousePosition;
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public class Animator : Component {
		public float speed = 1f;
		private Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool (string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool (string name) {
			return bools.TryGetValue(name, out bool value) && value;
		}

		public void Stop () {
			speed = 0f;
		}

		internal override Component Copy () {
			var copy = (Animator)base.Copy();
			copy.bools = new Dictionary<string, bool>(bools);
			return copy;
		}
	}

	public class Rigidbody : Component {
		public void AddForce (float x, float y, float z) {
			Debug.Log("force " + new Vector3(x, y, z));
		}
	}

	public class AudioSource : Component {
		public AudioClip clip;

		public void Play () {
			PlayOneShot(clip);
		}

		public void PlayOneShot (AudioClip clip) {
			Debug.Log("sound " + clip.name);
		}
	}

	public class AudioClip : Object {
	}

	public class Collider : Component {
	}

	public class Collision {
		public Collider collider;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		private static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static bool HasKey (string key) {
			return ints.ContainsKey(key);
		}

		public static int GetInt (string key) {
			return ints.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}

		public static void DeleteAll () {
			ints.Clear();
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public static class Random {
		private static System.Random random = new System.Random();

		// max excluded
		public static int Range (int min, int max) {
			return random.Next(min, max);
		}
	}

	public enum RuntimePlatform {
		Android,
	}

	// The game is made for Android.
	public static class Application {
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
	}

	// The Android activity: a call prints itself with its arguments.
	public class AndroidJavaObject {
		private string name;

		public AndroidJavaObject (string name) {
			this.name = name;
		}

		public void Call (string methodName, params object[] args) {
			Debug.Log(name + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base(className) {
		}

		public T GetStatic<T> (string fieldName) {
			return (T)(object)new AndroidJavaObject(fieldName);
		}
	}
}
