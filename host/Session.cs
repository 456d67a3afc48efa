// One run of the game: settings, the scene to start in, and the typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace GameHost {
	public class Session {
		public const string Help = "commands: frames [N] | wait SECONDS | tap X Y | down X Y [FINGER] | move X Y [FINGER] | up [FINGER] | swipe X1 Y1 X2 Y2 [FRAMES] | pinch X Y FROM TO [FRAMES] | click X Y | key NAME | show | objects | load SCENE | quit";

		// Settings: GAME_SCREEN (WIDTHxHEIGHT, default 480x320), GAME_PREFS (the PlayerPrefs file),
		// GAME_SEED (the random seed, default 0).
		public void Configure(Func<string, string> setting) {
			string screen = setting("GAME_SCREEN");
			if (!string.IsNullOrEmpty(screen)) {
				string[] size = screen.Split('x');
				Screen.width = int.Parse(size[0]);
				Screen.height = int.Parse(size[1]);
			}
			string prefs = setting("GAME_PREFS");
			if (!string.IsNullOrEmpty(prefs)) PlayerPrefs.FilePath = prefs;
			string seed = setting("GAME_SEED");
			UnityEngine.Random.seed = string.IsNullOrEmpty(seed) ? 0 : int.Parse(seed);
			// LAN games: GAME_LAN_ADDRESS (the one address games are joined at, announced on its
			// network, default 127.0.0.1), GAME_LAN_PORT (the port a hosted game takes, with the one
			// 5, the one 10 and for announcements the one 100 above it, default 25000),
			// GAME_DEVICE_ID (the device's id, the player's in the leaderboards, default the
			// machine's name).
			string address = setting("GAME_LAN_ADDRESS");
			Network.address = string.IsNullOrEmpty(address) ? "127.0.0.1" : address;
			string port = setting("GAME_LAN_PORT");
			NetworkOptions.emptyPortNumber = string.IsNullOrEmpty(port) ? 25000 : int.Parse(port);
			string device = setting("GAME_DEVICE_ID");
			SystemInfo.deviceUniqueIdentifier = string.IsNullOrEmpty(device) ? Environment.MachineName : device;
		}

		public void Start(string scene) {
			Action build = Scenes.Builder(scene);
			if (build == null) throw new ArgumentException("no scene named " + scene);
			Engine.Reset();
			Engine.SceneBuilder = Scenes.Builder;
			Application.loadedLevelName = scene;
			Engine.Build(build);
		}

		public void Stop() { PlayerPrefs.Save(); }

		static Vector2 Point(string x, string y) {
			return new Vector2(float.Parse(x, CultureInfo.InvariantCulture), Screen.height - float.Parse(y, CultureInfo.InvariantCulture));
		}
		static Vector2 GuiPoint(Vector2 p) { return new Vector2(p.x, Screen.height - p.y); }

		// Runs one command; the reply is what it prints, or null to quit.
		public string Execute(string line) {
			string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0 || a[0].StartsWith("#")) return "";
			// A missing argument, or a word where a number goes, gets the usage line.
			try { return Command(a); } catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) { return Help; }
		}

		string Command(string[] a) {
			int Arg(int i, int fallback) { return a.Length > i ? int.Parse(a[i]) : fallback; }
			switch (a[0]) {
				case "frames":
					Engine.Frames(Arg(1, 1));
					return "";
				case "wait":
					Engine.Frames((int)Math.Ceiling(float.Parse(a[1], CultureInfo.InvariantCulture) / Time.fixedDeltaTime - 1e-3));
					return "";
				case "tap": {
					Vector2 p = Point(a[1], a[2]);
					Input.PressFinger(0, p);
					GUI.QueueClick(GuiPoint(p));
					Engine.Frame();
					Input.LiftFinger(0);
					Engine.Frame();
					return "";
				}
				case "down":
					Input.PressFinger(Arg(3, 0), Point(a[1], a[2]));
					Engine.Frame();
					return "";
				case "move":
					Input.MoveFinger(Arg(3, 0), Point(a[1], a[2]));
					Engine.Frame();
					return "";
				case "up":
					if (a.Length > 1) Input.LiftFinger(Arg(1, 0));
					else for (int finger = 0; finger < 5; finger++) Input.LiftFinger(finger);
					Engine.Frame();
					return "";
				case "pinch": {
					// Two fingers around a point, from one gap to another, down and up together.
					Vector2 at = Point(a[1], a[2]);
					float from = float.Parse(a[3], CultureInfo.InvariantCulture) / 2, to = float.Parse(a[4], CultureInfo.InvariantCulture) / 2;
					int steps = Arg(5, 10);
					Stroke(new[] { at - new Vector2(from, 0), at + new Vector2(from, 0) }, steps, i => {
						float gap = from + (to - from) * i / steps;
						return new[] { at - new Vector2(gap, 0), at + new Vector2(gap, 0) };
					});
					return "";
				}
				case "swipe": {
					Vector2 from = Point(a[1], a[2]), to = Point(a[3], a[4]);
					int steps = Arg(5, 10);
					Stroke(new[] { from }, steps, i => new[] { Vector2.Lerp(from, to, (float)i / steps) });
					return "";
				}
				case "click":
					GUI.QueueClick(GuiPoint(Point(a[1], a[2])));
					Engine.Frame();
					return "";
				case "key": {
					KeyCode key;
					try { key = Input.KeyByName(a[1]); } catch (ArgumentException) { return Help; }
					Input.PressKey(key);
					Engine.Frame();
					Input.ReleaseKey(key);
					Engine.Frame();
					return "";
				}
				case "show":
					return Show();
				case "objects":
					return Objects();
				case "load":
					Application.LoadLevel(a[1]);
					Engine.Frame();
					return "";
				case "quit":
					return null;
				default:
					return Help;
			}
		}

		// Fingers 0, 1, ... pressed at start, moved to step(i) for i = 1 to steps, and lifted: a
		// frame after the press, after each move and after the lift.
		static void Stroke(Vector2[] start, int steps, Func<int, Vector2[]> step) {
			for (int finger = 0; finger < start.Length; finger++) Input.PressFinger(finger, start[finger]);
			Engine.Frame();
			for (int i = 1; i <= steps; i++) {
				Vector2[] at = step(i);
				for (int finger = 0; finger < at.Length; finger++) Input.MoveFinger(finger, at[finger]);
				Engine.Frame();
			}
			for (int finger = 0; finger < start.Length; finger++) Input.LiftFinger(finger);
			Engine.Frame();
		}

		// What the screen shows: the scene, the GUI of the last frame, and the screen-space pictures and texts.
		public string Show() {
			StringBuilder b = new StringBuilder();
			b.AppendFormat(CultureInfo.InvariantCulture, "scene {0} frame {1} time {2:0.00}", Application.loadedLevelName, Time.frameCount, Time.time);
			foreach (string s in GUI.Shown) b.Append("\ngui ").Append(s);
			foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(GUITexture))) {
				GUITexture t = (GUITexture)o;
				if (!t.enabled) continue;
				Rect r = t.GetScreenRect();
				b.AppendFormat(CultureInfo.InvariantCulture, "\npicture {0} alpha {1:0.00} at {2:0},{3:0} {4:0}x{5:0}", t.texture ? t.texture.name : "-", t.color.a, r.x, Screen.height - r.yMax, r.width, r.height);
			}
			foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(amGUIManager))) {
				amGUIManager manager = (amGUIManager)o;
				// Its elements are placed when its Init has run.
				if (amGUIElement._manager != manager) continue;
				foreach (amGUIElement e in amGUIElement.ChildElements(manager.transform)) ShowElement(b, e);
			}
			foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(GUIText))) {
				GUIText t = (GUIText)o;
				if (t.enabled && t.text.Length > 0) b.Append("\ntext ").Append(t.text);
			}
			return b.ToString();
		}

		// A shown element of the mesh GUI: its id, kind, name and where it takes touches on the
		// screen; a label's text. Then the shown elements inside it.
		static void ShowElement(StringBuilder b, amGUIElement e) {
			if (!e.gameObject.active) return;
			Rect r = ScreenRect(e);
			if (e is amGUILabel label) {
				if (label.text.Length > 0 && label.color.a > 0)
					b.AppendFormat(CultureInfo.InvariantCulture, "\nlabel {0} at {1:0},{2:0}: {3}", label.elementID, r.x, r.y, label.text.Replace("\n", " / "));
			} else if (r.width > 0 && r.height > 0) {
				b.AppendFormat(CultureInfo.InvariantCulture, "\n{0} {1} \"{2}\" at {3:0},{4:0} {5:0}x{6:0}", e.GetType().Name, e.elementID, e.name, r.x, r.y, r.width, r.height);
				if (e is GameElements hud && Drawn(hud)) b.AppendFormat(" health {0} armour {1} bars {2} {3}", HudNumber(hud, 104, 24), HudNumber(hud, 120, 24), HudNumber(hud, 140, 30), HudNumber(hud, 168, 30));
				if (e is amGUISpinner spinner && Drawn(spinner)) b.Append(" shows ").Append(SpinnerNumber(spinner));
			}
			foreach (amGUIElement child in amGUIElement.ChildElements(e.transform)) ShowElement(b, child);
		}

		// The three digits the HUD draws from a vertex on: health 104 and armour 120 in 24 pixel
		// cells, the left and right score bars 140 and 168 in 30 pixel cells.
		public static int HudNumber(GameElements hud, int vertex, int cell) {
			Vector2[] uv = MeshOf(hud).uv;
			int n = 0;
			for (int i = 0; i < 3; i++) n = n * 10 + (int)Math.Round((1 - uv[vertex + i * 4 + 1].y) / hud._mulUV.y / cell);
			return n;
		}

		// The number a spinner's window centres on, read back as amGUISpinner.UpdateMesh draws it:
		// one quad's top edge is the window's first element; of two, the lower quad shows the
		// strip's head, as tall as the window less what lies before the strip's start.
		public static int SpinnerNumber(amGUISpinner s) {
			Vector2[] uv = MeshOf(s).uv;
			float cell = s.elementsRect.height / s.elementsCount * s._mulUV.y, half = (s.visibleElementsCount - 1) * 0.5f;
			float first = uv.Length == 4 ? (1 - uv[1].y - s.elementsRect.y * s._mulUV.y) / cell : (uv[5].y - uv[4].y) / cell - s.visibleElementsCount;
			return (int)Mathf.Repeat(Mathf.Round(first + half), s.elementsCount);
		}

		static Mesh MeshOf(amGUIElement e) { return ((MeshFilter)e.GetComponent(typeof(MeshFilter))).sharedMesh; }
		static bool Drawn(amGUIElement e) { return MeshOf(e) != null && MeshOf(e).uv.Length > 0; }

		// Where an element takes touches, in screen pixels from the top left: the inverse of
		// amGUIElement.ConvertPosition.
		public static Rect ScreenRect(amGUIElement e) {
			Vector3 at = amGUIElement._manager.transform.InverseTransformPoint(e.transform.position) / amGUIManager.PIXEL_SIZE;
			float mul = amGUIManager.iPhoneMul;
			return new Rect((e.rect.x + at.x) / mul + amGUIManager.SCREEN_WIDTH * 0.5f, (e.rect.y + at.y) / mul + amGUIManager.SCREEN_HEIGHT * 0.5f, e.rect.width / mul, e.rect.height / mul);
		}

		public string Objects() {
			StringBuilder b = new StringBuilder();
			foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) {
				GameObject go = (GameObject)o;
				Vector3 p = go.transform.position;
				if (b.Length > 0) b.Append('\n');
				b.AppendFormat(CultureInfo.InvariantCulture, "{0} [{1}] at {2:0.0},{3:0.0},{4:0.0}", go.name, go.tag, p.x, p.y, p.z);
			}
			return b.ToString();
		}
	}
}
