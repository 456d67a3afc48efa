/*
 * Checks that campaign progress, kill counters, achievements and the leaderboard are kept in
 * PlayerPrefs. Each test passes one prefs path to several sessions. After Stop, a new menu session
 * on the same file must load what the last one saved.
 */
using System.IO;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests {
	public class ProgressTests {
		// Wins the first campaign level from the main menu and goes back to the menu.
		static Session WinFirstLevel(string prefs) {
			Session s = Play.Campaign(prefs);
			Play.Health(Play.Player).fragCount = 4;
			Play.Kill(s);
			s.Run("wait 1.5");
			s.Tap(21);
			s.Run("frames 3");
			return s;
		}

		[Fact]
		public void TheCampaignLevelTheCountersAndTheScoresLoadAgainAfterARestart() {
			string prefs = Path.GetTempFileName();
			WinFirstLevel(prefs).Stop();
			Play.Menu(prefs);
			Assert.Equal(1, PlayerProgressIronWars.GetCampaignMaxLevel());
			Assert.Equal(1, PlayerProgressIronWars.GetAchievementValue((int)ACHIEVEMENT_TYPE.KILLING));
			Assert.Equal(30000, PlayerProgressIronWars.GetScoreValue(0));
		}

		[Fact]
		public void TheFirstKillsEarnAnAchievementThatStaysUnlocked() {
			string prefs = Path.GetTempFileName();
			// One bot and a limit of four: the fourth kill below ends the match.
			Session s = Play.Match(1, 4, 0, prefs);
			amGUILabel banner = Play.KillBanner;
			Play.Kill(s);
			s.Run("wait 3.5");
			Play.Kill(s);
			s.Run("wait 3.5");
			Play.Kill(s);
			bool shown = false;
			// Polls up to 20 times, 0.2 s apart, for the Rookie banner that the third kill brings.
			for (int i = 0; i < 20 && !shown; i++) {
				shown = banner.text == "Rookie";
				s.Run("wait 0.2");
			}
			Assert.True(shown);
			Assert.True(PlayerProgress.IsUnlockAchievement((int)ACHIEVEMENT.ROCKIE));
			s.Run("wait 3");
			Play.Kill(s);
			s.Run("wait 1.5");
			s.Tap(21);
			s.Run("frames 3");
			s.Tap(105);
			// Element 105 opens the achievement list, whose second row describes the Rookie
			// achievement.
			Assert.Equal("Rookie\n\nKilled 3 enemies", ((amGUIList)amGUIElement._manager.GetElement(543)).lables[1].text);
			s.Stop();
			Play.Menu(prefs);
			// The unlock and all four kills must be loaded again from the file.
			Assert.True(PlayerProgress.IsUnlockAchievement((int)ACHIEVEMENT.ROCKIE));
			Assert.Equal(4, PlayerProgressIronWars.GetAchievementValue((int)ACHIEVEMENT_TYPE.KILLING));
		}

		[Fact]
		public void TheLeaderboardStartsWithItsBotsAndTakesTheCampaignPointsInOrder() {
			string prefs = Path.GetTempFileName();
			Play.Menu(prefs);
			DatabaseInterface db = GamePlayOptions.database;
			// A new leaderboard starts with ten bot entries, with the player as "ME" at index 10.
			DatabaseCell[] seeded = db.GetTenCellsFromDB(GAME_MODS.CAMPAIGN);
			Assert.Equal("Slicky", seeded[0].playerName);
			Assert.Equal("Rookie", seeded[9].playerName);
			Assert.Equal("ME", db.GetNetworkCellAtIndex(10).playerName);
			WinFirstLevel(prefs);
			DatabaseCell[] cells = db.GetTenCellsFromDB(GAME_MODS.CAMPAIGN);
			Assert.Equal(GUIManagerMainScene.GetPlayerName(), cells[0].playerName);
			Assert.Equal(30000, cells[0].points);
			Assert.Equal(0, db.GetMyCampaignPosition());
			// The campaign top ten stays sorted by points, highest first.
			Assert.Equal(cells.Select(c => c.points).OrderByDescending(p => p), cells.Select(c => c.points));
		}
	}
}
