// The main-menu scene: the GUI camera with GUIManagerMainScene and its menus, GameManager with
// the menu items of every level, the player's progress, and LookForServer for the LAN's games.
using UnityEngine;

namespace GameHost {
	public static class MainMenu {
		static readonly string[] Modes = { "Deathmatch", "Team deathmatch", "Domination" };
		static readonly string[] Actions = { "loadLevel", "loadTeamLevel", "loadDominationLevel" };
		static readonly string[] HostActions = { "start_server", "start_server_team", "start_server_domination" };

		/// <summary>
		/// PlayerProgress is made before GameManager and the menus; BuildGameManager is public,
		/// while BuildMenus runs only from here.
		/// </summary>
		public static void Build() {
			new GameObject("PlayerProgress", typeof(PlayerProgressIronWars));
			BuildGameManager();
			BuildMenus();
		}

		// A campaign level's bots are named from the list of their complexity.
		static string[] Names(string[] list, int count) {
			string[] names = new string[count];
			// The list is reused in a cycle when fewer names than bots exist: with 3 names and
			// count 5 the bots get names 0, 1, 2, 0, 1. A count of 0 gives an empty array; an
			// empty list with a count above 0 throws on the modulo.
			for (int i = 0; i < count; i++) names[i] = list[i % list.Length];
			return names;
		}

		/// <summary>
		/// The new object takes the level's name, so a hosted item is named like "level_02sNET".
		/// </summary>
		internal static MenuItemScript Item(Transform parent, string level, string action, int maxPlayers) {
			GameObject go = new GameObject(level);
			go.transform.parent = parent;
			MenuItemScript item = (MenuItemScript)go.AddComponent(typeof(MenuItemScript));
			item.levelToLoad = level;
			item.action = action;
			item.maxAllowedPlayersAmount = maxPlayers;
			return item;
		}

		/// <summary>
		/// Items are made in Levels.Maps order, so an item's index is its map's index. A host item
		/// gets the NET level name, which Scenes maps to LanArena.Build, and the start_server
		/// action for the mode.
		/// </summary>
		static MenuItemScript[] Quick(Transform parent, int mode, bool host) {
			MenuItemScript[] items = new MenuItemScript[Levels.Maps.Length];
			for (int map = 0; map < items.Length; map++)
				items[map] = Item(parent, host ? Levels.Net(map) : Levels.Maps[map], host ? HostActions[mode] : Actions[mode], Levels.MaxPlayers[map]);
			return items;
		}

		// GameManager with the menu items of every level; the menu and each level hold one, as a
		// launch leaves the manager unable to start another.
		public static void BuildGameManager() {
			GameObject go = new GameObject("GameManager");
			GameManager manager = (GameManager)go.AddComponent(typeof(GameManager));
			// One item per row of Levels.Campaign (32), each a child of GameManager beside the 81
			// quick, host and bt items.
			manager.campaignLevels = new MenuItemScript[Levels.Campaign.GetLength(0)];
			for (int level = 0; level < manager.campaignLevels.Length; level++) {
				int map = Levels.Campaign[level, 0], mode = Levels.Campaign[level, 1], enemies = Levels.Campaign[level, 2];
				MenuItemScript item = Item(go.transform, Levels.Maps[map], Actions[mode], Levels.MaxPlayers[map]);
				item.isCampaignView = true;
				item.campaignLevelNumber = level;
				// Team modes give the player enemies - 1 red team-mates.
				int bots = mode == 0 ? enemies : enemies * 2 - 1;
				item.redBotsInLevel = mode == 0 ? 0 : enemies - 1;
				// The first third of the campaign has easy bots, the second medium, the last hard.
				if (level < 11) item.easyBotsInLevel = bots;
				else if (level < 22) item.mediumBotsInLevel = bots;
				else item.hardBotsInLevel = bots;
				// The tiers are rows 0-10, 11-21 and 22-31. The names come from the same tier's
				// list, so an easy level never takes medium names.
				item.botsNames = Names(level < 11 ? GamePlayOptions.botsEasyNamesArray : level < 22 ? GamePlayOptions.botsMediumNamesArray : GamePlayOptions.botsHardNamesArray, bots);
				// Column 3 goes to DominationPoints in domination and to FragsAmount otherwise.
				// Row 13 {4, 2, 3, 200, 0} gives 5 medium bots, 2 red and 200 points.
				if (mode == 2) item.DominationPoints = Levels.Campaign[level, 3];
				else item.FragsAmount = Levels.Campaign[level, 3];
				item.TimeAmount = Levels.Campaign[level, 4];
				manager.campaignLevels[level] = item;
			}
			manager.quickDeathMatchLevels = Quick(go.transform, 0, false);
			manager.quickTeamDeathMatchLevels = Quick(go.transform, 1, false);
			manager.quickDominationLevels = Quick(go.transform, 2, false);
			manager.hostDeathMatchLevels = Quick(go.transform, 0, true);
			manager.hostTeamDeathMatchLevels = Quick(go.transform, 1, true);
			manager.hostDominationLevels = Quick(go.transform, 2, true);
			// The bt lists are built like the quick lists, with plain map names and the local
			// actions, but as separate items.
			manager.btDeathMatchLevels = Quick(go.transform, 0, false);
			manager.btTeamDeathMatchLevels = Quick(go.transform, 1, false);
			manager.btDominationLevels = Quick(go.transform, 2, false);
		}

		static void Back(Component menu) {
			// Every menu's Back button has id 100 and sits in the lower left.
			Gui.Button(menu, "Back", 100, new Rect(-460, 240, 120, 60));
		}

		static void BuildMenus() {
			GUIManagerMainScene gui = Gui.Camera<GUIManagerMainScene>("GUICamera");
			gui.click = Engine.MakePrefab(new GameObject("click", typeof(AudioSource)));

			amGUIElement title = Gui.Menu(gui, "Title", 0);
			Gui.Label(title, "Caption", 0, -100, -290, "MAIN MENU");
			string[] buttons = { "Campaign", "Quick game", "Multiplayer", "Store", "Achievements", "Options" };
			// Button 101 + i sits 75 pixels below the one before, from -220 to 155. The titles are
			// in the same order as menus 1 to 6 made below.
			for (int i = 0; i < buttons.Length; i++) Gui.Button(title, buttons[i], 101 + i, new Rect(-150, -220 + 75 * i, 300, 60));

			string[] mapContent = new string[Levels.Maps.Length];
			int[] mapFrames = new int[Levels.Maps.Length];
			for (int map = 0; map < mapFrames.Length; map++) {
				// Each map row shows the picture whose frame is its map index, and its text reads
				// like "up to 8 players" for map 4.
				mapFrames[map] = map;
				mapContent[map] = "up to " + Levels.MaxPlayers[map] + " players";
			}

			amGUIElement campaign = Gui.Menu(gui, "Campaign", 1);
			Gui.Label(campaign, "Caption", 0, -100, -290, "CAMPAIGN");
			Back(campaign);
			int levels = Levels.Campaign.GetLength(0);
			string[] captions = new string[levels], content = new string[levels];
			int[] frames = new int[levels];
			for (int level = 0; level < levels; level++) {
				// A campaign row uses its map's picture. Row 0 reads "Level 1" with "Temple Ruins,
				// Deathmatch".
				frames[level] = Levels.Campaign[level, 0];
				captions[level] = "Level " + (level + 1);
				content[level] = Levels.MapNames[frames[level]] + ", " + Modes[Levels.Campaign[level, 1]];
			}
			amGUIList campaignList = Gui.List(campaign, "Levels", 23, -240, -200, captions, content, frames, Levels.Maps.Length);

			amGUIElement quick = Gui.Menu(gui, "Quick game", 2);
			Gui.Label(quick, "Caption", 0, -100, -290, "QUICK GAME");
			Back(quick);
			Gui.Button(quick, "Start", 206, new Rect(180, 240, 140, 60));
			Gui.Button(quick, "More", 208, new Rect(340, 240, 120, 60));
			// The slide container holds the first page's controls directly and Page 2 as a child.
			amGUISlideContainer pages = Gui.Add<amGUISlideContainer>(quick, "Pages", 207, new Rect());
			Gui.Choice(pages, "Game type", 201, new Rect(-150, -230, 300, 60), 3);
			// Each list gets its own copy of the names array rather than Levels.MapNames itself.
			amGUIList maps = Gui.List(pages, "Maps", 21, -240, -150, (string[])Levels.MapNames.Clone(), mapContent, mapFrames, Levels.Maps.Length);
			GameObject second = new GameObject("Page 2");
			second.transform.parent = pages.transform;
			// 1024 pixels times PIXEL_SIZE puts Page 2 one 1024-pixel page to the right of the
			// first in world units. This is the same scale that ScreenRect divides by.
			second.transform.localPosition = new Vector3(1024 * amGUIManager.PIXEL_SIZE, 0, 0);
			Gui.Spinner(second.transform, "Bots", 202, new Rect(-40, -230, 80, 120), 8);
			Gui.Choice(second.transform, "Complexity", 203, new Rect(-150, -90, 300, 60), 3);
			Gui.Steps(second.transform, "Limit", 204, new Rect(-200, 0, 400, 40));
			Gui.Steps(second.transform, "Time", 205, new Rect(-200, 80, 400, 40));

			amGUIElement multiplayer = Gui.Menu(gui, "Multiplayer", 3);
			Gui.Label(multiplayer, "Caption", 0, -100, -290, "MULTIPLAYER");
			Back(multiplayer);
			Gui.Button(multiplayer, "Host", 305, new Rect(340, 240, 120, 60));
			Gui.Spinner(multiplayer, "Players", 302, new Rect(300, -200, 80, 120), 8);
			amGUIList hostMaps = Gui.List(multiplayer, "Host maps", 26, -440, -200, (string[])Levels.MapNames.Clone(), mapContent, mapFrames, Levels.Maps.Length);
			// The games found on the LAN: LookForServer puts a MenuItemScript under Games for each,
			// and UpdateJoinList draws them into list 27.
			amGUIList joins = Gui.List(multiplayer, "Join list", 27, 60, -60, new string[0], new string[0], new int[0], Levels.Maps.Length, 400);
			GameObject games = new GameObject("Games");
			games.transform.parent = multiplayer.transform;
			UpdateJoinList join = (UpdateJoinList)games.AddComponent(typeof(UpdateJoinList));
			join.list = joins;
			((LookForServer)new GameObject("LookForServer").AddComponent(typeof(LookForServer))).joinList = join;

			amGUIElement store = Gui.Menu(gui, "Store", 4);
			StoreMenu.Build(gui, store);
			Gui.Label(store, "Caption", 0, -100, -290, "STORE");
			Back(store);

			amGUIElement achievements = Gui.Menu(gui, "Achievements", 5);
			Gui.Label(achievements, "Caption", 0, -100, -290, "ACHIEVEMENTS");
			Back(achievements);
			// The list draws each achievement's title, description and icon from PlayerProgress.
			int count = System.Enum.GetValues(typeof(ACHIEVEMENT)).Length - 1;
			// The three arrays have count empty slots, one per achievement row.
			amGUIList achievementList = Gui.List(achievements, "Achievement list", 543, -240, -200, new string[count], new string[count], new int[count], 1);

			amGUIElement options = Gui.Menu(gui, "Options", 6);
			Gui.Label(options, "Caption", 0, -100, -290, "OPTIONS");
			Back(options);
			Gui.Slider(options, "Joystick size", new Rect(-150, -200, 300, 40), "JoystickResize", 0.5f);
			Gui.Choice(options, "Score sharing", 601, new Rect(-150, -120, 300, 60), 2);
			Gui.Choice(options, "Ball", 602, new Rect(-150, -40, 300, 60), 4);

			amGUIElement loading = Gui.Menu(gui, "Loading", 28);
			Gui.Label(loading, "Caption", 0, -60, 0, "LOADING");

			// Every list, the campaign's and store's aside, gets the quick-game and multiplayer
			// menu objects.
			foreach (amGUIList list in new[] { campaignList, maps, hostMaps, joins, achievementList }) {
				list.menuQuick = quick.gameObject;
				list.menuWifi = multiplayer.gameObject;
			}
			// Only the title is shown when the scene opens.
			foreach (amGUIElement menu in new[] { campaign, quick, multiplayer, store, achievements, options, loading })
				menu.gameObject.SetActiveRecursively(false);
		}
	}
}
