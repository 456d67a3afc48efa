/*
 * Tests the main menu through play sessions: they start at the splash or straight in the menu,
 * press elements by id at fractions of their size with Play.At, and check which pages Play.Shown
 * reports. They also read GUI meshes for a slider knob, pips and list pictures, and check
 * PlayerPrefs and the GamePlayOptions a loaded level gets. Pick, Up and AssertShows hold the list,
 * spinner and spinner-text steps that several tests share.
 */
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests {
	public class MainMenuTests {
		[Fact]
		public void TheMenuOpensAfterTheSplashAndAButtonChangesIt() {
			Session s = Play.Start(Scenes.First);
			// Ten seconds let the splash scene pass on to the menu.
			s.Run("wait 10");
			Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
			Assert.Contains("amGUIButton 101 \"Campaign\"", s.Show());
			Assert.Contains("MAIN MENU", s.Show());
			s.Tap(102);
			Assert.True(Play.Shown(2));
			Assert.False(Play.Shown(0));
			Assert.Contains("QUICK GAME", s.Show());
		}

		[Fact]
		public void AButtonClicksOnlyWhenReleasedInside() {
			Session s = Play.Menu();
			// A press that ends outside the button does nothing, while one that stays inside it,
			// even near its edge, clicks.
			s.Run("down " + Play.At(101), "move 10 10", "up");
			Assert.True(Play.Shown(0));
			s.Run("down " + Play.At(101), "move " + Play.At(101, 0.9f), "up");
			Assert.True(Play.Shown(1));
		}

		[Fact]
		public void TheSliderKeepsItsValueAcrossARestart() {
			Session s = Play.Menu();
			s.Tap(106);
			amGUISlider slider = (amGUISlider)Object.FindObjectOfType(typeof(amGUISlider));
			s.Run("down " + Play.At(slider, 0.5f), "move " + Play.At(slider, 0.8f), "up");
			string file = PlayerPrefs.FilePath;
			s.Stop();
			s = Play.Menu(file);
			s.Tap(106);
			slider = (amGUISlider)Object.FindObjectOfType(typeof(amGUISlider));
			Vector3[] knob = ((MeshFilter)slider.GetComponent(typeof(MeshFilter))).sharedMesh.vertices;
			// The knob's centre went to 80 % of the 300 pixel track: (240 - 20) / (300 - 40).
			float value = 220 / 260f;
			Assert.Equal(value, PlayerPrefs.GetFloat("JoystickResize"), 3);
			// The knob's first vertex sits at the track's left plus round(260 × 220 / 260) = 220
			// pixels, scaled to world units by PIXEL_SIZE.
			Assert.Equal((slider.rect.x + Mathf.Round(260 * value)) * amGUIManager.PIXEL_SIZE, knob[0].x, 3);
		}

		static int ShownPips(int id) {
			Color[] colors = ((MeshFilter)Play.Element(id).GetComponent(typeof(MeshFilter))).sharedMesh.colors;
			// Vertex colours 8, 12 and so on up to 44 are read, one per quad after the first eight
			// vertices, and a pip counts as shown when its alpha is above zero.
			return Enumerable.Range(0, 10).Count(i => colors[8 + i * 4].a > 0);
		}

		[Fact]
		public void HoldingAnArrowOfTheDiscreteSliderStepsItAlong() {
			Session s = Play.Menu();
			s.Run("tap " + Play.At(102), "tap " + Play.At(208), "wait 1");
			Assert.Equal(5, ShownPips(204));
			// Held at its top edge for half a second the slider goes from 5 to 8. Held at the
			// bottom for two seconds it ends at 0.
			s.Run("down " + Play.At(204, 0.98f), "wait 0.5", "up");
			Assert.Equal(8, ShownPips(204));
			s.Run("down " + Play.At(204, 0.02f), "wait 2", "up");
			Assert.Equal(0, ShownPips(204));
		}

		[Fact]
		public void ThePagesSlideAcrossAndBack() {
			Session s = Play.Menu();
			s.Tap(102);
			Transform pages = Play.Element(207).transform;
			s.Run("tap " + Play.At(208), "wait 1");
			Assert.Equal(-10.24f, pages.localPosition.x, 3);
			s.Run("tap " + Play.At(208), "wait 1");
			Assert.Equal(0f, pages.localPosition.x, 3);
		}

		// Sets up a quick game: map by scrolling the list two entries and picking the middle one,
		// bots by dragging the spinner, then the limit, the time and Start.
		[Fact]
		public void AQuickDeathmatchSetUpInTheMenuLoadsItsLevel() {
			Session s = Play.Menu();
			s.Tap(102);
			s.Swipe(21, 0.5f, 0.7f, 0.5f, 0.1f, 4);
			s.Run("wait 1");
			s.Tap(21);
			s.Run("tap " + Play.At(208), "wait 1");
			// Uses Up to drag spinner 202 two numbers higher.
			Up(s, 202, 2);
			s.Run("wait 1", "tap " + Play.At(204, 0.58f), "tap " + Play.At(205, 0.34f), "tap " + Play.At(206), "frames 2");
			Assert.Equal(Levels.Maps[2], Application.loadedLevelName);
			Assert.False(GamePlayOptions.isTeamDeathmatch || GamePlayOptions.isDominationGame || GamePlayOptions.isCampaignGame);
			Assert.Equal(6, GamePlayOptions.currentPlayersAmount);
			// Six players means five easy bots plus the player.
			Assert.Equal(GamePlayOptions.easyBotsInLevel + 1, GamePlayOptions.currentPlayersAmount);
			Assert.Equal(30, GamePlayOptions.countOfFragsToEndLevel);
			Assert.Equal(180f, GamePlayOptions.gameTimeAmount);
		}

		static float MiddlePictureU() {
			Vector2[] uv = ((MeshFilter)Play.Element(23).GetComponent(typeof(MeshFilter))).sharedMesh.uv;
			// Vertex 52's u, scaled by 1024, gives the offsets 308 and 0 that the test compares.
			return uv[52].x * 1024;
		}

		[Fact]
		public void OnlyCampaignLevelsReachedStart() {
			Session s = Play.Menu();
			s.Tap(101);
			s.Tap(23, 0.5f, 0.9f);
			s.Run("wait 1");
			Assert.Equal(308f, MiddlePictureU(), 1);
			// The level shown here is not reached, so the tap leaves the menu loaded.
			s.Tap(23);
			Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
			s.Tap(23, 0.5f, 0.1f);
			s.Run("wait 1");
			Assert.Equal(0f, MiddlePictureU(), 1);
			s.Tap(23);
			s.Run("frames 2");
			Assert.Equal(Levels.Maps[0], Application.loadedLevelName);
			Assert.True(GamePlayOptions.isCampaignGame);
			Assert.Equal(5, GamePlayOptions.countOfFragsToEndLevel);
		}

		// Steps a list's middle entry that many entries on (back when negative), then picks it.
		static void Pick(Session s, int list, int steps) {
			for (int i = 0; i < System.Math.Abs(steps); i++) s.Run("tap " + Play.At(list, 0.5f, steps > 0 ? 0.9f : 0.1f), "wait 0.5");
			s.Tap(list);
		}

		// A spinner dragged that many numbers up, slowly enough not to coast on.
		static void Up(Session s, int spinner, int numbers) { s.Swipe(spinner, 0.5f, 0.99f, 0.5f, 0.99f - numbers / 3f, 20 * numbers); }

		static void AssertShows(Session s, int spinner, int number) {
			// The added newline lets the pattern's trailing \n match on the last shown line, and
			// it keeps "shows 7" from matching "shows 70".
			Assert.Matches("amGUISpinner " + spinner + " .* shows " + number + "\n", s.Show() + "\n");
		}

		[Fact]
		public void ThePlayerSpinnersGoNoHigherThanTheirMapsTakeAndThatManyBotsStart() {
			Session s = Play.Menu(Play.Prefs(("mapquick", 32), ("mapwifi", 32)));
			s.Tap(103);
			Pick(s, 26, 4);
			Up(s, 302, 3);
			s.Run("wait 1");
			AssertShows(s, 302, 7);
			Pick(s, 26, -4);
			AssertShows(s, 302, 5);
			s.Run("tap " + Play.At(100), "tap " + Play.At(102));
			Pick(s, 21, 4);
			s.Run("tap " + Play.At(208), "wait 1");
			Up(s, 202, 4);
			s.Run("wait 1", "tap " + Play.At(208), "wait 1");
			AssertShows(s, 202, 7);
			Pick(s, 21, -4);
			AssertShows(s, 202, 5);
			s.Run("tap " + Play.At(206), "frames 2", "wait 3.5");
			Assert.Equal(5, Play.Bots.Length);
		}

		[Fact]
		public void ShowBeforeAScenesFirstFrameAnUnknownKeyAndABadArgumentPrintInsteadOfEnding() {
			Session s = Play.Start(Scenes.MainMenu);
			// Before the first frame, show still answers, with frame 0 and time 0.00.
			Assert.Equal("scene MainMenu frame 0 time 0.00", s.Execute("show"));
			s.Run("frames 2");
			s.Tap(102);
			s.Tap(206);
			// Each frame of the level's opening: the countdown and the HUD's first drawing among them.
			for (int frame = 0; frame < 200; frame++, s.Run("frames 1")) Assert.StartsWith("scene " + Levels.Maps[0], s.Execute("show"));
			// Unknown keys, too few numbers and bad arguments return the help text and the session
			// goes on.
			Assert.Equal(Session.Help, s.Execute("key F1"));
			Assert.Equal(Session.Help, s.Execute("tap 10"));
			Assert.Equal(Session.Help, s.Execute("wait x"));
		}

		[Fact]
		public void PickingALockedMapChangesNothing() {
			Session s = Play.Menu();
			s.Tap(102);
			for (int i = 0; i < 4; i++) s.Run("tap " + Play.At(21, 0.5f, 0.9f), "wait 0.5");
			s.Tap(21);
			s.Run("tap " + Play.At(206), "frames 2");
			// The locked map isn't taken, so Start loads the map that was already set.
			Assert.Equal(Levels.Maps[0], Application.loadedLevelName);
		}
	}
}
