// Stand-in for the Unity engine: the host's part (scenes, the frame loop, lifecycle calls by name,
// coroutines, deferred destroys), Time, Application, Screen, SceneManager and PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>
		/// Every frame lasts a fixed 0.02 real seconds here, unlike Unity, where frame time varies.
		/// </summary>
		public const float frameTime = 0.02f; // real seconds per frame
		internal static List<GameObject> objects = new List<GameObject>();
		internal static int changes; // counts changes to the scene, for the colliders' cache
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<GameObject, float>> doomed = new List<KeyValuePair<GameObject, float>>();
		static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		static double fixedTime;
		static int frameCount;
		static int? pendingScene;
		static int pendingAt;
		public static bool quitting;

		public static void RegisterScene (int buildIndex, Action builder) { scenes[buildIndex] = builder; }

		// The old scene is unloaded (OnDisable) before the new one is built; Awake runs once it is whole.
		public static void LoadScene (int buildIndex) {
			Unload();
			building = true;
			scenes[buildIndex]();
			building = false;
			foreach (GameObject g in objects.ToList()) if (g.activeInHierarchy) foreach (Component c in g.components.ToList()) Wake(c);
		}

		public static void Quit () { Unload(); }

		// Loading takes two frames, so the old scene shows its loading panel first.
		internal static void LoadSceneAsync (int buildIndex) {
			pendingScene = buildIndex;
			pendingAt = frameCount + 3;
		}

		public static void Reset () {
			Unload();
			pendingScene = null;
			quitting = false;
			Time.timeScale = 1f;
			Time.time = Time.unscaledTime = 0f;
		}

		// A prefab stays out of the scene until Instantiate copies it.
		public static GameObject Prefab (GameObject root) {
			foreach (GameObject g in Tree(root, false)) g.live = false;
			objects.RemoveAll(g => !g.live);
			return root;
		}

		public static List<GameObject> Live () { return objects.Where(g => g.activeInHierarchy).ToList(); }

		public static bool Handles (GameObject g, string methodName) { return g.components.Any(c => Method(c.GetType(), methodName) != null); }

		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round(seconds / frameTime) && !quitting; i++) Frame();
		}

		public static void Frame () {
			frameCount++;
			if (pendingScene is int index && frameCount >= pendingAt) { // the end of the frame before
				pendingScene = null;
				LoadScene(index);
			}
			float dt = frameTime * Time.timeScale;
			Time.time += dt;
			Time.unscaledTime += frameTime;
			Time.deltaTime = Time.fixedDeltaTime;
			for (fixedTime += dt; fixedTime >= Time.fixedDeltaTime - 1e-6; fixedTime -= Time.fixedDeltaTime)
				foreach (MonoBehaviour m in Behaviours()) Call(m, "FixedUpdate");
			Time.deltaTime = dt;
			foreach (MonoBehaviour m in Behaviours()) Call(m, "Update");
			foreach (Coroutine co in coroutines.ToList()) Step(co);
			coroutines.RemoveAll(co => co.done);
			foreach (var d in doomed.Where(d => d.Value <= Time.time).ToList()) {
				doomed.Remove(d);
				Kill(d.Key);
			}
		}

		// Start runs before a component's first FixedUpdate or Update.
		static List<MonoBehaviour> Behaviours () {
			foreach (MonoBehaviour m in Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.awoken && !m.started).ToList()) {
				m.started = true;
				Call(m, "Start");
			}
			return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.started).ToList();
		}

		internal static void Enter (GameObject root) {
			foreach (GameObject g in Tree(root, false)) {
				g.live = true;
				objects.Add(g);
			}
			changes++;
			if (root.activeInHierarchy) Switch(root, true);
		}

		// Awake when a component first is active in the scene, OnDisable when it stops being so.
		internal static void Switch (GameObject root, bool on) {
			changes++;
			foreach (GameObject g in Tree(root, true).ToList())
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList()) {
					if (on) Wake(m);
					else if (m.awoken && m.enabled) Call(m, "OnDisable");
				}
		}

		internal static void Wake (Component c) {
			changes++;
			if (!building && c is MonoBehaviour m && !m.awoken && c.gameObject.live && c.gameObject.activeInHierarchy) {
				m.awoken = true;
				Call(m, "Awake");
			}
		}

		internal static void Destroy (GameObject g, float t) {
			if (g) doomed.Add(new KeyValuePair<GameObject, float>(g, Time.time + t));
		}

		static void Kill (GameObject root) {
			if (!root) return;
			if (root.live && root.activeInHierarchy) Switch(root, false);
			foreach (GameObject g in Tree(root, false)) {
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
				g.live = false;
			}
			objects.RemoveAll(g => !g.live);
			root.transform.parent?.children.Remove(root.transform);
		}

		static void Unload () {
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Kill(g);
			coroutines.Clear();
			doomed.Clear();
		}

		static IEnumerable<GameObject> Tree (GameObject g, bool activeOnly) {
			yield return g;
			foreach (Transform t in g.transform.children.ToList())
				if (!activeOnly || t.gameObject.activeSelf)
					foreach (GameObject x in Tree(t.gameObject, activeOnly)) yield return x;
		}

		static MethodInfo Method (Type type, string name) {
			if (!methods.TryGetValue((type, name), out MethodInfo mi)) {
				for (Type t = type; mi == null && t != null; t = t.BaseType)
					mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(type, name)] = mi;
			}
			return mi;
		}

		// Lifecycle methods are called by name, private ones too; an exception is logged, as the engine does.
		internal static void Call (Component c, string name) {
			MethodInfo mi = Method(c.GetType(), name);
			// A disabled behaviour gets no call at all here, Awake included, unlike Unity, which
			// runs Awake on a disabled script whose object is active.
			if (mi == null || !c || (c is Behaviour b && !b.enabled)) return;
			try {
				mi.Invoke(c, null);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
			var co = new Coroutine { owner = owner, routine = routine };
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Step (Coroutine co) {
			if (co.done) return;
			if (!co.owner || !co.owner.gameObject.activeInHierarchy) co.done = true;
			else if (co.frame < frameCount && Time.time >= co.until && (co.inner == null || co.inner.done)) Advance(co);
		}

		static void Advance (Coroutine co) {
			try {
				co.done = !co.routine.MoveNext();
			} catch (Exception e) {
				Debug.LogError(e);
				co.done = true;
			}
			if (co.done) return;
			co.frame = frameCount;
			co.until = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
			co.inner = co.routine.Current as Coroutine;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal Coroutine inner;
		internal float until;
		internal int frame;
		internal bool done;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
	}

	public static class Application {
		public static string version = "1.0";
		/// <summary>
		/// Quit only sets a flag that the loops in Run and Program check, unlike Unity, where the
		/// player shuts down.
		/// </summary>
		public static void Quit () { Engine.quitting = true; }
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	// Strings kept in a file, so progress outlives the program.
	public static class PlayerPrefs {
		static string _path = "player.prefs";
		static Dictionary<string, string> data;

		public static string path { get { return _path; } set { _path = value; data = null; } }

		static Dictionary<string, string> Data {
			get {
				return data ?? (data = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>());
			}
		}

		public static void SetString (string key, string value) { Data[key] = value; }
		public static string GetString (string key, string defaultValue) { return Data.TryGetValue(key, out string v) ? v : defaultValue; }
		/// <summary>
		/// Nothing reaches the file unless Save is called, unlike Unity, which also writes the
		/// prefs when the application quits.
		/// </summary>
		public static void Save () { File.WriteAllLines(path, Data.Select(p => p.Key + "\t" + p.Value)); }
	}
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager {
		// The scene changes at the frame's end.
		public static void LoadSceneAsync (int sceneBuildIndex, LoadSceneMode mode) { Engine.LoadSceneAsync(sceneBuildIndex); }
	}
}
