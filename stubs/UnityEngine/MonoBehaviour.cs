// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour (coroutines, Invoke), yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Component : Object {
		GameObject go;
		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform => go.transform;
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Animation animation => go.animation;
		public AudioSource audio => go.audio;
		public Renderer renderer => go.renderer;
		public Collider collider => go.collider;
		public Camera camera => go.camera;
		public ParticleEmitter particleEmitter => go.particleEmitter;

		public Component GetComponent(Type t) { return go.GetComponent(t); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string t) { return go.GetComponent(t); }
		public Component[] GetComponents(Type t) { return go.GetComponents(t); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public Component GetComponentInChildren(Type t) { return go.GetComponentInChildren(t); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type t) { return go.GetComponentsInChildren(t); }
		public Component[] GetComponentsInChildren(Type t, bool inactive) { return go.GetComponentsInChildren(t, inactive); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool inactive) { return go.GetComponentsInChildren<T>(inactive); }
		public bool CompareTag(string t) { return go.tag == t; }

		public void SendMessage(string m) { go.SendMessage(m); }
		public void SendMessage(string m, object v) { go.SendMessage(m, v); }
		public void SendMessage(string m, SendMessageOptions o) { go.SendMessage(m, o); }
		public void SendMessage(string m, object v, SendMessageOptions o) { go.SendMessage(m, v, o); }
		public void SendMessageUpwards(string m) { go.SendMessageUpwards(m); }
		public void SendMessageUpwards(string m, object v) { go.SendMessageUpwards(m, v); }
		public void SendMessageUpwards(string m, SendMessageOptions o) { go.SendMessageUpwards(m, o); }
		public void SendMessageUpwards(string m, object v, SendMessageOptions o) { go.SendMessageUpwards(m, v, o); }
		public void BroadcastMessage(string m) { go.BroadcastMessage(m); }
		public void BroadcastMessage(string m, object v) { go.BroadcastMessage(m, v); }
		public void BroadcastMessage(string m, object v, SendMessageOptions o) { go.BroadcastMessage(m, v, o); }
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
		public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
		public Coroutine StartCoroutine(string method, object arg) {
			MethodInfo mi = Engine.Method(GetType(), method, arg);
			if (mi == null) { Debug.LogError("Coroutine '" + method + "' couldn't be started!"); return null; }
			var e = (IEnumerator)mi.Invoke(this, mi.GetParameters().Length == 1 ? new[] { arg } : null);
			Coroutine c = StartCoroutine(e);
			if (c != null) c.method = method;
			return c;
		}
		public void StopCoroutine(string method) { foreach (Coroutine c in Engine.coroutines) if (c.owner == (object)this && c.method == method) c.done = true; }
		public void StopAllCoroutines() { foreach (Coroutine c in Engine.coroutines) if (c.owner == (object)this) c.done = true; }

		public void Invoke(string method, float delay) { InvokeRepeating(method, delay, 0f); }
		public void InvokeRepeating(string method, float delay, float rate) {
			Engine.invokes.Add(new Engine.Timer { owner = this, method = method, at = Time.time + delay, rate = rate });
		}
		public void CancelInvoke() { Engine.invokes.RemoveAll(t => t.owner == (object)this); }
		public void CancelInvoke(string method) { Engine.invokes.RemoveAll(t => t.owner == (object)this && t.method == method); }
		public bool IsInvoking() { return Engine.invokes.Any(t => t.owner == (object)this); }
		public bool IsInvoking(string method) { return Engine.invokes.Any(t => t.owner == (object)this && t.method == method); }

		public static void print(object m) { Debug.Log(m); }
		public bool useGUILayout { get; set; } = true;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator it;
		internal string method;
		internal bool done;
		internal int frame;
		object wait;
		float until;

		internal bool Ready() {
			if (wait is Coroutine c) return c.done;
			if (wait is WWW w) return w.isDone;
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
			until = wait is WaitForSeconds ws ? Time.time + ws.seconds : 0f;
		}
	}
}
