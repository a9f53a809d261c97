// Stand-in for the Unity engine (UnityEngine): blank placeholders for art, sound and GUI that keep the state the scripts read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class AudioClip : Object {
		public float length { get; set; } = 1f;
	}

	public sealed class AudioListener : Behaviour {
		public static float volume { get; set; } = 1f;
	}

	public sealed class AudioSource : Behaviour {
		bool playing;
		float start;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		/// <summary>
		/// This turns false once Time.time passes the clip length divided by pitch, so timeScale
		/// stretches or shortens it; Unity's audio plays on real time.
		/// </summary>
		public bool isPlaying => playing && clip != null && (Time.time - start) * Mathf.Abs(pitch) < clip.length;
		public void Play() { playing = true; start = Time.time; }
		public void Stop() { playing = false; }
		internal override void Cloned(Dictionary<Object, Object> map) { playing = false; }
		public void PlayOneShot(AudioClip c) { clip = c; Play(); }
		public static void PlayClipAtPoint(AudioClip c, Vector3 p) {
			if (c == null) return;
			var go = new GameObject("One shot audio");
			go.transform.position = p;
			var s = go.AddComponent<AudioSource>();
			s.clip = c; s.Play();
			Destroy(go, c.length);
		}
	}

	public class AnimationClip : Object {
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	// at `time` seconds into its clip, the playing clip's Animation sends functionName to its object's scripts
	public sealed class AnimationEvent {
		public string functionName { get; set; }
		public float time { get; set; }
	}

	public sealed class AnimationState {
		internal Animation anim;
		internal bool playing;
		internal float start;
		float spd = 1f;
		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public float length => clip.length;
		public WrapMode wrapMode { get; set; }
		public int layer { get; set; }
		public float speed { get { return spd; } set { float t = time; spd = value; time = t; } }
		public float time {
			get { return playing ? (Time.time - start) * Mathf.Abs(spd) : 0f; }
			set { start = Time.time - (spd == 0f ? 0f : value / Mathf.Abs(spd)); }
		}
		internal float End => spd == 0f ? float.MaxValue : start + length / Mathf.Abs(spd);
		internal bool Loops {
			get { WrapMode m = wrapMode != WrapMode.Default ? wrapMode : clip.wrapMode; return m == WrapMode.Loop || m == WrapMode.ClampForever; }
		}
		internal bool IsPlaying => playing && Time.time >= start && (Loops || Time.time < End);
		internal float fired = -1f; // the clip time up to which its events were sent

		// sends the events passed since the last frame, in every loop of a looping clip
		internal void FireEvents() {
			if (clip.events.Count == 0 || !playing || Time.time < start) return;
			float now = Loops ? time : Mathf.Min(time, length);
			foreach (AnimationEvent e in clip.events.ToArray()) {
				float at = e.time + (Loops && length > 0f ? Mathf.Max(0f, Mathf.Floor((fired - e.time) / length)) * length : 0f);
				for (; at <= now; at += length) {
					if (at > fired) anim.gameObject.SendMessage(e.functionName, SendMessageOptions.RequireReceiver);
					if (!Loops || length <= 0f) break;
				}
			}
			fired = now;
		}
	}

	public sealed class Animation : Behaviour {
		List<AnimationState> states = new List<AnimationState>();
		AnimationClip defaultClip;
		public AnimationClip clip { get { return defaultClip; } set { defaultClip = value; if (value != null) State(value.name, value); } }
		public AnimationState this[string name] => State(name, null);

		AnimationState State(string name, AnimationClip c) {
			AnimationState s = states.Find(x => x.name == name);
			if (s == null) states.Add(s = new AnimationState { anim = this, name = name, clip = c ?? new AnimationClip { name = name } });
			else if (c != null) s.clip = c;
			return s;
		}
		public void AddClip(AnimationClip c, string name) { State(name, c); }
		public bool IsPlaying(string name) { return states.Any(s => s.name == name && s.IsPlaying); }

		public bool Play() { return defaultClip != null && Play(defaultClip.name); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		/// <summary>
		/// An unknown name gets a new state with a blank one-second clip, and the call always
		/// returns true; Unity returns false when it has no clip by that name.
		/// </summary>
		public bool Play(string name, PlayMode mode) {
			AnimationState s = State(name, null);
			bool was = s.IsPlaying;
			foreach (AnimationState o in states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.playing = false;
			if (!was) { s.playing = true; s.start = Time.time; s.fired = -1f; }
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		/// <summary>
		/// The fade time is ignored and the clip switches at once, while Unity blends the clips
		/// over fade seconds.
		/// </summary>
		public void CrossFade(string name, float fade, PlayMode mode) { Play(name, mode); }
		// starts when the clips playing (not looping) end
		public AnimationState PlayQueued(string name) {
			AnimationState s = State(name, null);
			float at = Time.time;
			foreach (AnimationState o in states) if (o != s && o.IsPlaying && !o.Loops) at = Mathf.Max(at, o.End);
			s.playing = true; s.start = at; s.fired = -1f;
			return s;
		}
		public AnimationState CrossFadeQueued(string name) { return PlayQueued(name); }
		public void Stop() { foreach (AnimationState s in states) s.playing = false; }
		public void Stop(string name) { foreach (AnimationState s in states) if (s.name == name) s.playing = false; }
		internal void FireEvents() { foreach (AnimationState s in states.ToArray()) s.FireEvents(); }

		internal override void Cloned(Dictionary<Object, Object> map) {
			var old = states;
			states = new List<AnimationState>();
			foreach (AnimationState s in old) {
				AnimationState n = State(s.name, s.clip);
				n.wrapMode = s.wrapMode; n.layer = s.layer; n.speed = s.speed;
			}
		}
	}

	public class Texture : Object {
		public virtual int width { get; set; } = 1;
		public virtual int height { get; set; } = 1;
	}
	public sealed class Texture2D : Texture {
		public Texture2D(int w, int h) { width = w; height = h; }
		// Reads only the size from a PNG header; the picture itself is not kept.
		public bool LoadImage(byte[] data) {
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class Shader : Object { }

	public class Material : Object {
		public Material(Material m) { if (m == null) return; name = m.name; color = m.color; mainTexture = m.mainTexture; }
		/// <summary>
		/// The shader is neither stored nor used here, whereas Unity builds the material from it.
		/// </summary>
		public Material(Shader s) { }
		internal Material() { }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component {
		Material mat = new Material();
		public bool enabled { get; set; } = true;
		public Material material { get { return mat; } set { mat = value; } }
		internal override void Cloned(Dictionary<Object, Object> map) { if (mat != null) mat = new Material(mat); }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}
	public class BoxCollider : Collider {
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
	}

	public sealed class Camera : Behaviour {
		public static Camera main {
			get { GameObject g = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(x => x.camera != null && x.camera.enabled); return g == null ? null : g.camera; }
		}
		// the host's `point` gives the world point the mouse is at, so the screen point is that point
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
	}

	public sealed class ParticleEmitter : Component {
		public bool emit { get; set; } = true;
	}

	public sealed class TextMesh : Component {
		public string text { get; set; } = "";
	}

	public static class GUI {
		/// <summary>
		/// Draws nothing; the button counts as pressed only while its text equals Engine.guiLabel,
		/// whereas Unity draws it and returns true on a click.
		/// </summary>
		public static bool Button(Rect r, string text) { return text != null && text == Engine.guiLabel; }
		public static void Label(Rect r, string text) { }
	}

	public static class Gizmos {
		public static Color color { get; set; } = Color.white;
		public static void DrawIcon(Vector3 p, string name) { }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawWireSphere(Vector3 p, float r) { }
	}

	// Only "file://" urls are read (the whole file, at once).
	public sealed class WWW : IDisposable {
		public WWW(string url) {
			if (!url.StartsWith("file://")) return;
			try { bytes = File.ReadAllBytes(Uri.UnescapeDataString(url.Substring(7))); }
			catch (Exception) { }
		}
		public byte[] bytes { get; private set; } = new byte[0];
		public Texture2D texture { get { var t = new Texture2D(1, 1); t.LoadImage(bytes); return t; } }
		public void Dispose() { bytes = new byte[0]; }
	}
}
