// The start: plays the engine's part. It builds the scene a level name asks for, runs the frames,
// feeds typed input and prints what the screen shows. Commands come from standard input.
using System;
using System.IO;
using UnityEngine;

namespace GameHost {
	public static class Program {
		public static int Main(string[] args) {
			Session session = new Session();
			session.Configure(Environment.GetEnvironmentVariable);
			session.Start(args.Length > 0 ? args[0] : Scenes.First);
			string line;
			while ((line = Console.In.ReadLine()) != null) {
				string reply = session.Execute(line);
				if (reply == null) break;
				if (reply.Length > 0) Console.Out.WriteLine(reply);
			}
			session.Stop();
			return 0;
		}
	}
}
