// Stand-in for the Unity engine (UnityEngine): Engine, the control class the host drives (frame loop, scene loading, input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Drives the fake world one Frame at a time, and Step turns seconds into whole frames of
	/// FrameDelta. Each Frame first feeds queued input, then runs pending Starts, mouse messages,
	/// Update, coroutines, animation events, LateUpdate, due Invoke timers and OnGUI. After that it
	/// carries out due destroys and a queued scene load. Scripts get Awake, OnEnable, OnDisable and
	/// OnDestroy by reflection as their objects change state, and these calls are held back while a
	/// scene builder runs until it has finished.
	/// </summary>
	public static class Engine {
		public const float FrameDelta = 0.05f;
		public static string DataPath;
		public static string SavePath;
		public static Action<string> SceneBuilder;
		public static bool QuitRequested { get; internal set; }
		public static string LoadedLevel { get; private set; }
		public static Vector3 MousePoint;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Timer> invokes = new List<Timer>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static int loading, frame;
		internal static string pendingLoad;
		static readonly List<string> pendingKeys = new List<string>();
		static readonly Queue<char> typed = new Queue<char>();
		static string pendingGui;
		static readonly List<KeyValuePair<GameObject, string[]>> pendingMouse = new List<KeyValuePair<GameObject, string[]>>();
		internal static readonly HashSet<string> keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		internal static string inputString = "", guiLabel;

		internal sealed class Timer { public MonoBehaviour owner; public string method; public float at; }

		public static IEnumerable<GameObject> RootObjects() { return objects.Where(g => g.parentT == null && !g.IsPrefab && !g.destroyed).ToList(); }
		public static GameObject MakePrefab(GameObject go) { go.prefabRoot = true; Sync(go); return go; }
		public static void PressKey(string name) { if (string.Equals(name, "Backspace", StringComparison.OrdinalIgnoreCase)) typed.Enqueue('\b'); else pendingKeys.Add(name); }
		public static void Type(string text) { foreach (char c in text) typed.Enqueue(c); }
		public static void ClickGui(string label) { pendingGui = label; }
		// the mouse's messages to an object, sent in the next frame after its pending Starts, as Unity's input phase does
		public static void Mouse(GameObject go, params string[] messages) { pendingMouse.Add(new KeyValuePair<GameObject, string[]>(go, messages)); }

		/// <summary>
		/// Runs whole frames, ceil(seconds / 0.05 - 1e-4), so Step(1) gives 20 frames and
		/// Step(0.06) gives 2, where Unity's frames have no fixed length.
		/// </summary>
		public static void Step(float seconds) { for (int n = (int)Math.Ceiling(seconds / FrameDelta - 1e-4); n > 0; n--) Frame(); }

		public static void Frame() {
			frame++;
			keys.Clear(); keys.UnionWith(pendingKeys); pendingKeys.Clear();
			inputString = "";
			// At most one typed character reaches inputString per frame, where Unity's inputString
			// holds every character typed during the frame.
			if (typed.Count > 0) {
				char ch = typed.Dequeue();
				inputString = ch.ToString();
				string k = char.IsLetter(ch) ? char.ToUpperInvariant(ch).ToString() : char.IsDigit(ch) ? "Alpha" + ch : ch == ' ' ? "Space"
					: ch == '\n' || ch == '\r' ? "Return" : ch == '\b' ? "Backspace" : null;
				if (k != null) keys.Add(k);
			}
			guiLabel = pendingGui; pendingGui = null;
			Time.Advance();

			StartPending();
			foreach (var m in pendingMouse.ToArray())
				foreach (string message in m.Value)
					if (m.Key) foreach (Component c in m.Key.comps.ToArray()) if (c is MonoBehaviour mb && mb.on) Call(mb, message);
			pendingMouse.Clear();
			StartPending();
			Each("Update");
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.Live) c.done = true;
				else if (c.frame < frame && c.Ready()) c.Step();
			}
			coroutines.RemoveAll(c => c.done);
			foreach (GameObject go in objects.ToArray())
				foreach (Animation a in go.comps.OfType<Animation>().ToArray()) if (a.enabled && !a.destroyed && go.Live) a.FireEvents();
			Each("LateUpdate");
			foreach (Timer t in invokes.ToArray()) {
				if (t.at > Time.time || !invokes.Contains(t)) continue;
				invokes.Remove(t);
				if (t.owner.destroyed) continue;
				MethodInfo mi = Method(t.owner.GetType(), t.method, null);
				if (mi == null) Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
				else Invoke(t.owner, mi, null);
			}
			// OnGUI runs once per frame here, while Unity calls it several times per frame, once
			// for each GUI event.
			Each("OnGUI");

			for (bool again = true; again;) {
				var due = destroys.Where(d => d.Value <= Time.time).ToList();
				again = due.Count > 0;
				foreach (var d in due) { destroys.Remove(d); DestroyNow(d.Key); }
			}
			if (pendingLoad != null) { string l = pendingLoad; pendingLoad = null; LoadScene(l); }
			keys.Clear(); inputString = ""; guiLabel = null;
		}

		static void StartPending() {
			for (bool again = true; again;) {
				again = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (mb.on && !mb.started && !mb.destroyed) {
						mb.started = again = true;
						if (Call(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
					}
			}
		}

		static void Each(string message) {
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.on && mb.started && !mb.destroyed) Call(mb, message);
		}

		public static void LoadScene(string name) {
			foreach (GameObject go in objects.ToArray()) if (!go.destroyed && go.parentT == null && !go.IsPrefab && !go.keep) DestroyNow(go);
			destroys.RemoveAll(d => d.Key.destroyed);
			LoadedLevel = name;
			loading++;
			try { if (SceneBuilder != null) SceneBuilder(name); else Debug.LogError("No scene builder for '" + name + "'"); }
			finally { loading--; }
			foreach (GameObject go in objects.ToArray()) if (go.parentT == null && !go.destroyed) Sync(go);
		}

		public static void Reset() {
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.comps) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
			loading = 0; frame = 0; pendingLoad = null; LoadedLevel = null; QuitRequested = false;
			pendingKeys.Clear(); typed.Clear(); pendingGui = null; pendingMouse.Clear(); keys.Clear(); inputString = ""; guiLabel = null;
			MousePoint = Vector3.zero;
			Time.ResetClock(); Random.seed = 0; AudioListener.volume = 1f; Screen.ResetModes(); PlayerPrefs.Load();
		}

		// ---- world bookkeeping used by Object, GameObject, MonoBehaviour ----
		internal static void Sync(GameObject go) {
			if (loading > 0 || go.destroyed) return;
			foreach (Transform t in go.transform.Subtree().ToList())
				foreach (Component c in t.gameObject.comps.ToArray()) if (c is MonoBehaviour mb) SyncOne(mb);
		}

		// Brings a script's Awake/OnEnable/OnDisable state in line with its object being live and it being enabled.
		internal static void SyncOne(MonoBehaviour mb) {
			if (loading > 0 || mb.destroyed) return;
			if (!mb.gameObject.Live) { if (mb.on) { mb.on = false; Call(mb, "OnDisable"); } return; }
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			bool want = mb.enabledSelf && !mb.destroyed && mb.gameObject.Live;
			if (want != mb.on) { mb.on = want; Call(mb, want ? "OnEnable" : "OnDisable"); }
		}

		internal static void ScheduleDestroy(Object o, float t) { destroys.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

		internal static void DestroyNow(Object o) {
			if (o.destroyed) return;
			if (o is Transform) { Debug.LogError("Can't destroy Transform component of '" + o.name + "'."); return; }
			if (o is Component comp) {
				if (comp is MonoBehaviour mb) Finish(new[] { mb });
				comp.gameObject.comps.Remove(comp);
				comp.destroyed = true;
				return;
			}
			if (!(o is GameObject go)) { o.destroyed = true; return; }
			List<GameObject> all = go.transform.Subtree().Select(t => t.gameObject).ToList();
			Finish(all.SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToArray());
			go.transform.parentT?.children.Remove(go.transform);
			go.transform.parentT = null;
			foreach (GameObject g in all) {
				g.destroyed = true;
				foreach (Component c in g.comps) c.destroyed = true;
				objects.Remove(g);
			}
		}

		static void Finish(MonoBehaviour[] mbs) {
			foreach (MonoBehaviour mb in mbs) if (mb.on) { mb.on = false; Call(mb, "OnDisable"); }
			foreach (MonoBehaviour mb in mbs) if (mb.awoken) Call(mb, "OnDestroy");
			foreach (MonoBehaviour mb in mbs) { mb.destroyed = true; behaviours.Remove(mb); invokes.RemoveAll(t => t.owner == (object)mb); }
		}

		// ---- messages by reflection (private and inherited too), cached per type ----
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type t, string name) {
			var key = (t, name);
			MethodInfo[] r;
			if (methods.TryGetValue(key, out r)) return r;
			var l = new List<MethodInfo>();
			for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
				l.AddRange(b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !l.Any(x => x.GetBaseDefinition() == m)));
			return methods[key] = l.ToArray();
		}

		internal static MethodInfo Method(Type t, string name, object arg) {
			MethodInfo[] ms = Methods(t, name);
			return ms.FirstOrDefault(m => arg != null && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
				?? ms.FirstOrDefault(m => m.GetParameters().Length == 0) ?? ms.FirstOrDefault();
		}

		internal static object Call(MonoBehaviour mb, string message) {
			MethodInfo mi = Methods(mb.GetType(), message).FirstOrDefault(m => m.GetParameters().Length == 0);
			return mi == null ? null : Invoke(mb, mi, null);
		}

		internal static object Invoke(MonoBehaviour mb, MethodInfo mi, object arg) {
			ParameterInfo[] ps = mi.GetParameters();
			object[] args = ps.Length == 0 ? null
				: new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { return mi.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
			catch (ArgumentException e) { Debug.LogError(mi.Name + ": " + e.Message); }
			return null;
		}
	}
}
