// The scenes: for each level name the code loads, one builder makes only the objects the scripts
// look up, adds the real components and sets the inspector fields they read. Art is blank.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameHost {
	public static class Scenes {
		public const string First = "Splash";
		public const string MainMenu = "MainMenu";

		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> {
			{ First, Splash },
			{ MainMenu, GameHost.MainMenu.Build },
			{ "IW_Tests", StoreMenu.PurchaseTests },
			{ "TapjoyPluginSample", StoreMenu.TapjoySample },
			{ "Menu3D", Extras.Menu3D },
			{ "GameKitDemo", Extras.GameKitDemo },
			{ "TestTouches", Extras.TestTouches },
			{ "_test", Extras.KeyTest },
			{ "test_keyboard", Extras.KeyboardTest },
		};

		static Scenes() {
			// The project's layers.
			LayerMask.names[8] = "bullet";
			LayerMask.names[9] = "oilspot";
			LayerMask.names[10] = "DieLayer";
			LayerMask.names[11] = "GUI";
			LayerMask.names[13] = "BallLayer";
			LayerMask.names[14] = "Ground";
			for (int map = 0; map < Levels.Maps.Length; map++) {
				builders[Levels.Maps[map]] = Arena.Build;
				builders[Levels.Net(map)] = LanArena.Build;
			}
		}

		public static Action Builder(string name) {
			return builders.TryGetValue(name, out Action build) ? build : null;
		}

		// A blank picture of a size.
		public static Texture2D Blank(string name, int width, int height) {
			return new Texture2D(width, height) { name = name };
		}

		static void Splash() {
			GameObject go = new GameObject("AndroidLoader", typeof(GUITexture));
			go.transform.position = new Vector3(0.5f, 0.5f, 0);
			go.transform.localScale = Vector3.zero;
			AndroidLoader loader = (AndroidLoader)go.AddComponent(typeof(AndroidLoader));
			loader.sceneName = MainMenu;
			loader._splashTextures = new Texture2D[] { Blank("splash1", 480, 320), Blank("splash2", 480, 320), Blank("splash3", 480, 320) };
		}
	}
}
