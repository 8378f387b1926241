// Stand-in for Unity's input (namespace UnityEngine): the keys, buttons and mouse of one frame,
// fed through FrameRunner.Press and FrameRunner.Mouse. There are no touches.
using System.Collections.Generic;

namespace UnityEngine {

	public enum KeyCode { E, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static HashSet<string> keys = new HashSet<string>();
		internal static bool mouseDown;
		internal static bool mouseHeld;
		internal static bool mouseUp;

		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static int touchCount { get { return 0; } }

		public static bool GetKeyDown(KeyCode key) {
			return keys.Contains(key.ToString());
		}

		public static bool GetKeyDown(string name) {
			return keys.Contains(name);
		}

		/// <summary>
		/// Unity reads an Input Manager button and throws for an unknown name; here any name fed
		/// this frame gives true.
		/// </summary>
		public static bool GetButtonUp(string buttonName) {
			return keys.Contains(buttonName);
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButton(int button) {
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && mouseUp;
		}

		internal static void EndFrame() {
			keys.Clear();
			mouseDown = false;
			mouseHeld = false;
			mouseUp = false;
		}
	}
}
