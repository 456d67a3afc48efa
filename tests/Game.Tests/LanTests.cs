using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests {
	// LAN games between two copies of the program on 127.0.0.1: the test's own session and a second
	// copy, Host.dll in a process of its own, which takes commands on its standard input. Each test
	// has its own ports, so the last test's sockets are no matter.
	public class LanTests {
		// The second copy. Run sends commands and then "help", whose usage line ends the reply.
		sealed class Copy : IDisposable {
			readonly Process process;
			readonly BlockingCollection<string> lines = new BlockingCollection<string>();
			public readonly string Prefs = Path.GetTempFileName();
			// Every line it has printed.
			public readonly List<string> Printed = new List<string>();

			public Copy(string name, int port, bool sharing = false) {
				File.WriteAllText(Prefs, Settings(name, sharing, true));
				ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
				start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
				start.ArgumentList.Add(Scenes.MainMenu);
				start.Environment["GAME_PREFS"] = Prefs;
				start.Environment["GAME_LAN_ADDRESS"] = "127.0.0.1";
				start.Environment["GAME_LAN_PORT"] = port.ToString();
				start.Environment["GAME_DEVICE_ID"] = "device-" + name;
				process = Process.Start(start);
				process.OutputDataReceived += (sender, e) => { if (e.Data != null) lines.Add(e.Data); };
				process.BeginOutputReadLine();
				Run("frames 2");
			}

			public string[] Run(params string[] commands) {
				foreach (string c in commands.Append("help")) process.StandardInput.WriteLine(c);
				List<string> reply = new List<string>();
				while (lines.TryTake(out string line, 20000) && !line.StartsWith("commands: ")) reply.Add(line);
				Printed.AddRange(reply);
				return reply.ToArray();
			}

			// The screen point of an element `show` lists, at a fraction of its height.
			public string At(int id, float y = 0.5f) {
				Match m = Run("show").Select(l => Regex.Match(l, "^\\w+ " + id + " \".*\" at (-?\\d+),(-?\\d+) (\\d+)x(\\d+)")).First(x => x.Success);
				float[] r = m.Groups.Cast<Group>().Skip(1).Select(g => float.Parse(g.Value)).ToArray();
				return FormattableString.Invariant($"{r[0] + r[2] / 2} {r[1] + r[3] * y}");
			}

			public string Objects(string tag) { return string.Join("\n", Run("objects").Where(l => l.Contains("[" + tag + "]"))); }

			public void Dispose() {
				if (!process.HasExited) process.Kill();
				process.WaitForExit();
				File.Delete(Prefs);
			}
		}

		// A prefs file's lines: the player's name, with the multiplayer maps pack as the store sells it,
		// and with score sharing on, this player's own leaderboard row.
		static string Settings(string name, bool sharing, bool pack) {
			return "s\tplayerName\t" + name + "\n" + (pack ? "i\tmapwifi\t32\n" : "") + (sharing ? Row(name) : "");
		}

		// A leaderboard row for the player of that name alone, with the copy's device id.
		static string Row(string name) {
			return "i\tscoreSharing\t1\ns\tam_iw_NetRecords_ID_0\tdevice-" + name + "\ns\tam_iw_NetRecords_NAME_0\t" + name + "\ni\tam_iw_NetRecords_PONTS_0\t" + name.Length * 1000 + "\n";
		}

		// This copy in the main menu, as the settings the other copy has would set it.
		static Session Menu(string name, int port, bool sharing = false, bool pack = true) {
			string prefs = Path.GetTempFileName();
			File.WriteAllText(prefs, Settings(name, sharing, pack));
			Session s = Play.Start(Scenes.MainMenu, prefs, setting => setting == "GAME_LAN_PORT" ? port.ToString() : setting == "GAME_DEVICE_ID" ? "device-" + name : null);
			s.Run("frames 2");
			return s;
		}

		// Runs both copies a few frames at a time until done holds; 30 seconds at most.
		static void Until(Session s, Copy other, Func<bool> done, string what) {
			Stopwatch clock = Stopwatch.StartNew();
			while (!done()) {
				Assert.True(clock.Elapsed.TotalSeconds < 30, "timed out waiting until " + what);
				s.Run("frames 5");
				other?.Run("frames 5");
				Thread.Sleep(10);
			}
		}

		static GameObject Ball(string name) { return GameObject.FindGameObjectsWithTag("Player").FirstOrDefault(b => b.name == name); }
		static bool Alive(string name) { return Play.Health(Ball(name)).bodyObject.active; }

		// This copy hosts a deathmatch on the first map, picked in the multiplayer menu.
		static void Host(Session s) {
			s.Tap(103);
			s.Tap(26);
			s.Tap(305);
			s.Run("frames 3");
		}

		// The other copy picks the game from its join list once it is there.
		static void Join(Session s, Copy other) {
			other.Run("tap " + other.At(103));
			Until(s, other, () => other.Run("show").Any(l => l.Contains(": Alice / DM")), "the join list shows the game");
			other.Run("tap " + other.At(27));
			Until(s, other, () => Ball("Bob") && other.Objects("Player").Contains("Alice"), "both copies have both balls");
		}

		static void Leave(Session s, Copy other) {
			other?.Dispose();
			Network.Disconnect();
			TCPSendThread.Disconnect();
			TCPReceiveThread.Disconnect();
			LookForServer look = (LookForServer)UnityEngine.Object.FindObjectOfType(typeof(LookForServer));
			if (look) look.closeClient();
			NetworkOptions.isNetworkGame = NetworkOptions.inWarmUp = false;
		}

		[Fact]
		public void AHostedDeathmatchLoadsWaitsInWarmUpMakesItsBotsAndIsAnnounced() {
			Session s = Menu("Alice", 25200);
			Copy other = new Copy("Bob", 25200);
			try {
				other.Run("tap " + other.At(103));
				Host(s);
				Assert.Equal(Levels.Net(0), Application.loadedLevelName);
				Assert.True(Network.isServer);
				Until(s, other, () => other.Run("show").Any(l => l.Contains(": Alice / DM max players 6")), "the other copy hears of the game");
				s.Run("wait 5");
				Assert.True(NetworkOptions.inWarmUp);
				Assert.True(Play.Shown(12) && Play.Shown(13));
				Assert.True(Ball("Alice").networkView.isMine);
				Assert.Empty(Play.Bots);
				// Four players, all on the server: four bots.
				s.Tap(12);
				s.Run("wait 1");
				Assert.False(NetworkOptions.inWarmUp);
				Assert.Equal(4, Play.Bots.Count(b => b.networkView.isMine));
				Assert.Equal(0, Engine.ExceptionCount);
				Assert.DoesNotContain(other.Printed, l => l.StartsWith("Error: "));
			} finally {
				Leave(s, other);
			}
		}

		[Fact]
		public void TheJoinListShowsTheGameAndATapJoinsItWithBothPlayersListed() {
			Session s = Menu("Bob", 25220);
			Copy other = new Copy("Alice", 25220);
			// A third copy's listener in its multiplayer menu, bound as LookForServer binds: it
			// hears the game too.
			UdpClient third = new UdpClient();
			third.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			third.Client.Bind(new IPEndPoint(IPAddress.Any, LookForServer.DiscoveryPort));
			try {
				s.Tap(103);
				other.Run("tap " + other.At(103));
				other.Run("tap " + other.At(26), "tap " + other.At(305), "frames 3");
				Until(s, other, () => s.Show().Contains(": Alice / DM max players 6 / Vic: 25 frags 05 min") && third.Available > 0, "both listeners hear the game");
				// One tap loads the level once.
				string log = s.Logged("tap " + Play.At(27), "frames 2");
				Assert.Single(Regex.Matches(log, "Loading level " + Levels.Net(0)));
				Assert.Equal(Levels.Net(0), Application.loadedLevelName);
				Until(s, other, () => Ball("Alice") && other.Objects("Player").Contains("Bob"), "both copies have both balls");
				s.Tap(10);
				Assert.Contains(". Alice", ((amGUILabel)Play.Element(52)).text);
				Assert.Contains(". Bob", ((amGUILabel)Play.Element(52)).text);
				string[] shown = other.Run("tap " + other.At(10), "show");
				Assert.Contains(shown, l => l.StartsWith("label 52") && l.Contains(". Alice") && l.Contains(". Bob"));
				Assert.Equal(0, Engine.ExceptionCount);
				Assert.DoesNotContain(other.Printed, l => l.StartsWith("Error: "));
			} finally {
				third.Close();
				Leave(s, other);
			}
		}

		// Another copy's announcements, sent as it sends them: its game again, in another mode.
		[Fact]
		public void AGameAnnouncedAgainInAnotherModeIsListedInThatModeAlone() {
			Session s = Menu("Bob", 25320);
			UdpClient announcer = new UdpClient();
			try {
				s.Tap(103);
				string version = NetworkOptions.currentVersion.ToString(System.Globalization.CultureInfo.InvariantCulture);
				bool Listed(string mode, int goal, string row) {
					byte[] data = System.Text.Encoding.UTF8.GetBytes(string.Join("\n", LookForServer.AnnouncementTag, "127.0.0.1", Levels.Net(0), mode, 300, goal, 6, 25320, "Alice", version, version));
					announcer.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, LookForServer.DiscoveryPort));
					Thread.Sleep(10);
					s.Run("frames 2");
					return s.Show().Contains(row);
				}
				Until(s, null, () => Listed("DomGame", 20, ": Alice / Dom max players 6 / Vic: 20 pts 05 min"), "the domination game is listed");
				Until(s, null, () => Listed("TeamGame", 10, ": Alice / TDM max players 6 / Vic: 10 frags 05 min"), "the team game is listed");
			} finally {
				announcer.Close();
				Leave(s, null);
			}
		}

		[Fact]
		public void WithoutTheMultiplayerMapsPackHostAndAJoinTapLeaveTheMenuAsItWas() {
			Session s = Menu("Bob", 25300, pack: false);
			Copy other = new Copy("Alice", 25300);
			try {
				other.Run("tap " + other.At(103));
				other.Run("tap " + other.At(26), "tap " + other.At(305), "frames 3");
				Host(s);
				Until(s, other, () => s.Show().Contains(": Alice / DM"), "the join list shows the game");
				s.Tap(27);
				s.Run("frames 2");
				Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
				Assert.True(Play.Shown(3));
				Assert.False(Play.Shown(28) || Network.isServer);
			} finally {
				Leave(s, other);
			}
		}

		// Where the other copy's `objects` puts the objects of a name (a pattern).
		static IEnumerable<Vector3> Places(string objects, string name) {
			return Regex.Matches(objects, "^" + name + " \\[\\w+\\] at (\\S+),(\\S+),(\\S+)$", RegexOptions.Multiline)
				.Select(m => new Vector3(float.Parse(m.Groups[1].Value), float.Parse(m.Groups[2].Value), float.Parse(m.Groups[3].Value)));
		}

		static Vector3 Where(string objects, string name) { return Places(objects, name).First(); }

		[Fact]
		public void StartedByTheServerEachCopySeesTheOthersMovesShotsAndKillsAndTheBotsAreShared() {
			Session s = Menu("Alice", 25240);
			Copy other = new Copy("Bob", 25240);
			try {
				Host(s);
				Join(s, other);
				s.Tap(12);
				// Five players: the client makes 5 / 2 - 1 bots, the server the rest.
				Until(s, other, () => Play.Bots.Length == 3 && other.Objects("Enemy").Split('\n').Length == 3, "the bots are made");
				Assert.Equal(2, Play.Bots.Count(b => b.networkView.isMine));
				// This copy's bots hold still; each step is tried again if a ball was dead.
				PauseManagerScript.isPaused = true;
				s.Run("wait 3.5");
				float x = Where(other.Objects("Player"), "Alice").x;
				Until(s, other, () => {
					if (Alive("Alice")) s.Run("down 80 240", "move 130 240", "frames 10", "up");
					return Where(other.Objects("Player"), "Alice").x > x + 1;
				}, "the other copy sees Alice move");
				x = Ball("Bob").transform.position.x;
				Until(s, other, () => {
					if (Alive("Bob")) other.Run("down 80 240", "move 130 240", "frames 10", "up");
					return Ball("Bob").transform.position.x > x + 1;
				}, "this copy sees Bob move");
				// A shot shows on the other copy where its sound starts, at the shooter.
				Until(s, other, () => {
					if (Alive("Alice")) s.Run("key JoystickButton0");
					string o = other.Objects("Untagged") + "\n" + other.Objects("Player");
					return Places(o, "shot1\\(Clone\\)").Any(p => Vector3.Distance(p, Where(o, "Alice")) < 0.5f);
				}, "the other copy sees Alice's shot");
				Until(s, other, () => {
					if (Alive("Bob")) other.Run("key JoystickButton0");
					return UnityEngine.Object.FindObjectsOfType(typeof(NetCleanUp)).Cast<NetCleanUp>().Any(c => c.enabled && c.Emmiter == Ball("Bob").transform);
				}, "this copy sees Bob's shot");
				// Alice fires at Bob from close by until he dies by her hand.
				Until(s, other, () => {
					GameObject alice = Ball("Alice"), bob = Ball("Bob");
					alice.transform.position = bob.transform.position - new Vector3(bob.transform.position.x, 0, bob.transform.position.z).normalized * 3;
					alice.transform.LookAt(bob.transform.position);
					s.Run("key JoystickButton0");
					return other.Run("show").Any(l => l.Contains(": Alice      YOU"));
				}, "Alice kills Bob");
				// Both copies count it: Alice's bar shows her frag, Bob's the leader's.
				Until(s, other, () => Session.HudNumber(GameElements.@object, 140, 30) >= 1, "Alice's copy counts her kill");
				Until(s, other, () => other.Run("show").Any(l => Regex.IsMatch(l, "bars \\d+ [1-9]")), "Bob's copy counts it");
				Assert.Equal(0, Engine.ExceptionCount);
				Assert.DoesNotContain(other.Printed, l => l.StartsWith("Error: "));
			} finally {
				Leave(s, other);
			}
		}

		[Fact]
		public void AClientThatLeavesIsRemovedAndAJoinToACopyNotHostingFailsBackToTheMenu() {
			Session s = Menu("Alice", 25260);
			Copy other = new Copy("Bob", 25260);
			try {
				Host(s);
				Join(s, other);
				other.Run("tap " + other.At(10));
				other.Run("tap " + other.At(21), "frames 2");
				Until(s, other, () => !Ball("Bob") && Network.connections.Length == 0, "the server drops Bob");
				Assert.Contains("scene MainMenu", other.Run("show")[0]);
				// Bob's list has the game again; it goes on when its host leaves it.
				other.Run("tap " + other.At(103));
				Until(s, other, () => other.Run("show").Any(l => l.Contains(": Alice / DM")), "the join list shows the game again");
				s.Tap(10);
				s.Tap(21);
				s.Run("frames 2");
				Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
				Assert.False(Network.isServer);
				other.Run("tap " + other.At(27));
				Until(s, other, () => other.Printed.Contains("Could not connect to server: ConnectionFailed") && other.Run("show")[0].StartsWith("scene MainMenu"), "Bob's copy is back in the menu");
			} finally {
				Leave(s, other);
			}
		}

		[Fact]
		public void WithScoreSharingOnTheCopiesExchangeTheirLeaderboardRows() {
			Session s = Menu("Alice", 25280, true);
			Copy other = new Copy("Bob", 25280, true);
			try {
				Host(s);
				Join(s, other);
				Until(s, other, () => GamePlayOptions.database.GetTenCellsFromDB(GAME_MODS.DM).Any(c => c.playerID == "device-Bob" && c.playerName == "Bob" && c.points == 3000)
					&& File.ReadAllText(other.Prefs).Contains("\tdevice-Alice\n"), "the rows are exchanged");
				DatabaseCell[] rows = GamePlayOptions.database.GetTenCellsFromDB(GAME_MODS.DM);
				Assert.Equal(new[] { "Alice", "Bob" }, rows.Take(2).Select(c => c.playerName));
				Assert.Equal(new[] { "device-Alice", "device-Bob" }, rows.Take(2).Select(c => c.playerID));
			} finally {
				Leave(s, other);
			}
		}
	}
}
