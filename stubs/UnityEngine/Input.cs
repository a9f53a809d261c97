// Stand-in for the Unity engine (UnityEngine): Input (keys set by the host for one frame), KeyCode, Time.
namespace UnityEngine {
	public static class Input {
		static string Key(string s) {
			s = s.Trim();
			if (s.Length == 1 && char.IsDigit(s[0])) return "Alpha" + s;
			if (s == "up" || s == "down" || s == "left" || s == "right") return s + "Arrow";
			if (s == "enter") return "Return";
			return s;
		}
		public static bool GetKeyDown(KeyCode k) { return Engine.keys.Contains(k.ToString()); }
		public static bool GetKeyDown(string name) { return Engine.keys.Contains(Key(name)); }
		/// <summary>
		/// Only "Cancel" is known here, read as Escape; Unity takes buttons from the project's
		/// Input Manager and throws for a button that is not set up.
		/// </summary>
		public static bool GetButtonDown(string button) { return button == "Cancel" && GetKeyDown(KeyCode.Escape); }
		public static bool anyKeyDown => Engine.keys.Count > 0;
		public static string inputString => Engine.inputString;
		public static Vector3 mousePosition => Engine.MousePoint;
	}

	public enum KeyCode { Return = 13, Escape = 27, F1 = 282, F2, F3, F4 }

	public static class Time {
		static float scale = 1f;
		static double clock, real;
		public static float deltaTime { get; private set; }
		public static float time => (float)clock;
		public static float realtimeSinceStartup => (float)real;
		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }
		internal static void Advance() { deltaTime = Engine.FrameDelta * scale; clock += (double)Engine.FrameDelta * scale; real += Engine.FrameDelta; }
		internal static void ResetClock() { scale = 1f; deltaTime = 0f; clock = 0; }
	}
}
