// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour (coroutines, Invoke), yield instructions.
using System;
using System.Collections;

namespace UnityEngine {
	public class Component : Object {
		GameObject go;
		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform => go.transform;
		public override string name { get { return go.name; } set { go.name = value; } }
		public Animation animation => go.animation;
		public AudioSource audio => go.audio;
		public Renderer renderer => go.renderer;

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public Component GetComponentInChildren(Type t) { return go.GetComponentInChildren(t); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

		public void SendMessage(string m) { go.SendMessage(m); }
		public void SendMessage(string m, object v) { go.SendMessage(m, v); }
		public void SendMessage(string m, SendMessageOptions o) { go.SendMessage(m, o); }
		public void SendMessage(string m, object v, SendMessageOptions o) { go.SendMessage(m, v, o); }
		public void SendMessageUpwards(string m) { go.SendMessageUpwards(m); }
		public void SendMessageUpwards(string m, SendMessageOptions o) { go.SendMessageUpwards(m, o); }
	}

	public class Behaviour : Component {
		internal bool enabledSelf = true;
		public bool enabled {
			get { return enabledSelf; }
			set { if (enabledSelf == value) return; enabledSelf = value; if (this is MonoBehaviour mb) Engine.SyncOne(mb); }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, on, started;

		public Coroutine StartCoroutine(IEnumerator e) {
			if (!gameObject.InHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); return null; }
			var c = new Coroutine { owner = this, it = e };
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopAllCoroutines() { foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true; }

		public void Invoke(string method, float delay) { Engine.invokes.Add(new Engine.Timer { owner = this, method = method, at = Time.time + delay }); }
	}

	public sealed class WaitForSeconds { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator it;
		internal bool done;
		internal int frame;
		object wait;
		float until;

		internal bool Ready() {
			if (wait is Coroutine c) return c.done;
			return Time.time >= until && Engine.frame > frame;
		}

		// Runs one step of the coroutine and records what it waits for.
		internal void Step() {
			frame = Engine.frame;
			bool more;
			try { more = it.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.ToString()); more = false; }
			if (!more) {
				done = true;
				foreach (Coroutine p in Engine.coroutines.ToArray()) if (p.wait == this && !p.done && p.frame < Engine.frame) p.Step();
				return;
			}
			wait = it.Current;
			// Anything yielded other than a WaitForSeconds or a Coroutine resumes on the next
			// frame; Unity waits on other instructions, such as WaitForFixedUpdate, by their own
			// timing.
			until = wait is WaitForSeconds ws ? Time.time + ws.seconds : 0f;
		}
	}
}
