using System;
using System.IO;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests {
	// Starts the host's session in a scene, with its own PlayerPrefs file, as the program does.
	public static class Play {
		public static Session Start(string scene, string prefs = null, Func<string, string> settings = null) {
			PlayerPrefs.FilePath = prefs ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
			// A new run of the program makes its leaderboards again.
			GamePlayOptions.database = null;
			Session session = new Session();
			session.Configure(settings ?? (name => null));
			session.Start(scene);
			return session;
		}

		public static void Run(this Session session, params string[] commands) {
			foreach (string c in commands) session.Execute(c);
		}

		// A new PlayerPrefs file, made current, holding these ints; its path.
		public static string Prefs(params (string key, int value)[] ints) {
			PlayerPrefs.FilePath = Path.GetTempFileName();
			foreach (var p in ints) PlayerPrefs.SetInt(p.key, p.value);
			PlayerPrefs.Save();
			return PlayerPrefs.FilePath;
		}

		// Runs the action with the log caught; the log.
		public static string Logged(Action action) {
			TextWriter output = Console.Out;
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			try { action(); } finally { Console.SetOut(output); }
			return log.ToString();
		}

		public static string Logged(this Session session, params string[] commands) {
			return Logged(() => session.Run(commands));
		}

		// The shown element with that id, else the first one.
		public static amGUIElement Element(int id) {
			amGUIElement[] all = UnityEngine.Object.FindObjectsOfType(typeof(amGUIElement)).Cast<amGUIElement>().Where(e => e.elementID == id).ToArray();
			return all.FirstOrDefault(e => e.gameObject.active) ?? amGUIElement._manager.GetElement(id);
		}

		public static bool Shown(int id) { return amGUIElement._manager.GetElement(id).gameObject.active; }

		// The label of the match's kill banner.
		public static amGUILabel KillBanner {
			get { return (amGUILabel)((KillInfo)UnityEngine.Object.FindObjectOfType(typeof(KillInfo))).GetComponent(typeof(amGUILabel)); }
		}

		// The main menu, two frames on.
		public static Session Menu(string prefs = null) {
			Session s = Start(Scenes.MainMenu, prefs);
			s.Run("frames 2");
			return s;
		}

		// A quick game on the first map started from the main menu, through the countdown: a
		// deathmatch unless another game type is given.
		public static Session Match(int bots, int fragLimit, float seconds, string prefs = null, int type = 0) {
			Session s = Menu(prefs);
			GameManager.StartQuickGame(type, 0, bots, BOT_COMPLEXITY_TYPES.EASY_BOT, fragLimit, seconds);
			s.Run("frames 2", "wait 3.5");
			return s;
		}

		// The first campaign level started from the main menu, past its hints and the countdown.
		public static Session Campaign(string prefs = null) {
			Session s = Menu(prefs);
			GameManager.StartCampaign(0);
			s.Run("frames 3");
			s.Tap(12);
			s.Run("wait 3.5");
			return s;
		}

		public static GameObject Player { get { return GameObject.FindWithTag("Player"); } }
		public static BallHealthSystem Health(GameObject ball) { return (BallHealthSystem)ball.GetComponent(typeof(BallHealthSystem)); }
		public static GameObject[] Bots { get { return GameObject.FindGameObjectsWithTag("Enemy"); } }

		// Puts a bot (the first one unless named) standing still in front of the player, and the
		// player fires at it until it dies.
		public static GameObject Kill(Session s, GameObject bot = null) {
			bot = bot ?? Bots[0];
			GameObject player = Player;
			((BaseAI)bot.GetComponent(typeof(BaseAI))).StopAllInvokesAfterDie();
			GameSingleton.AIM.deleteEnemyObject(bot);
			Health(bot).bodyObject.SetActiveRecursively(true);
			bot.layer = LayerMask.NameToLayer("BallLayer");
			bot.transform.position = player.transform.position + player.transform.forward * 3;
			AIManager.refreshTargetObjects(null, false);
			player.transform.LookAt(bot.transform.position);
			for (int i = 0; i < 20 && Health(bot).bodyObject.active; i++) s.Run("key JoystickButton0", "wait 0.5");
			return bot;
		}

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
