// Stand-in for the Unity engine: Input. The host presses, moves and lifts fingers and keys; each
// change shows from the next frame on. The first finger also drives the mouse, as on a phone.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		class Finger {
			public int id;
			public Vector2 position, delta;
			public TouchPhase phase;
		}

		static readonly List<Finger> fingers = new List<Finger>();
		static readonly List<Action> pending = new List<Action>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static Touch[] touches = new Touch[0];
		static Vector3 mouse;

		// Positions are in screen pixels from the bottom left, as Unity gives them.
		public static void PressFinger(int id, Vector2 position) {
			pending.Add(() => {
				fingers.RemoveAll(f => f.id == id);
				fingers.Add(new Finger { id = id, position = position, phase = TouchPhase.Began });
			});
		}
		public static void MoveFinger(int id, Vector2 position) {
			pending.Add(() => {
				Finger f = fingers.Find(x => x.id == id);
				if (f == null) return;
				f.delta = position - f.position;
				f.position = position;
				if (f.phase != TouchPhase.Began) f.phase = TouchPhase.Moved;
			});
		}
		public static void LiftFinger(int id) {
			pending.Add(() => {
				Finger f = fingers.Find(x => x.id == id);
				if (f != null) f.phase = TouchPhase.Ended;
			});
		}
		public static void PressKey(KeyCode key) {
			pending.Add(() => { held.Add(key); down.Add(key); });
			GUI.QueueKey(key);
		}
		public static void ReleaseKey(KeyCode key) {
			pending.Add(() => held.Remove(key));
		}

		internal static void Reset() {
			fingers.Clear();
			pending.Clear();
			held.Clear();
			down.Clear();
			touches = new Touch[0];
		}

		internal static void BeginFrame() {
			fingers.RemoveAll(f => f.phase == TouchPhase.Ended);
			foreach (Finger f in fingers) {
				f.phase = TouchPhase.Stationary;
				f.delta = Vector2.zero;
			}
			down.Clear();
			foreach (Action a in pending) a();
			pending.Clear();
			// Every touch reports a tapCount of 1 here, where Unity counts quick repeated taps.
			touches = fingers.ConvertAll(f => new Touch { fingerId = f.id, position = f.position, deltaPosition = f.delta, phase = f.phase, tapCount = 1 }).ToArray();
			if (fingers.Count > 0) mouse = fingers[0].position;
		}

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Ended; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKey(string name) { return held.Contains(KeyByName(name)); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool anyKeyDown { get { return down.Count > 0 || Array.Exists(touches, t => t.phase == TouchPhase.Began); } }
		// No axis is driven: each stays at rest.
		public static float GetAxis(string name) { return 0f; }

		/// <summary>
		/// The orientation is fixed at LandscapeLeft in this stub, where Unity reports how the
		/// device is held.
		/// </summary>
		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }

		public static KeyCode KeyByName(string name) {
			if (int.TryParse(name, out int code)) return (KeyCode)code;
			if (name.Length == 1 && char.IsLetterOrDigit(name[0])) return (KeyCode)char.ToLowerInvariant(name[0]);
			// Names are parsed as KeyCode enum names here, so Unity's input names such as "up" or
			// "left shift" throw in this stub, though Unity accepts them.
			return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		}
	}

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public int tapCount;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum DeviceOrientation { LandscapeLeft = 3, LandscapeRight = 4 }

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278,
		Menu = 319, JoystickButton0 = 330
	}
}
