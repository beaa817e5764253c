// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// types and members that the scripts in src/ call, plus Host, the engine's own side (scene, frames,
// build list, prefabs, key presses), which the example or a test plays. Nothing is drawn, simulated or
// heard: components keep the values that they are given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The engine's side: the scene's objects, the frame loop with Awake, Start, Update, invokes and
	/// coroutines, the build list of scene names and the prefabs that Resources.Load finds.
	/// </summary>
	public static class Host {
		public static string[] Levels = new string[0];
		/// <summary>What Application.OpenURL and Application.Quit were asked for; no browser is here.</summary>
		public static string OpenedURL;
		public static bool QuitAsked;
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		static readonly List<Call> invokes = new List<Call> ();
		static readonly List<Routine> routines = new List<Routine> ();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation> ();
		static double clock;
		static int frame;

		class Call { public MonoBehaviour target; public string method; public double due; public float repeat; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; }

		/// <summary>A fresh run: empty scene and PlayerPrefs, time scale 1, no scene loaded.</summary>
		public static void Reset () {
			EndScene ();
			prefabs.Clear ();
			loads.Clear ();
			PlayerPrefs.DeleteAll ();
			Time.timeScale = 1;
			Application.loadedLevel = -1;
			Application.loadedLevelName = "";
			OpenedURL = null;
			QuitAsked = false;
		}

		/// <summary>Takes a laid-out object out of the scene, for Resources.Load to find by its name.</summary>
		public static void AddPrefab (GameObject prefab) {
			Remove (prefab);
			prefabs [prefab.name] = prefab;
		}

		/// <summary>The key is down for the next frame only, which this runs.</summary>
		public static void Press (KeyCode key) {
			Input.down.Add (key);
			Frame ();
		}

		public static void Run (float seconds, float length = 0.05f) {
			for (int i = (int)Math.Round (seconds / length); i > 0; i--) {
				Frame (length);
			}
		}

		public static void Frame (float length = 0.05f) {
			frame++;
			Time.deltaTime = length * Time.timeScale;
			clock += Time.deltaTime;
			foreach (AsyncOperation load in loads.ToArray ()) {
				load.Step ();
			}
			loads.RemoveAll (l => l.isDone);
			foreach (MonoBehaviour script in Live ().Where (s => !s.awoken)) {
				script.awoken = true;
				Send (script, "Awake");
			}
			foreach (MonoBehaviour script in Live ().Where (s => s.enabled && s.awoken && !s.started)) {
				script.started = true;
				Send (script, "Start");
			}
			foreach (MonoBehaviour script in Live ().Where (s => s.enabled && s.started)) {
				Send (script, "Update");
			}
			for (Call call; (call = invokes.Where (c => c.due <= clock + 1e-4).OrderBy (c => c.due).FirstOrDefault ()) != null;) {
				if (call.repeat > 0) {
					call.due += call.repeat;
				} else {
					invokes.Remove (call);
				}
				Send (call.target, call.method);
			}
			foreach (Routine routine in routines.ToArray ()) {
				if (routine.frame == frame || !routines.Contains (routine)) {
					continue;
				}
				if (!routine.owner.gameObject.activeInHierarchy || !routine.body.MoveNext ()) {
					routines.Remove (routine);
				}
			}
			Input.down.Clear ();
		}

		/// <summary>The scene's scripts as they stand when the frame step begins; each is checked, as it
		/// comes up, for still being in the scene and active.</summary>
		static IEnumerable<MonoBehaviour> Live () {
			return scene.ToArray ().SelectMany (g => g.components.OfType<MonoBehaviour> ().ToArray ())
				.Where (s => !s.destroyed && s.gameObject.activeInHierarchy);
		}

		internal static void Invoke (MonoBehaviour target, string method, float time, float repeat) {
			invokes.Add (new Call { target = target, method = method, due = clock + time, repeat = repeat });
		}

		internal static void CancelInvoke (MonoBehaviour target, string method) {
			invokes.RemoveAll (c => c.target == target && c.method == method);
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body) {
			if (body.MoveNext ()) {
				routines.Add (new Routine { owner = owner, body = body, frame = frame });
			}
		}

		/// <summary>Calls the script's method of that name, private ones too, if it has one.</summary>
		internal static void Send (Component target, string method, params object[] args) {
			MethodInfo info = target.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault (m => m.Name == method && m.GetParameters ().Length == args.Length);
			info?.Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		/// <summary>Takes the object and its children out of the scene, with their invokes and coroutines.</summary>
		internal static void Remove (GameObject go) {
			scene.Remove (go);
			go.components.ForEach (c => c.destroyed = true);
			foreach (Transform child in go.transform.children) {
				Remove (child.gameObject);
			}
			invokes.RemoveAll (c => c.target.gameObject == go);
			routines.RemoveAll (r => r.owner.gameObject == go);
		}

		internal static void EndScene () {
			scene.ToList ().ForEach (Remove);
		}
	}

	public class Object {
		public string name;

		public static T FindObjectOfType<T> () where T : Object {
			return Host.scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().FirstOrDefault ();
		}

		/// <summary>Copies a GameObject with its children and components into the scene.</summary>
		public static Object Instantiate (Object original) {
			return ((GameObject)original).Clone (null);
		}

		/// <summary>Only GameObjects are destroyed by the scripts: the object and its children leave the scene.</summary>
		public static void Destroy (Object obj) {
			Host.Remove ((GameObject)obj);
			((GameObject)obj).transform.parent = null;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.scene.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>Calls the method on each script of this object, private ones too.</summary>
		public void SendMessage (string methodName, object value) {
			foreach (Component component in components.ToArray ()) {
				Host.Send (component, methodName, value);
			}
		}

		public static GameObject Find (string name) {
			return Host.scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		internal GameObject Clone (Transform parent) {
			GameObject copy = new GameObject (parent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.parent = parent;
			foreach (Component component in components.Where (c => !(c is Transform))) {
				component.CopyTo (copy);
			}
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.Clone (copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started, destroyed;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal void CopyTo (GameObject go) {
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = go;
			copy.awoken = copy.started = copy.destroyed = false;
			go.components.Add (copy);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string methodName, float time) {
			Host.Invoke (this, methodName, time, 0);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Host.Invoke (this, methodName, time, repeatRate);
		}

		public void CancelInvoke (string methodName) {
			Host.CancelInvoke (this, methodName);
		}

		/// <summary>Runs to the first yield now; after each `yield return null` it resumes the next frame.</summary>
		public void StartCoroutine (IEnumerator routine) {
			Host.StartCoroutine (this, routine);
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform GetChild (int index) {
			return children [index];
		}

		/// <summary>A child by name, inactive ones too.</summary>
		public Transform Find (string n) {
			return children.FirstOrDefault (c => c.gameObject.name == n);
		}
	}

	public class Collider : Component {
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}

		public bool GetBool (string name) {
			return bools.TryGetValue (name, out bool value) && value;
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}
	}

	public class Sprite : Object {
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp01 (t);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString () {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion (0, 0, 0, 1);

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		/// <summary>Spherical interpolation along the shorter arc, t clamped to 0..1.</summary>
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01 (t);
			double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1;
			double angle = Math.Acos (Math.Min (1, dot * sign)), wa = 1 - t, wb = t * sign;
			if (angle > 1e-4) {
				wa = Math.Sin ((1 - t) * angle) / Math.Sin (angle);
				wb = Math.Sin (t * angle) / Math.Sin (angle) * sign;
			}
			return new Quaternion ((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
		}
	}

	public static class Mathf {
		public static float Clamp01 (float value) {
			return value < 0 ? 0 : value > 1 ? 1 : value;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>The frame's length times timeScale.</summary>
		public static float deltaTime { get; internal set; }
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return ints.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			ints [key] = value;
		}

		public static void DeleteAll () {
			ints.Clear ();
		}
	}

	public enum KeyCode {
		Escape = 27
	}

	public static class Input {
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode> ();

		public static bool GetKeyDown (KeyCode key) {
			return down.Contains (key);
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel (string name) {
			int index = Array.IndexOf (Host.Levels, name);
			if (index < 0) {
				Debug.Log ("Level '" + name + "' couldn't be loaded because it has not been added to the build list");
			} else {
				LoadLevel (index);
			}
		}

		/// <summary>Ends the current scene; the host lays out the new one.</summary>
		public static void LoadLevel (int index) {
			Host.EndScene ();
			loadedLevel = index;
			loadedLevelName = Host.Levels [index];
		}

		public static void OpenURL (string url) {
			Host.OpenedURL = url;
		}

		public static void Quit () {
			Host.QuitAsked = true;
		}
	}

	public class AsyncOperation {
		readonly int scene;
		public bool allowSceneActivation = true;
		public float progress { get; private set; }
		public bool isDone { get; private set; }

		internal AsyncOperation (int scene) {
			this.scene = scene;
		}

		/// <summary>Rises frame by frame and holds at 0.9 until activation is allowed; the frame after, the scene loads.</summary>
		internal void Step () {
			if (progress < 0.9f) {
				progress = Math.Min (0.9f, progress + 0.3f);
			} else if (allowSceneActivation) {
				Application.LoadLevel (scene);
				progress = 1;
				isDone = true;
			}
		}
	}

	/// <summary>A prefab that the host added, or a Sprite from an image in the Resources folder; null otherwise.</summary>
	public static class Resources {
		public static Object Load (string path, Type systemTypeInstance) {
			if (Host.prefabs.TryGetValue (path, out GameObject prefab) && systemTypeInstance == typeof(GameObject)) {
				return prefab;
			}
			if (systemTypeInstance == typeof(Sprite) && File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png"))) {
				return new Sprite { name = path };
			}
			return null;
		}

		public static T Load<T> (string path) where T : Object {
			return (T)Load (path, typeof(T));
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static AsyncOperation LoadSceneAsync (int sceneBuildIndex) {
			AsyncOperation load = new AsyncOperation (sceneBuildIndex);
			Host.loads.Add (load);
			return load;
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Sprite sprite;
		float fill = 1;

		public float fillAmount {
			get { return fill; }
			set { fill = Mathf.Clamp01 (value); }
		}
	}

	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		float current;

		public float value {
			get { return current; }
			set { current = Mathf.Clamp01 (value); }
		}
	}
}
