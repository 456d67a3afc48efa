/*
 * Drives scripted play sessions through touch, mouse and key commands and checks what they change:
 * the camera's position in the 3D menu, the level and game options a tap sets, lines the GameKit
 * demo and the debug screens log or show, and what XMLManager.LoadXML returns. Each test starts
 * its own session with Play.Start and then feeds it commands with Run, Logged or Show.
 */
using System;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests {
	public class ExtrasTests {
		/// <summary>
		/// Read again on every use, so each assert sees where the camera is after the last commands
		/// ran.
		/// </summary>
		static Vector3 CameraAt { get { return Camera.main.transform.position; } }

		// A tap where the camera sees the named object.
		static string TapOn(string name) {
			Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
			// Invariant formatting with :0 rounds to whole pixels whatever the culture: at (240.4,
			// 100.6) on a 320 pixel high screen this gives "tap 240 219".
			return FormattableString.Invariant($"tap {p.x:0} {Screen.height - p.y:0}");
		}

		[Fact]
		public void SwipesMoveBetweenTheViewsAPinchGoesBackAndATapStartsALevel() {
			Session s = Play.Start("Menu3D");
			s.Run("frames 2", "swipe 100 160 300 160 5", "wait 3");
			Assert.Equal(new Vector3(20, 0, 0), CameraAt);
			MenuViewScript pages = (MenuViewScript)GameObject.Find("Pages").GetComponent(typeof(MenuViewScript));
			s.Run(TapOn("Next"), "frames 2");
			Assert.True(pages.pages[1].active);
			Assert.False(pages.pages[0].active);
			s.Run("swipe 300 160 100 160 5", "wait 3", "pinch 240 160 200 100", "wait 3");
			Assert.Equal(new Vector3(0, 0, -20), CameraAt);
			s.Run("pinch 240 160 100 200", "wait 3");
			Assert.Equal(Vector3.zero, CameraAt);
			// Fingers that land and lift one after the other pinch as well.
			s.Run("pinch 240 160 200 100", "wait 3", "down 190 160 0", "down 290 160 1", "move 140 160 0", "move 340 160 1", "up 0", "up 1", "wait 3");
			Assert.Equal(Vector3.zero, CameraAt);
			// A vertical swipe leaves the camera where it is.
			s.Run("swipe 240 100 240 300 5", "wait 1");
			Assert.Equal(Vector3.zero, CameraAt);
			s.Run(TapOn("Team deathmatch"), "frames 2");
			Assert.Equal(Levels.Maps[1], Application.loadedLevelName);
			Assert.True(GamePlayOptions.isTeamDeathmatch);
			Assert.Equal(4, GamePlayOptions.currentPlayersAmount);
		}

		[Fact]
		public void TheGameKitDemoReachesTheStandInThatHasNoPeers() {
			Session s = Play.Start("GameKitDemo");
			s.Run("frames 2");
			string log = s.Logged("click 90 20", "click 90 55", "click 90 125", "click 90 160", "click 90 195", "click 90 230");
			Assert.Contains("GameKit: no peers nearby", log);
			Assert.Contains("PeerPickerCancelled event fired", log);
			Assert.Contains("GameKit: session mode GameKitSessionModeServer", log);
			Assert.Contains("Total connected peers: 0", log);
			Assert.Contains("failed to send: not connected", log);
			Assert.Contains("GameKit: session invalidated", log);
			Assert.Contains("text PeerPicker cancelled", s.Show());
			// After the earlier clicks, this one logs nothing but whitespace.
			Assert.Equal("", s.Logged("click 90 265").Trim());
		}

		[Fact]
		public void LoadXMLGivesAKnownLevelsFileAndNothingForAnUnknownName() {
			Session s = Play.Start(Levels.Maps[0]);
			s.Run("frames 2");
			Assert.Equal("<level name=\"level_02s\" />", XMLManager.LoadXML("level_02s.xml"));
			// An unknown file gives an empty string, not null.
			Assert.Equal("", XMLManager.LoadXML("level_09s.xml"));
		}

		[Fact]
		public void TheDebugScreensLogKeysAndShowTouches() {
			Session s = Play.Start("TestTouches");
			s.Run("frames 2");
			Assert.Contains("##### code = 97", s.Logged("key a"));
			s.Run("down 100 100");
			Assert.Contains("gui texture [-27,-28 256x256] touch", s.Show());
			s.Run("up");
			// The same variable now holds a new session on another scene.
			s = Play.Start("_test");
			Assert.Contains("Detected key code: Escape KeyDown", s.Logged("frames 2", "key Escape"));
		}
	}
}
