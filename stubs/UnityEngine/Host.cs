// Stand-in for the Unity engine (UnityEngine): not Unity; only what this game and its player call.
// The host loop (scenes, messages, invokes, destroys) and Time, Input, Application, Debug.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	// Plays the engine's part for the player and the tests.
	public static class Host {
		const double Step = 1.0 / 30.0;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<Type, int> orders = new Dictionary<Type, int>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<GameObject> objects = new List<GameObject>();   // scene objects and prefabs
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static string pendingLoad;
		static long frames, seq;
		static bool loading;
		internal static int suspendAwake;

		class Invocation { public MonoBehaviour target; public string method; public double due; public long seq; }

		internal static double Now { get { return frames * Step; } }
		public static string SceneName { get; private set; }
		public static List<Exception> Exceptions { get; } = new List<Exception>();
		public static bool IsQuitRequested { get; internal set; }
		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.isPrefab && !g.destroyed).ToList(); } }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		// Default 0; higher runs Awake/Start/Update later.
		public static void SetExecutionOrder(Type type, int order) { orders[type] = order; }
		static int Order(MonoBehaviour b) { return orders.TryGetValue(b.GetType(), out var o) ? o : 0; }

		// Destroys everything (no messages), builds the scene, then awakes it.
		public static void LoadScene(string name) {
			if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("Scene not registered: " + name);
			// Unlike Unity, which sends OnDestroy to the objects of the scene it unloads, Clear
			// only marks them destroyed.
			Clear();
			SceneName = name;
			loading = true;
			try { build(); } finally { loading = false; }
			foreach (var b in Sorted())
				if (!b.awoken && b.Alive && b.gameObject.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
		}

		// Takes go and its descendants out of the scene: no messages, not found, not listed.
		public static void MakePrefab(GameObject go) { go.prefabRoot = true; }

		/// <summary>
		/// Only Awake, Start, Update and OnDestroy are sent by name, plus Invoke calls; Unity's
		/// FixedUpdate, LateUpdate, OnEnable and OnDisable never run here.
		/// </summary>
		public static void Frame() {
			Input.BeginFrame();
			var snap = Sorted();
			foreach (var b in snap)
				if (b.Alive && !b.started && b.awoken && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
			foreach (var b in snap)
				if (b.Alive && b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
			RunInvokes();
			foreach (var g in objects.ToArray())
				if (!g.isPrefab && !g.destroyed && g.activeInHierarchy)
					foreach (var a in g.components.OfType<Animation>().ToArray()) if (a.enabled) a.Advance(Time.deltaTime);
			RunDestroys();
			frames++;
			Input.EndFrame();
			if (pendingLoad != null) { var n = pendingLoad; pendingLoad = null; LoadScene(n); }
		}

		public static void Run(float seconds) {
			double end = Now + seconds - 1e-6;
			while (Now < end && !IsQuitRequested) Frame();
		}

		public static void Reset() {
			Clear();
			frames = 0;
			Exceptions.Clear();
			IsQuitRequested = false;
			pendingLoad = null;
			SceneName = null;
			Input.Clear();
		}

		static void Clear() {
			foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); invokes.Clear(); pendingDestroy.Clear();
		}

		// ---- engine internals ----
		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void LoadLevel(string name) { pendingLoad = name; }
		internal static GameObject Find(string name) {
			foreach (var g in objects)
				if (!g.isPrefab && !g.destroyed && g.name == name && g.activeInHierarchy) return g;
			return null;
		}
		static List<MonoBehaviour> Sorted() {
			return behaviours.Where(b => !b.gameObject.isPrefab).OrderBy(Order).ThenBy(b => b.seq).ToList();
		}

		internal static void AddBehaviour(MonoBehaviour b) {
			b.seq = ++seq;
			behaviours.Add(b);
			if (!loading && suspendAwake == 0 && !b.gameObject.isPrefab && b.gameObject.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
		}

		// Awakes the not-yet-awoken behaviours of go and its children, if go is active in hierarchy.
		internal static void AwakeTree(GameObject go) {
			if (loading || suspendAwake > 0 || go.isPrefab || go.destroyed || !go.activeInHierarchy) return;
			AwakeRec(go);
		}
		static void AwakeRec(GameObject go) {
			if (!go.activeSelf || go.destroyed) return;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour b && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
			foreach (var t in go.transform.children.ToArray()) AwakeRec(t.gameObject);
		}

		// The first parameterless instance method of that name, from the most-derived type up.
		static MethodInfo FindMethod(Type type, string name) {
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			return methods[(type, name)] = m;
		}
		static void Call(MonoBehaviour b, string name) {
			var m = FindMethod(b.GetType(), name);
			if (m != null) Call(b, m);
		}
		static void Call(MonoBehaviour b, MethodInfo m) {
			try { m.Invoke(b, null); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
			catch (Exception e) { Report(e); }
		}
		static void Report(Exception e) {
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		internal static void AddInvoke(MonoBehaviour b, string method, float delay) {
			invokes.Add(new Invocation { target = b, method = method, due = Now + delay, seq = ++seq });
		}
		internal static void CancelInvoke(MonoBehaviour b, string method) {
			invokes.RemoveAll(i => (object)i.target == b && i.method == method);
		}
		static void RunInvokes() {
			while (true) {
				Invocation next = null;
				foreach (var i in invokes)
					if (i.due <= Now + 1e-6 && (next == null || i.due < next.due || (i.due == next.due && i.seq < next.seq))) next = i;
				if (next == null) return;
				invokes.Remove(next);
				if (!next.target.Alive) continue;
				var m = FindMethod(next.target.GetType(), next.method);
				if (m != null) Call(next.target, m);
				else Report(new MissingMethodException("Trying to Invoke method: " + next.target.GetType().Name + "." + next.method + " couldn't be called."));
			}
		}

		internal static void Destroy(Object obj) {
			// A Transform stands for its GameObject here, which is then destroyed with its
			// children; Unity refuses to destroy a Transform and logs an error instead.
			if (obj is Transform t) obj = t.gameObject;
			if (obj is GameObject || obj is Component) { if (obj) pendingDestroy.Add(obj); }
			else if ((object)obj != null) obj.destroyed = true;
		}
		static void RunDestroys() {
			for (int i = 0; i < pendingDestroy.Count; i++) {
				var obj = pendingDestroy[i];
				if (!obj) continue;
				if (obj is Component c) { // a single component
					if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
					c.destroyed = true;
					c.gameObject.components.Remove(c);
					continue;
				}
				var go = (GameObject)obj;
				var all = new List<GameObject>();
				Collect(go, all);
				foreach (var g in all)
					foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
						if (b.awoken && !g.isPrefab) Call(b, "OnDestroy");
				foreach (var g in all) { g.destroyed = true; foreach (var k in g.components) k.destroyed = true; }
				go.transform.AttachTo(null);
			}
			if (pendingDestroy.Count == 0) return;
			pendingDestroy.Clear();
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => !b.Alive);
			invokes.RemoveAll(i => !i.target.Alive);
		}
		static void Collect(GameObject go, List<GameObject> all) {
			all.Add(go);
			foreach (var t in go.transform.children) Collect(t.gameObject, all);
		}
	}

	// Fixed step: 1/30 s per frame.
	public static class Time {
		public static float time { get { return (float)Host.Now; } }
		public static float deltaTime { get { return 1f / 30f; } }
	}

	public enum KeyCode { Escape = 27 }

	public struct Touch {
		public Vector2 position { get; set; }
	}

	// Presses simulated by the player last exactly one frame (the next one).
	public static class Input {
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
		static bool mouse, nextMouse;
		static Vector3 nextMousePos;

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Only button 0 can report a press in this stub; Unity also reports the other mouse
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse; }
		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Always 0 and an empty array in this stub, unlike Unity, which reports the fingers on the
		/// screen, so touch input never arrives.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }

		public static void SimulateMouseDown(Vector3 screenPosition) { nextMouse = true; nextMousePos = screenPosition; }
		public static void SimulateKeyDown(KeyCode key) { nextKeys.Add(key); }

		internal static void BeginFrame() {
			keys.Clear(); keys.UnionWith(nextKeys); nextKeys.Clear();
			mouse = nextMouse;
			if (nextMouse) mousePosition = nextMousePos;
			nextMouse = false;
		}
		internal static void EndFrame() { keys.Clear(); mouse = false; }
		internal static void Clear() { EndFrame(); nextKeys.Clear(); nextMouse = false; mousePosition = default(Vector3); }
	}

	public static class Application {
		// The switch happens at the end of the current frame.
		public static void LoadLevel(string name) { Host.LoadLevel(name); }
		/// <summary>
		/// Only sets a flag that Run stops on; Unity's Quit closes the running application.
		/// </summary>
		public static void Quit() { Host.IsQuitRequested = true; }
	}

	public static class Debug {
		public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
	}
}
