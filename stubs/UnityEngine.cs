// Stand-in for the Unity engine API that src/ calls (UnityEngine, UnityEngine.UI and
// UnityEngine.SceneManagement), with a small host loop, Host, that plays the engine's part: it runs
// Awake, Start, Update, OnGUI, Invoke and coroutines frame by frame, and loads levels. Rendering,
// physics and sound are not simulated; what src/ sets on them is only kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// This destroys at once, removing the object from the level and detaching it from its
		/// parent. Unity instead delays destruction until the end of the current frame, so code
		/// after this call here already sees the object gone.
		/// </summary>
		public static void Destroy (Object obj) {
			if (obj == null) {
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray()) {
					Destroy(child.gameObject);
				}
				go.transform.SetParent(null);
				go.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call("OnDestroy", null));
				Host.objects.Remove(go);
				go.components.ForEach(c => c.destroyed = true);
			}
			else if (obj is Component) {
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
			obj.destroyed = true;
		}

		public static implicit operator bool (Object obj) {
			return obj != null && !obj.destroyed;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// This only sets the flag. Unity also sends OnEnable or OnDisable and runs Awake on a
		/// first activation at once, while here Awake and Start wait for the next Host.Frame.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T>().FirstOrDefault();
		}

		public bool CompareTag (string tag) {
			return this.tag == tag;
		}

		/// <summary>
		/// Calls the method of that name, public or private, on every MonoBehaviour of this object.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
				received |= behaviour.Call(methodName, value);
			}
			if (!received) {
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find (string name) {
			return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// A tag used on no object gives null here, while Unity throws for a tag that is not
		/// defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			return Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;
		internal List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		/// <summary>
		/// The world position is the sum of the local positions up the parent chain; unlike in
		/// Unity, parent rotation and scale are not applied.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public Transform root {
			get { return parent == null ? this : parent.root; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index) {
			return children[index];
		}

		public Transform Find (string name) {
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}

		public void SetParent (Transform parent) {
			if (this.parent != null) {
				this.parent.children.Remove(this);
			}
			this.parent = parent;
			if (parent != null) {
				parent.children.Add(this);
			}
		}

		public void LookAt (Vector3 worldPosition) {
			Vector3 direction = (worldPosition - position).normalized;
			rotation = Quaternion.Euler(-(float)Math.Asin(direction.y) * Quaternion.Rad2Deg,
			                            (float)Math.Atan2(direction.x, direction.z) * Quaternion.Rad2Deg, 0);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print (object message) {
			Debug.Log(message);
		}

		public void StartCoroutine (IEnumerator routine) {
			Host.Step(new Host.Routine { owner = this, body = routine });
		}

		public void StartCoroutine (string methodName) {
			Call(methodName, null);
		}

		/// <summary>Stops the coroutines of this behaviour that the named method started.</summary>
		public void StopCoroutine (string methodName) {
			Host.Stop(this, methodName);
		}

		public void Invoke (string methodName, float time) {
			StartCoroutine(InvokeAfter(methodName, time));
		}

		IEnumerator InvokeAfter (string methodName, float time) {
			yield return new WaitForSeconds(time);
			Call(methodName, null);
		}

		/// <summary>
		/// Calls a method by name, as the engine does for its messages; one that returns an
		/// IEnumerator runs as a coroutine. An exception is logged, and the frame goes on.
		/// </summary>
		internal bool Call (string methodName, object value) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) {
				return false;
			}
			try {
				IEnumerator routine = method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
				if (routine != null) {
					Host.Step(new Host.Routine { owner = this, body = routine, name = methodName });
				}
			}
			catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
			return true;
		}
	}

	/// <summary>
	/// The engine's part: the objects of the loaded level, and one frame at a time.
	/// </summary>
	public static class Host {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float due;
			public string name;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();

		/// <summary>Builds the objects of a level that has just been loaded, as its scene would.</summary>
		public static Action<string> onLevelLoaded;

		public static void Press (KeyCode key) {
			Input.pressed.Add(key);
		}

		public static void Click (string caption) {
			GUILayout.clicked = caption;
		}

		public static void Reset () {
			foreach (GameObject go in objects.ToArray()) {
				Object.Destroy(go);
			}
			routines.Clear();
			PlayerPrefs.DeleteAll();
			Time.time = 0;
			Time.timeScale = 1;
			Application.levelToLoad = null;
			onLevelLoaded = null;
		}

		/// <summary>
		/// Runs one frame of the given length in seconds: Awake and Start where due, Update,
		/// OnGUI, due coroutines and Invokes, then a pending level load.
		/// </summary>
		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> pending;
			// Only enabled behaviours get Awake here, while Unity also runs Awake on a disabled
			// behaviour of an active object. The loop repeats, so behaviours created during Awake
			// or Start are started in the same frame.
			while ((pending = Running().Where(b => !b.started).ToList()).Count > 0) {
				pending.ForEach(b => { b.started = true; b.Call("Awake", null); });
				pending.ForEach(b => b.Call("Start", null));
			}
			foreach (string message in new[] { "Update", "OnGUI" }) {
				foreach (MonoBehaviour behaviour in Running()) {
					if (behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy) {
						behaviour.Call(message, null);
					}
				}
			}
			foreach (Routine routine in routines.Where(r => r.due <= Time.time).ToList()) {
				routines.Remove(routine);
				// Routines keep running while their object is inactive, while Unity stops a
				// behaviour's coroutines when its object is deactivated.
				if (!routine.owner.destroyed) {
					Step(routine);
				}
			}
			Input.pressed.Clear();
			GUILayout.clicked = null;
			if (Application.levelToLoad != null) {
				string level = Application.levelToLoad;
				Application.levelToLoad = null;
				foreach (GameObject go in objects.ToArray()) {
					Object.Destroy(go);
				}
				routines.Clear();
				Application.loadedLevelName = level;
				if (onLevelLoaded != null) {
					onLevelLoaded(level);
				}
			}
		}

		static List<MonoBehaviour> Running () {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
				.Where(b => b.enabled).ToList();
		}

		internal static void Stop (MonoBehaviour owner, string name) {
			routines.RemoveAll(r => r.owner == owner && r.name == name);
		}

		internal static void Step (Routine routine) {
			try {
				if (!routine.body.MoveNext()) {
					return;
				}
			}
			catch (Exception e) {
				Debug.Log(e);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.due = Time.time + (wait != null ? wait.seconds : 0);
			routines.Add(routine);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class AsyncOperation {
	}

	public class Camera : Behaviour {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Collider : Component {
	}

	public class MeshRenderer : Component {
		public bool enabled = true;
	}

	public class ParticleEmitter : Component {
		public float minSize, maxSize;
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
	}

	public class Texture2D : Object {
		public static Texture2D blackTexture = new Texture2D();
	}

	public struct ContactPoint {
		public Vector3 point, normal;
	}

	/// <summary>A collision as the physics engine reports it; the host fills it in.</summary>
	public class Collision {
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	/// <summary>
	/// Levels are numbered in the order they are first loaded.
	/// </summary>
	public static class Application {
		public static int targetFrameRate;
		public static string productName = "Police Chase";
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability;
		static List<string> levels = new List<string>();
		internal static string levelToLoad;

		public static string loadedLevelName { get; internal set; }

		public static int loadedLevel {
			get { return levels.IndexOf(loadedLevelName); }
		}

		public static void LoadLevel (string name) {
			if (!levels.Contains(name)) {
				levels.Add(name);
			}
			levelToLoad = name;
		}

		public static void LoadLevel (int index) {
			levelToLoad = levels[index];
		}

		public static AsyncOperation LoadLevelAsync (string name) {
			LoadLevel(name);
			return new AsyncOperation();
		}

		public static void OpenURL (string url) {
			Debug.Log("OpenURL " + url);
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt (string key, int defaultValue = 0) {
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			prefs[key] = value;
		}

		public static string GetString (string key, string defaultValue = "") {
			object value;
			return prefs.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString (string key, string value) {
			prefs[key] = value;
		}

		public static void DeleteAll () {
			prefs.Clear();
		}
	}

	public static class Screen {
		public static int width = 960, height = 640, sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static bool GetKeyDown (KeyCode key) {
			return pressed.Contains(key);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}

		public static void DrawRay (Vector3 start, Vector3 direction, Color color) {
		}
	}

	public static class GUILayout {
		internal static string clicked;

		public static void Label (string text) {
			Debug.Log("[" + text + "]");
		}

		public static bool Button (string text) {
			Debug.Log("[button: " + text + "]");
			return text == clicked;
		}

		public static void BeginHorizontal () {
		}

		public static void EndHorizontal () {
		}
	}

	/// <summary>The bridge to Android's Java classes; with no device here, it logs each call.</summary>
	public class AndroidJavaClass {
		string className;

		public AndroidJavaClass (string className) {
			this.className = className;
		}

		public void CallStatic (string methodName, params object[] args) {
			Debug.Log("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range (int min, int max) {
			return random.Next(min, max);
		}

		public static void InitState (int seed) {
			random = new System.Random(seed);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public static Vector3 zero = new Vector3(0, 0, 0), one = new Vector3(1, 1, 1), forward = new Vector3(0, 0, 1);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude {
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public Vector3 normalized {
			get { return magnitude > 0 ? this / magnitude : zero; }
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * t;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator / (Vector3 a, float d) {
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}

		public override string ToString () {
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2(v.x, v.y);
		}
	}

	/// <summary>
	/// A rotation, kept as its Euler angles in degrees; like the engine's, it turns a vector about
	/// z, then x, then y.
	/// </summary>
	public struct Quaternion {
		internal const float Rad2Deg = (float)(180 / Math.PI);
		Vector3 angles;

		public Vector3 eulerAngles {
			get { return angles; }
		}

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { angles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
		}

		static float Wrap (float angle) {
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 v) {
			Vector3 a = rotation.angles / Rad2Deg;
			float x = v.x * (float)Math.Cos(a.z) - v.y * (float)Math.Sin(a.z);
			float y = v.x * (float)Math.Sin(a.z) + v.y * (float)Math.Cos(a.z);
			float z = v.z;
			float y2 = y * (float)Math.Cos(a.x) - z * (float)Math.Sin(a.x);
			z = y * (float)Math.Sin(a.x) + z * (float)Math.Cos(a.x);
			return new Vector3(x * (float)Math.Cos(a.y) + z * (float)Math.Sin(a.y), y2,
			                   -x * (float)Math.Sin(a.y) + z * (float)Math.Cos(a.y));
		}
	}

	public struct Color {
		public float r, g, b, a;

		public static Color white = new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
	}
}
