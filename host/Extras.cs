// The other screens: the 3D swipe menu, the GameKit demo, the debug screens, and the level XML
// files the levels carry.
using UnityEngine;

namespace GameHost {
	public static class Extras {
		static GameObject MainCamera(Vector3 at) {
			GameObject go = new GameObject("Main Camera", typeof(Camera));
			go.tag = "MainCamera";
			go.transform.position = at;
			return go;
		}

		static MenuViewScript View(string name, Vector3 cameraPoint) {
			GameObject go = new GameObject(name);
			go.transform.position = cameraPoint + new Vector3(0, 0, 10);
			MenuViewScript view = (MenuViewScript)go.AddComponent(typeof(MenuViewScript));
			GameObject point = new GameObject(name + " camera point");
			point.transform.position = cameraPoint;
			view.cameraPoint = point.transform;
			return view;
		}

		// MainMenu's item, named, placed and with a collider the camera's rays hit.
		static MenuItemScript Item(Transform parent, string name, float x, string action, string level) {
			MenuItemScript item = MainMenu.Item(parent, level, action, 0);
			GameObject go = item.gameObject;
			go.name = name;
			go.transform.localPosition = new Vector3(x, 0, 0);
			((BoxCollider)go.AddComponent(typeof(BoxCollider))).size = new Vector3(2, 2, 0.5f);
			item.easyBotsInLevel = 3;
			item.redBotsInLevel = 1;
			item.FragsAmount = 10;
			item.DominationPoints = 100;
			return item;
		}

		// Three views: a swipe right from the first leads to the second, a swipe up to the third.
		// The first view's items start a deathmatch, a team deathmatch and a domination game; the
		// second's arrows turn its two pages.
		public static void Menu3D() {
			MenuViewScript levels = View("Levels", Vector3.zero);
			MenuViewScript pages = View("Pages", new Vector3(20, 0, 0));
			MenuViewScript about = View("About", new Vector3(0, 20, 0));
			levels.connectedViews = new[] { pages, about, null, null };
			pages.connectedViews = new[] { null, null, levels, null };
			about.connectedViews = new[] { null, null, null, levels };
			Item(levels.transform, "Deathmatch", -3, "loadLevel", Levels.Maps[0]);
			Item(levels.transform, "Team deathmatch", 0, "loadTeamLevel", Levels.Maps[1]);
			Item(levels.transform, "Domination", 3, "loadDominationLevel", Levels.Maps[2]);
			Item(pages.transform, "Previous", -4, "leftArrow", "");
			Item(pages.transform, "Next", 4, "rightArrow", "");
			pages.pages = new GameObject[2];
			for (int i = 0; i < 2; i++) {
				pages.pages[i] = new GameObject("Page " + (i + 1));
				pages.pages[i].transform.parent = pages.transform;
				pages.pages[i].transform.localPosition = Vector3.zero;
				Item(pages.pages[i].transform, "Level " + (i + 4), 0, "loadLevel", Levels.Maps[3 + i]);
			}
			pages.pages[1].SetActiveRecursively(false);
			GameObject camera = MainCamera(Vector3.zero);
			CameraActions actions = (CameraActions)camera.AddComponent(typeof(CameraActions));
			actions.currentView = levels;
			GameObject far = new GameObject("FarPoint");
			far.transform.position = new Vector3(0, 0, -20);
			actions.FarPoint = far.transform;
		}

		public static void GameKitDemo() {
			new GameObject("GameKitGUIManager", typeof(GameKitGUIManager));
			GameObject go = new GameObject("GameKitTestObject");
			GameKitTestObject test = (GameKitTestObject)go.AddComponent(typeof(GameKitTestObject));
			test.guiTextField = (GUIText)new GameObject("Status", typeof(GUIText)).guiText;
			test.guiTextFieldTime = (GUIText)new GameObject("Time", typeof(GUIText)).guiText;
		}

		public static void TestTouches() {
			TestTouches test = (TestTouches)MainCamera(Vector3.zero).AddComponent(typeof(TestTouches));
			test.touchTexture = Scenes.Blank("touch", 256, 256);
		}

		public static void KeyTest() {
			MainCamera(Vector3.zero).AddComponent(typeof(_test));
		}

		public static void KeyboardTest() {
			MainCamera(Vector3.zero).AddComponent(typeof(test_keyboard));
		}

		// The level XML files, one per map, as placeholders holding the map's name; the first map's
		// is its low-end one, as XMLManager names it.
		public static void LevelFiles() {
			string[] files = (string[])Levels.Maps.Clone();
			files[0] += "_low_end";
			XMLManager manager = (XMLManager)new GameObject("XMLManager").AddComponent(typeof(XMLManager));
			manager.xmlPrefabs = new XMLPrefab[files.Length];
			for (int i = 0; i < files.Length; i++) {
				GameObject go = new GameObject(files[i]);
				manager.xmlPrefabs[i] = (XMLPrefab)go.AddComponent(typeof(XMLPrefab));
				manager.xmlPrefabs[i].file = new TextAsset { name = files[i], text = "<level name=\"" + files[i] + "\" />" };
				Engine.MakePrefab(go);
			}
		}
	}
}
