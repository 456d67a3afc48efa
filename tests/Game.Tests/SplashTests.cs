/*
 * Plays the first scene's splash images on the session clock. Each image fades in, holds, then
 * fades out, and the main menu loads after the last one. A tap during the hold starts the fade-out
 * early.
 */
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests {
	public class SplashTests {
		static GUITexture Picture() { return (GUITexture)Object.FindObjectOfType(typeof(GUITexture)); }

		[Fact]
		public void EachImageFadesInHoldsAndFadesOutThenTheMainMenuLoads() {
			Session s = Play.Start(Scenes.First);
			// 1.5 s in, splash2 is fading in, and at 2.5 s it holds at alpha 0.5.
			s.Run("wait 1.5");
			Assert.Equal("splash2", Picture().texture.name);
			Assert.InRange(Picture().color.a, 0.2f, 0.3f);
			s.Run("wait 1");
			Assert.Equal(0.5f, Picture().color.a);
			s.Run("wait 2");
			Assert.InRange(Picture().color.a, 0.2f, 0.3f);
			s.Run("wait 4");
			Assert.Equal("splash3", Picture().texture.name);
			s.Run("wait 1");
			Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
			Assert.Null(Picture());
		}

		[Fact]
		public void ATapDuringTheHoldStartsTheFadeOut() {
			Session s = Play.Start(Scenes.First);
			// A tap at 2 s, during the hold, brings splash3 at near zero alpha by 3 s.
			s.Run("wait 2", "tap 240 160", "wait 1");
			Assert.Equal("splash3", Picture().texture.name);
			Assert.InRange(Picture().color.a, 0f, 0.05f);
		}
	}
}
