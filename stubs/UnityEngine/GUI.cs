// Stand-in for the Unity engine: immediate-mode GUI. Each frame runs one OnGUI pass per queued
// click or key, in which a Button under the click answers true, then a repaint pass whose texts
// are kept for the host to print. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class GUI {
		static readonly List<Event> queued = new List<Event>();
		static List<string> drawing = new List<string>();

		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;
		public static Color color = Color.white;
		// What the last repaint pass showed: one line per label, button and texture.
		public static IList<string> Shown { get; private set; } = new List<string>();

		// A click at a point in GUI pixels (from the top left).
		public static void QueueClick(Vector2 position) { queued.Add(new Event { type = EventType.MouseUp, mousePosition = position }); }
		internal static void QueueKey(KeyCode key) { queued.Add(new Event { type = EventType.KeyDown, keyCode = key }); }

		internal static void Reset() {
			queued.Clear();
			Shown = new List<string>();
		}

		internal static void BeginScript() {
			matrix = Matrix4x4.identity;
			depth = 0;
			color = Color.white;
		}

		internal static void Passes(Action onGUI) {
			Event[] events = queued.ToArray();
			queued.Clear();
			foreach (Event e in events) {
				Event.current = e;
				onGUI();
			}
			Event.current = new Event { type = EventType.Repaint };
			drawing = new List<string>();
			onGUI();
			Shown = drawing;
			Event.current = null;
		}

		/// <summary>
		/// A button here answers to a lone mouse-up inside its rect, mapped back through
		/// GUI.matrix, unlike Unity, which also needs the press to have begun on that button.
		/// </summary>
		static bool Clicked(Rect position) {
			Event e = Event.current;
			if (e == null || e.type != EventType.MouseUp) return false;
			Vector3 p = matrix.inverse.MultiplyPoint3x4(new Vector3(e.mousePosition.x, e.mousePosition.y, 0));
			if (!position.Contains(new Vector2(p.x, p.y))) return false;
			e.type = EventType.Used;
			return true;
		}

		static void Show(string kind, Rect position, string text) {
			if (Event.current != null && Event.current.type == EventType.Repaint)
				drawing.Add(kind + " [" + position.x + "," + position.y + " " + position.width + "x" + position.height + "] " + text);
		}

		public static bool Button(Rect position, string text) {
			Show("button", position, text);
			return Clicked(position);
		}
		public static void Label(Rect position, string text) { Show("label", position, text); }
		/// <summary>
		/// The style argument is ignored here, unlike Unity, which lays out and colours the text
		/// with it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Show("label", position, text); }
		public static void DrawTexture(Rect position, Texture image) { Show("texture", position, image ? image.name : ""); }
	}

	public static class GUIUtility {
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) {
			Vector3 pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0);
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public class GUIStyle {
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState {
		public Color textColor;
	}

	/// <summary>
	/// Only MiddleCenter is defined here; Unity's TextAnchor has nine anchors, and gives this one
	/// the same value.
	/// </summary>
	public enum TextAnchor { MiddleCenter = 4 }

	public class Event {
		public EventType type;
		public KeyCode keyCode;
		public Vector2 mousePosition;
		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
		public static Event current { get; internal set; }
	}

	public enum EventType { MouseUp = 1, KeyDown = 4, KeyUp = 5, Repaint = 7, Used = 12 }

	public class Texture : Object {
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	// A screen-space picture, placed at its transform's viewport position plus the pixel inset.
	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public Rect GetScreenRect() {
			Vector3 p = transform.position, s = transform.localScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w * 0.5f + pixelInset.x, p.y * Screen.height - h * 0.5f + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
		}
		public bool HitTest(Vector3 screenPosition) {
			return enabled && gameObject.active && GetScreenRect().Contains(new Vector2(screenPosition.x, screenPosition.y));
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
	}
}
