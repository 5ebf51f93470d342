// Stand-in for the Unity engine: the touches and the Back key of one frame, fed by the host frame by
// frame; the first touch also drives the mouse, as on a phone.
namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape = 27 }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input {
		private static Touch[] s_touches = new Touch[0];
		private static bool s_escape;

		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
		public static int touchCount { get { return s_touches.Length; } }

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && s_touches.Length > 0 && s_touches[0].phase == TouchPhase.Began;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && s_touches.Length > 0 && s_touches[0].phase == TouchPhase.Ended;
		}

		public static bool GetKeyDown(KeyCode key) {
			return key == KeyCode.Escape && s_escape;
		}

		internal static void Set(bool _escape, Touch[] _touches) {
			s_escape = _escape;
			s_touches = _touches;
			if (_touches.Length > 0) { mousePosition = _touches[0].position; }
		}
	}
}
