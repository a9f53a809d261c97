// Stand-in for the Unity engine (UnityEngine): GameObject (hierarchy membership, components, messages, Find).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Fakes Unity's GameObject over Engine's object and behaviour lists. Activity, prefab status
	/// and liveness are worked out from the parent chain on each read. The active setter and
	/// SetActiveRecursively pass changes to Engine.Sync, so that scripts get Awake, OnEnable and
	/// OnDisable.
	/// </summary>
	public sealed class GameObject : Object {
		internal readonly List<Component> comps = new List<Component>();
		internal bool activeSelf = true, prefabRoot, keep;
		readonly Transform tr;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			tr = new Transform { gameObject = this };
			comps.Add(tr);
			Engine.objects.Add(this);
		}

		internal Transform parentT => tr.parentT;
		internal bool InHierarchy => activeSelf && (tr.parentT == null || tr.parentT.gameObject.InHierarchy);
		internal bool IsPrefab => prefabRoot || (tr.parentT != null && tr.parentT.gameObject.IsPrefab);
		internal bool Live => !destroyed && !IsPrefab && InHierarchy;

		public string tag { get; set; } = "Untagged";
		public GameObject gameObject => this;
		public Transform transform => tr;
		public bool active { get { return activeSelf; } set { if (activeSelf != value) { activeSelf = value; Engine.Sync(this); } } }
		public void SetActiveRecursively(bool v) {
			foreach (Transform t in tr.Subtree()) t.gameObject.activeSelf = v;
			Engine.Sync(this);
		}

		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t) {
			if (t == typeof(Transform)) return tr;
			foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.m_Type0) == null)
					AddComponent(rc.m_Type0 == typeof(Collider) ? typeof(BoxCollider) : rc.m_Type0 == typeof(Renderer) ? typeof(MeshRenderer) : rc.m_Type0);
			var c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			comps.Add(c);
			if (c is MonoBehaviour mb) { Engine.behaviours.Add(mb); Engine.SyncOne(mb); }
			return c;
		}

		public Component GetComponent(Type t) { foreach (Component c in comps) if (t.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type t) { return comps.Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component GetComponentInChildren(Type t) { return GetComponentsInChildren(t, false).FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive) {
			var r = new List<Component>();
			foreach (Transform x in tr.Subtree()) if (includeInactive || x.gameObject.InHierarchy) r.AddRange(x.gameObject.GetComponents(t));
			return r.ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

		public void SendMessage(string m) { SendMessage(m, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string m, object v) { SendMessage(m, v, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string m, SendMessageOptions o) { SendMessage(m, null, o); }
		public void SendMessage(string m, object v, SendMessageOptions o) { Send(new[] { this }, m, v, o); }
		public void SendMessageUpwards(string m) { SendMessageUpwards(m, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string m, SendMessageOptions o) { SendMessageUpwards(m, null, o); }
		public void SendMessageUpwards(string m, object v, SendMessageOptions o) {
			var l = new List<GameObject>();
			for (Transform t = tr; t != null; t = t.parentT) l.Add(t.gameObject);
			Send(l, m, v, o);
		}

		static void Send(IEnumerable<GameObject> gos, string m, object v, SendMessageOptions o) {
			bool got = false;
			foreach (GameObject go in gos.ToArray()) {
				if (!go.InHierarchy || go.destroyed) continue;
				foreach (Component c in go.comps.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed) {
						MethodInfo mi = Engine.Method(c.GetType(), m, v);
						if (mi == null) continue;
						got = true;
						Engine.Invoke(mb, mi, v);
					}
			}
			if (!got && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + m + " has no receiver!");
		}

		public static GameObject Find(string path) {
			if (path.Contains("/")) {
				bool rooted = path.StartsWith("/");
				string[] parts = path.Trim('/').Split('/');
				foreach (GameObject go in Engine.objects.ToArray()) {
					if (!go.Live || go.name != parts[0] || (rooted && go.parentT != null)) continue;
					Transform t = go.transform;
					for (int i = 1; i < parts.Length && t != null; i++) t = t.children.FirstOrDefault(c => c.name == parts[i] && c.gameObject.Live);
					if (t != null) return t.gameObject;
				}
				return null;
			}
			return Engine.objects.FirstOrDefault(g => g.Live && g.name == path);
		}
		/// <summary>
		/// Any string is accepted as a tag: one never defined just gives null, where Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.Live && g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.Live && g.tag == tag).ToArray(); }
	}
}
