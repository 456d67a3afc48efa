using System;
using System.IO;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests {
	// Starts the host's session in a scene, with its own PlayerPrefs file, as the program does.
	public static class Play {
		public static Session Start(string scene, string prefs = null) {
			PlayerPrefs.FilePath = prefs ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
			Session session = new Session();
			session.Configure(name => null);
			session.Start(scene);
			return session;
		}

		public static void Run(this Session session, params string[] commands) {
			foreach (string c in commands) session.Execute(c);
		}

		public static amGUIElement Element(int id) { return amGUIElement._manager.GetElement(id); }

		// The screen point of an element's rect at fractions of its width and height.
		public static string At(int id, float x = 0.5f, float y = 0.5f) { return At(Element(id), x, y); }

		public static string At(amGUIElement e, float x = 0.5f, float y = 0.5f) {
			Rect r = Session.ScreenRect(e);
			return FormattableString.Invariant($"{r.x + r.width * x:0.#} {r.y + r.height * y:0.#}");
		}

		public static void Tap(this Session session, int id, float x = 0.5f, float y = 0.5f) {
			session.Execute("tap " + At(id, x, y));
		}

		public static void Swipe(this Session session, int id, float x1, float y1, float x2, float y2, int frames) {
			session.Execute("swipe " + At(id, x1, y1) + " " + At(id, x2, y2) + " " + frames);
		}
	}
}
