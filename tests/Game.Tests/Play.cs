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
	}
}
