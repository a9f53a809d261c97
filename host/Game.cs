// The host's command loop and scene registry: what the Unity player and its scene loading do for the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Maps scene names to builders, finds the project root, and drives the engine from text
	/// commands. Setup points the engine at the data and save folders and installs Build as its
	/// scene builder, and Start then loads the first scene and runs a frame. Execute splits each
	/// line into a command and an argument and turns it into engine input followed by frames. Find
	/// resolves object paths, including "#n" indices, for the mouse commands and Show. Show prints
	/// the tree of active objects with each component's visible state.
	/// </summary>
	public static class Game
	{
		/// <summary>
		/// The four cave entries share one builder and differ only in the chapter number they pass.
		/// </summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> {
			{ "MainMenu", MainMenuScene.Build },
			{ "Cinematics_Intro", IntroScene.Build },
			{ "Map", MapScene.Build },
			{ "Cave", () => CaveScene.Build(1) },
			{ "Cave2", () => CaveScene.Build(2) },
			{ "Cave3", () => CaveScene.Build(3) },
			{ "Cave4", () => CaveScene.Build(4) },
		};

		// the project's root: the folder that holds data/ and host/
		public static string Root {
			get {
				// Climbs from the executable's folder until one holds both data and host; for
				// example, root/host/bin/Debug climbs up to root.
				DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
				while (dir != null && !(Directory.Exists(Path.Combine(dir.FullName, "data")) && Directory.Exists(Path.Combine(dir.FullName, "host"))))
					dir = dir.Parent;
				// If no ancestor qualifies, the current directory is used instead.
				return dir == null ? Directory.GetCurrentDirectory() : dir.FullName;
			}
		}

		public static void Setup(string saves)
		{
			Engine.DataPath = Path.Combine(Root, "data");
			// A null argument puts saves under the root, and a relative one is resolved against
			// the current directory.
			Engine.SavePath = Path.GetFullPath(saves ?? Path.Combine(Root, "saves"));
			Directory.CreateDirectory(Engine.SavePath);
			Engine.Reset();
			Engine.SceneBuilder = Build;
		}

		public static void Start(string scene)
		{
			Engine.LoadScene(scene);
			Engine.Frame();
		}

		static void Build(string name)
		{
			Action builder;
			// An unknown name is logged, not thrown, so a mistyped scene argument leaves the
			// command loop running.
			if (Scenes.TryGetValue(name, out builder))
				builder();
			else
				Debug.LogError("Unknown scene: " + name);
		}

		public static void Execute(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				return;
			// Splits only at the first space, so "click Menu/Start Button" gives the argument
			// "Menu/Start Button", spaces included.
			int space = line.IndexOf(' ');
			string cmd = space < 0 ? line : line.Substring(0, space);
			string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
			switch (cmd) {
			case "click":
				// the mouse comes over the object in one frame and presses it in the next
				if (Mouse(arg, "OnMouseEnter"))
					Mouse(arg, "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton", "OnMouseExit");
				// The press messages are sent only if the hover landed; a miss has already been
				// reported and run its frame.
				break;
			case "hover":
				Mouse(arg, "OnMouseEnter");
				break;
			case "leave":
				Mouse(arg, "OnMouseExit");
				break;
			case "key":
				Engine.PressKey(arg);
				Engine.Frame();
				break;
			case "type":
				Engine.Type(arg);
				// Runs one frame per character plus one; "abc" gives four frames.
				for (int i = 0; i <= arg.Length; i++)
					Engine.Frame();
				break;
			case "gui":
				Engine.ClickGui(arg);
				Engine.Frame();
				break;
			case "wait":
				float seconds;
				if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					Engine.Step(seconds);
				else
					Console.WriteLine("error: wait takes seconds: " + line);
				break;
			case "point":
				// Unparsable numbers become NaN so that the single check below rejects them; "1 2"
				// gives Z = 0.
				float[] p = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
				if (p.Length < 2 || p.Any(float.IsNaN)) {
					Console.WriteLine("error: point takes X Y [Z]: " + line);
					break;
				}
				Engine.MousePoint = new Vector3(p[0], p[1], p.Length > 2 ? p[2] : 0f);
				Engine.Frame();
				break;
			case "show":
				Console.Write(Show(arg));
				break;
			default:
				Console.WriteLine("error: unknown command: " + line);
				break;
			}
		}

		// an object by its path as GameObject.Find takes it; a part "Name#n" takes the n-th (from 0) of the objects
		// there with that name, as in the save files' paths (several bought items share a name)
		static GameObject Find(string path)
		{
			if (!path.Contains('#'))
				return GameObject.Find(path);
			string[] parts = path.Trim('/').Split('/');
			int first = Array.FindIndex(parts, p => p.Contains('#'));
			// Parts before the first "#" part go to GameObject.Find; if the first part already has
			// "#", the search starts among the root objects. "Cave/Item#2/view" finds Cave, then
			// its third active child named Item, then that child's first active "view".
			GameObject parent = first == 0 ? null : GameObject.Find(string.Join("/", parts, 0, first));
			if (first > 0 && parent == null)
				return null;
			Transform t = parent == null ? null : parent.transform;
			for (int i = first; i < parts.Length; i++) {
				string[] name = parts[i].Split('#');
				int n = 0;
				// A part without "#" takes index 0, and a non-numeric index makes the whole path
				// resolve to null.
				if (name.Length > 1 && !int.TryParse(name[1], out n))
					return null;
				IEnumerable<Transform> there = t == null ? Engine.RootObjects().Select(g => g.transform) : t.Cast<Transform>();
				// Only active objects count toward the index.
				t = there.Where(c => c.name == name[0] && c.gameObject.active).Skip(n).FirstOrDefault();
				if (t == null)
					return null;
			}
			return t.gameObject;
		}

		static bool Mouse(string path, params string[] messages)
		{
			GameObject go = Find(path);
			if (go == null) {
				Console.WriteLine("error: nothing at " + path);
				return false;
			}
			// as in Unity, the mouse passes through a collider that the scripts switched off or shrank to nothing
			// and misses what a hidden TransitionScript has slid off screen
			BoxCollider box = go.GetComponent<BoxCollider>();
			bool slidAway = false;
			// A hidden TransitionScript on the object or on any ancestor makes it unreachable.
			for (Transform t = go.transform; t != null; t = t.parent)
				slidAway |= t.GetComponent<TransitionScript>() is TransitionScript slide && !slide.IsShown;
			// An object with no BoxCollider is still clickable; a collider counts as shrunk once
			// its volume is below 1e-5.
			if (slidAway || box != null && (!box.enabled || box.size.x * box.size.y * box.size.z < 1e-5f)) {
				Console.WriteLine("the mouse misses " + path);
				// A frame runs even on a miss, so time advances the same way either way.
				Engine.Frame();
				return false;
			}
			Engine.Mouse(go, messages);
			Engine.Frame();
			return true;
		}

		public static string Show(string path)
		{
			StringBuilder text = new StringBuilder();
			if (path.Length > 0) {
				GameObject go = Find(path);
				if (go == null)
					return "error: nothing at " + path + "\n";
				Show(go.transform, 0, text);
			} else {
				// An empty path prints the screen and cursor line, then every active root.
				text.Append("Screen " + Screen.currentResolution.width + "x" + Screen.currentResolution.height + (Screen.fullScreen ? " fullscreen" : " windowed"))
					.Append(", cursor " + CursorManager.Instance.ShownCursor + "\n");
				foreach (GameObject root in Engine.RootObjects())
					if (root.active)
						Show(root.transform, 0, text);
			}
			return text.ToString();
		}

		static void Show(Transform t, int depth, StringBuilder text)
		{
			text.Append(' ', depth * 2).Append(t.name);
			foreach (Component c in t.GetComponents<Component>()) {
				string state = State(c);
				if (state != null)
					text.Append("  ").Append(state);
			}
			text.Append('\n');
			// Inactive children are skipped together with their whole subtree.
			foreach (Transform child in t)
				if (child.gameObject.active)
					Show(child, depth + 1, text);
		}

		static string State(Component c)
		{
			// The first matching case wins, so each component adds at most one entry, and this
			// order decides the label for a component that matches several types.
			if (c is SpriteText) return "\"" + ((SpriteText)c).Text + "\"";
			if (c is TextMesh) return "\"" + ((TextMesh)c).text + "\"";
			if (c is UITextField) return "[" + ((UITextField)c).Content + "]";
			if (c is UIStateToggleBtn) return "state " + ((UIStateToggleBtn)c).StateNum;
			if (c is UIButton) return ((UIButton)c).controlIsEnabled ? "(button)" : "(button, disabled)";
			if (c is UISlider) return "slider " + ((UISlider)c).Value.ToString("0.##", CultureInfo.InvariantCulture);
			if (c is UIProgressBar) return "bar " + ((UIProgressBar)c).Value.ToString("0.##", CultureInfo.InvariantCulture);
			if (c is SpriteBase && ((SpriteBase)c).CurrentAnimName != null) return "(sprite " + ((SpriteBase)c).CurrentAnimName + (((SpriteBase)c).IsPaused ? ", paused)" : ")");
			if (c is SuperSprite && ((SuperSprite)c).CurrentAnimName != null) return "(sprite " + ((SuperSprite)c).CurrentAnimName + ")";
			if (c is TransitionScript) return ((TransitionScript)c).IsShown ? "(shown)" : "(hidden)";
			if (c is AudioSource && ((AudioSource)c).isPlaying) return "(playing " + ((AudioSource)c).clip.name + ", volume " + ((AudioSource)c).volume.ToString("0.##", CultureInfo.InvariantCulture) + ")";
			return null;
		}
	}
}
