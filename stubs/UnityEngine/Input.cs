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
		public static bool GetKey(KeyCode k) { return GetKeyDown(k); }
		public static bool GetKey(string name) { return GetKeyDown(name); }
		public static bool GetKeyUp(KeyCode k) { return false; }
		public static bool GetKeyUp(string name) { return false; }
		public static bool GetButtonDown(string button) {
			return button == "Cancel" ? GetKeyDown(KeyCode.Escape) : button == "Submit" ? GetKeyDown(KeyCode.Return) : button == "Jump" && GetKeyDown(KeyCode.Space);
		}
		public static bool GetButton(string button) { return GetButtonDown(button); }
		public static bool GetMouseButtonDown(int b) { return false; }
		public static bool GetMouseButton(int b) { return false; }
		public static bool anyKeyDown => Engine.keys.Count > 0;
		public static bool anyKey => anyKeyDown;
		public static string inputString => Engine.inputString;
		public static Vector3 mousePosition => Engine.MousePoint;
	}

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Time {
		static float scale = 1f;
		static double clock, real;
		public static float deltaTime { get; private set; }
		public static float time => (float)clock;
		public static float realtimeSinceStartup => (float)real;
		public static float timeSinceLevelLoad => time;
		public static int frameCount => Engine.frame;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }
		internal static void Advance() { deltaTime = Engine.FrameDelta * scale; clock += (double)Engine.FrameDelta * scale; real += Engine.FrameDelta; }
		internal static void ResetClock() { scale = 1f; deltaTime = 0f; clock = 0; real = 0; }
	}
}
