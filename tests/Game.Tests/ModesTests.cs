/*
 * Drives whole game sessions through the host to check the team modes and the campaign. The team
 * deathmatch and domination tests start a quick match through Play.Match. The campaign tests start
 * from the menu through Play.Menu or Play.Campaign. Each test reads GUI element texts and flags by
 * id, and HUD numbers through Bar. Every session gets a new PlayerPrefs file, and tests run one at
 * a time, so no test sees another's progress or scene.
 */
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests {
	public class ModesTests {
		/// <summary>
		/// The cast throws if the element with that id is not an amGUILabel.
		/// </summary>
		static string Label(int id) { return ((amGUILabel)amGUIElement._manager.GetElement(id)).text; }
		static int Bar(int vertex) { return Session.HudNumber(GameElements.@object, vertex, 30); }

		[Fact]
		public void TeamDeathmatchSplitsTheBotsCountsOnlyFoesAndEndsWithTheWinningTeam() {
			// Four easy bots, a limit of two, no time limit and game type 1. The asserts below
			// expect the player plus one bot on team 1 against three bots on team -1.
			Session s = Play.Match(4, 2, 0, type: 1);
			GameObject[] bots = Play.Bots;
			Assert.Equal(1, bots.Count(b => Play.Health(b).teamNumber == 1));
			Assert.Equal(3, bots.Count(b => Play.Health(b).teamNumber == -1));
			Assert.Equal(1, Play.Health(Play.Player).teamNumber);
			// Each bot's body shows the halo of its own team: red for the player's team, blue for
			// the other.
			Assert.All(bots, b => Assert.True(b.transform.Find("Body/" + (Play.Health(b).teamNumber == 1 ? "halo_red" : "halo_blue")).gameObject.active));
			BallHealthSystem mate = Play.Health(bots.First(b => Play.Health(b).teamNumber == 1));
			// A teammate killed by the player must not count: the player's frag count stays 0.
			mate.StartCoroutine(mate.ApplyDamage(200, Play.Player, 0, false));
			s.Run("wait 1.5");
			Assert.Equal(0, Play.Health(Play.Player).fragCount);
			GameObject[] foes = bots.Where(b => Play.Health(b).teamNumber == -1).ToArray();
			Play.Kill(s, foes[0]);
			s.Run("wait 1.5");
			// After one foe kill, the HUD number read at vertex 140 is 1.
			Assert.Equal(1, Bar(140));
			// The second foe kill reaches the limit of two, which ends the game and shows screen
			// 1.
			Play.Kill(s, foes[1]);
			s.Run("wait 1.5");
			Assert.True(WarBallManager.endOfGame);
			Assert.True(Play.Shown(1));
			Assert.Equal(" 02", Label(54));
		}

		[Fact]
		public void APointHeldTurnsToTheTeamScoresEveryHalfSecondAndEndsTheGame() {
			// Domination with no bots and a limit of 6. The player alone on the point gives about
			// half ownership after 5 s and full ownership by 11 s. Then one point comes per
			// second, so the limit is reached within the last 6 s.
			Session s = Play.Match(0, 6, 0, type: 2);
			DominationPoint point = (DominationPoint)Object.FindObjectsOfType(typeof(DominationPoint)).First();
			DominationManager manager = (DominationManager)Object.FindObjectOfType(typeof(DominationManager));
			Play.Player.transform.position = point.transform.position;
			s.Run("wait 5");
			Assert.InRange(point.owning, 0.4f, 0.6f);
			Assert.Equal(0f, manager.redTeamPoints);
			s.Run("wait 6");
			Assert.Equal(1f, point.owning);
			float before = manager.redTeamPoints;
			s.Run("wait 1");
			Assert.Equal(before + 1, manager.redTeamPoints);
			s.Run("wait 6");
			Assert.True(WarBallManager.endOfGame);
			Assert.True(Play.Shown(1));
		}

		// The player stands where it spawns; a player's spawn point stands on the point at 0,16 only.
		[Fact]
		public void DominationBotsTakePointsWithinAMinute() {
			Session s = Play.Match(3, 0, 0, type: 2);
			// Only points with z below 16 are watched, which leaves out the point on the player's
			// spawn.
			DominationPoint[] points = Object.FindObjectsOfType(typeof(DominationPoint)).Cast<DominationPoint>().Where(p => p.transform.position.z < 16).ToArray();
			// Polls once a second for up to 60 s and stops early. Ownership is signed by team, so
			// either team taking a point shows as an absolute value of 1.
			for (int second = 0; second < 60 && !points.Any(p => Mathf.Abs(p.owning) == 1); second++) s.Run("wait 1");
			Assert.Contains(points, p => Mathf.Abs(p.owning) == 1);
		}

		// A point's zone lies on the floor: a bot six away sees the player standing on the point.
		[Fact]
		public void ABotOutsideAPointsZoneSeesTheBallStandingOnIt() {
			Session s = Play.Match(1, 0, 0, type: 2);
			Vector3 point = Object.FindObjectsOfType(typeof(DominationPoint)).Cast<DominationPoint>().First(p => p.transform.position.x < 0).transform.position;
			GameObject bot = Play.Bots[0];
			Play.Player.transform.position = point;
			// The bot is placed six units west of the point, outside its zone, and must target the
			// player within 0.5 s.
			bot.transform.position = point + new Vector3(-6, 0, 0);
			s.Run("wait 0.5");
			Assert.Same(Play.Player.transform, ((BaseAI)bot.GetComponent(typeof(BaseAI))).target);
			InfoForDomination info = (InfoForDomination)Play.Player.GetComponent(typeof(InfoForDomination));
			Assert.Equal(point, info.controlPoint.transform.position);
			// Moving the player off the point clears its control point within two frames.
			Play.Player.transform.position = new Vector3(0, 0.5f, -16);
			s.Run("frames 2");
			Assert.Null(info.controlPoint);
		}

		[Fact]
		public void ACampaignLevelOpensOnItsHintsAndAWinOpensTheNext() {
			Session s = Play.Menu();
			s.Tap(101);
			s.Tap(23);
			s.Run("frames 3");
			Assert.Equal(Levels.Maps[0], Application.loadedLevelName);
			Assert.True(Play.Shown(3));
			Assert.Contains("1st level", Label(60));
			Assert.Contains("TEMPLE RUINS", Label(64));
			// The hint icon shows the 128-pixel cell at column 2, row 3 of its picture.
			Assert.Equal(new Rect(2 * 128, 3 * 128, 128, 128), ((amGUIHintIcon)amGUIElement._manager.GetElement(61)).pictureRect);
			Assert.False(Play.Element(63).gameObject.active);
			// Element 62 moves on to the next hint, and element 63, hidden on the first hint, goes
			// back.
			s.Tap(62);
			Assert.Contains("Moving", Label(60));
			s.Tap(63);
			Assert.Contains("1st level", Label(60));
			// Escape leaves the hint screen open.
			s.Run("key Escape");
			Assert.True(Play.Shown(3));
			s.Tap(12);
			s.Run("wait 3.5");
			Assert.True(Play.Shown(0));
			// Four frags plus this kill make five, which wins the level. That stores max level 1
			// and a score of 30000 for level 0.
			Play.Health(Play.Player).fragCount = 4;
			Play.Kill(s, Play.Bots[0]);
			s.Run("wait 1.5");
			Assert.True(Play.Shown(35));
			Assert.Equal(1, PlayerProgressIronWars.GetCampaignMaxLevel());
			Assert.Equal(30000, PlayerProgressIronWars.GetScoreValue(0));
			s.Tap(23);
			s.Run("frames 3");
			Assert.Equal(1, GamePlayOptions.currentCampaignLevelNumber);
			Assert.Contains("2nd level", Label(60));
		}

		[Fact]
		public void ALostCampaignLevelOffersARestartAndTheLastLevelEndsTheCampaign() {
			Session s = Play.Campaign();
			BallHealthSystem bot = Play.Health(Play.Bots[0]);
			// Five bot frags lose the level. Setting updateFragGUI makes the frag system check the
			// count without a kill.
			bot.fragCount = 5;
			((FragsSystemScript)Object.FindObjectOfType(typeof(FragsSystemScript))).updateFragGUI = true;
			s.Run("wait 1.5");
			Assert.True(Play.Shown(37));
			Assert.Equal(0, PlayerProgressIronWars.GetCampaignMaxLevel());
			// Element 22 restarts the same level on its hint screen.
			s.Tap(22);
			s.Run("frames 3");
			Assert.Equal(0, GamePlayOptions.currentCampaignLevelNumber);
			Assert.True(Play.Shown(3));
			// Both calls are needed to jump straight to level 31.
			GUIManagerMainScene.SetCampaignLevel(31);
			GameManager.StartCampaign(31);
			s.Run("frames 3");
			s.Tap(12);
			s.Run("wait 3.5");
			// The last level is domination to 500 points.
			((DominationManager)Object.FindObjectOfType(typeof(DominationManager))).redTeamPoints = 500;
			s.Run("wait 1.5");
			Assert.True(Play.Shown(4));
		}
	}
}
