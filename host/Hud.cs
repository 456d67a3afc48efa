// The level's touch GUI: the GUI camera with GUIManagerGame and its menus. 0 is the game HUD (the
// weapon strip and bars GameElements, pause, the network team and start buttons, the kill notice,
// the target's name and the edge arrows), 1 and 2 the pause and end screens of the team modes and
// of deathmatch, 3 the campaign hints, 4 the last campaign level's end, 5 the countdown, 28 loading.
// Rects are layout pixels around the screen centre, y down; buttons stay within 960 x 640, the
// smallest layout.
using UnityEngine;

namespace GameHost {
	public static class Hud {
		// Materials of Gui.Materials: the HUD atlas (weapon strip, digits, countdown, hint header),
		// the font, the result captions, the hint icons and the kill and achievement icons.
		const int HudAtlas = 0, Results = 2, HintIcons = 3, KillIcons = 4;

		public static GUIManagerGame Build() {
			GUIManagerGame gui = Gui.Camera<GUIManagerGame>("GUICamera");
			gui.click = Engine.MakePrefab(new GameObject("click", typeof(AudioSource)));

			amGUIElement game = Gui.Menu(gui, "Game", 0);
			BuildGame(game);

			amGUIElement team = Gui.Menu(gui, "Team score", 1);
			BuildTeamScore(team);

			amGUIElement deathmatch = Gui.Menu(gui, "Deathmatch score", 2);
			BuildDeathmatchScore(deathmatch);

			amGUIElement hints = Gui.Menu(gui, "Hints", 3);
			BuildHints(hints);

			amGUIElement final = Gui.Menu(gui, "Campaign end", 4);
			Caption(final, "CAMPAIGN COMPLETE", -200, 32);
			Gui.Button(final, "Restart", 22, Left);
			Gui.Button(final, "Main menu", 21, Right);

			amGUIElement countdown = Gui.Menu(gui, "Countdown", 5);
			// CountDown scales its picture up to 9 times about its own origin, so the rect is
			// centred on it; the first cell is the 3, the next two 48 pixels apart.
			amGUIPictire digit = Gui.Picture(countdown, "Count", 0, new Rect(-24, -24, 48, 48));
			digit.materialID = HudAtlas;
			digit.pictureRect = new Rect(832, 176, 48, 48);
			digit.gameObject.AddComponent(typeof(CountDown));

			amGUIElement loading = Gui.Menu(gui, "Loading", 28);
			Gui.Label(loading, "Caption", 0, -42, 0, "LOADING");

			// The game HUD is shown until GUIManagerGame.InitElements opens the hints, the
			// countdown or (network) the HUD itself; the others wait hidden, so no element gets
			// OnEnable before its Init.
			foreach (amGUIElement menu in new[] { team, deathmatch, hints, final, countdown, loading })
				menu.gameObject.SetActiveRecursively(false);
			return gui;
		}

		// The three button places of a screen's bottom row.
		static readonly Rect Left = new Rect(-440, 200, 280, 60);
		static readonly Rect Middle = new Rect(-140, 200, 280, 60);
		static readonly Rect Right = new Rect(160, 200, 280, 60);

		// The screen metrics amGUIManager.Init will set, from the screen size.
		static bool IPad { get { return Screen.width < Screen.height * 1.45f; } }
		static float Mul { get { return (IPad ? 768.0f : 640.0f) / Screen.height; } }
		// Half the layout height: the distance from the centre to the top or bottom edge.
		static float HalfHeight { get { return Screen.height * 0.5f * Mul; } }

		// A line of text centred on x = 0 at height y.
		static amGUILabel Caption(Component parent, string text, float y, int height) {
			amGUILabel label = Gui.Label(parent, text, 0, -text.Length * height * 0.25f, y, text);
			label.height = height;
			return label;
		}

		static amGUIButtonColor ColorButton(Component parent, string name, int id, Rect rect) {
			amGUIButtonColor b = Gui.Add<amGUIButtonColor>(parent, name, id, rect);
			b.textureRect = new Rect(0, 0, rect.width, rect.height);
			b.upColor = Color.white;
			b.downColor = Color.yellow;
			return b;
		}

		static void BuildGame(amGUIElement menu) {
			float half = HalfHeight;

			// The strip along the top: weapons, health and armour, the score bars, the clock. Its
			// mesh is laid out from the screen's left edge down from the top edge, where Press
			// also measures taps (InitElements puts it at the top edge again). rect is only the
			// weapon row it takes taps in, in ConvertPosition's terms, so `show` prints it.
			GameElements strip = Gui.Add<GameElements>(menu, "Weapons", 7, new Rect());
			strip.gameObject.AddComponent(typeof(AudioSource));
			strip.materialID = HudAtlas;
			strip.transform.localPosition = new Vector3(-Screen.width * 0.5f * Mul * amGUIManager.PIXEL_SIZE, half * amGUIManager.PIXEL_SIZE, 0);
			int corr = IPad ? 0 : 32;
			strip.rect = new Rect(110 + corr, -2 * half, 808 - 2 * corr, 62);

			// InitElements sets the buttons' y before they are read: the pause button 64 above the
			// bottom edge, the team and start buttons 80 below the top edge (and 32 further in on a
			// phone). It puts 13 160 below the centre, as here, where `objects` lists it before then.
			Gui.Button(menu, "Pause", 10, new Rect(-32, 0, 64, 64));
			Gui.Button(menu, "Change team", 11, new Rect(-496, 0, 200, 60));
			Gui.Button(menu, "Start", 12, new Rect(296, 0, 200, 60));
			amGUILabel waiting = Caption(menu, "WAITING FOR THE GAME TO START", 0, 24);
			waiting.elementID = 13;
			waiting.transform.localPosition = new Vector3(0, (-half + 160) * amGUIManager.PIXEL_SIZE, 0);

			// Shown only once the match runs: arrows at the screen edge toward balls off screen.
			EnemyArrow arrows = Gui.Add<EnemyArrow>(menu, "Enemy arrows", 14, new Rect());
			arrows.arrowTextureRed = Scenes.Blank("arrow red", 37, 70);
			arrows.arrowTextureBlue = Scenes.Blank("arrow blue", 37, 70);

			// The kill and achievement notice: right-aligned text with the icon as its only child.
			// KillInfo places both itself.
			amGUILabel notice = Gui.Label(menu, "Kill info", 0, 0, 0, "");
			amGUIPictire icon = Gui.Picture(notice, "Kill icon", 0, new Rect(-37, -28, 73, 56));
			icon.materialID = KillIcons;
			icon.pictureRect = new Rect(0, 112 * 8, 146, 112);
			notice.gameObject.AddComponent(typeof(KillInfo));

			// The name over the aimed-at ball; TargetName moves it.
			amGUILabel target = Gui.Label(menu, "Target name", 0, 0, 0, "");
			target.gameObject.AddComponent(typeof(TargetName));
		}

		// The caption over a score screen: paused, won or lost, as UpdateStatistic sets it.
		static void Result(Component menu, int id) {
			amGUIPictire result = Gui.Picture(menu, "Result", id, new Rect(-256, -310, 512, 96));
			result.materialID = Results;
			result.pictureRect = new Rect(512, 384, 512, 96);
		}

		// A team's panel: UpdateStatistic moves it 370 pixels sideways (label.parent.parent), so the
		// player's team is on the left. The board holds the team's score and its player list.
		static void TeamPanel(Component menu, string name, float x, int scoreId, int listId) {
			amGUIElement panel = Gui.Menu(menu, name, 0);
			amGUIPictire board = Gui.Picture(panel, name + " board", 0, new Rect(x, -200, 360, 380));
			amGUILabel score = Gui.Label(board, name + " score", scoreId, x + 20, -190, "");
			score.height = 48;
			Gui.Label(board, name + " players", listId, x + 20, -130, "");
		}

		// The groups of buttons that PauseGame and EndGame show: paused, ended outside the
		// campaign, campaign won, campaign lost.
		static void ScoreButtons(Component menu, int ended, int paused, int won, int lost) {
			amGUIElement group = Gui.Menu(menu, "Ended", ended);
			Gui.Button(group, "Main menu", 21, Middle);
			group = Gui.Menu(menu, "Paused", paused);
			Gui.Button(group, "Leave", 21, Left);
			Gui.Button(group, "Resume", 20, Right);
			group = Gui.Menu(menu, "Won", won);
			Gui.Button(group, "Main menu", 21, Left);
			Gui.Button(group, "Next level", 23, Right);
			group = Gui.Menu(menu, "Lost", lost);
			Gui.Button(group, "Main menu", 21, Left);
			Gui.Button(group, "Restart", 22, Right);
		}

		static void BuildTeamScore(amGUIElement menu) {
			Result(menu, 57);
			// Team 1 (red) left and team -1 (blue) right, 370 apart.
			TeamPanel(menu, "Red team", -365, 54, 50);
			TeamPanel(menu, "Blue team", 5, 55, 51);
			ScoreButtons(menu, 30, 31, 34, 36);
		}

		static void BuildDeathmatchScore(amGUIElement menu) {
			Result(menu, 56);
			amGUIPictire board = Gui.Picture(menu, "Board", 0, new Rect(-300, -200, 600, 380));
			Gui.Label(board, "Players", 52, -270, -180, "");
			Gui.Label(board, "Frags", 53, 190, -180, "");
			ScoreButtons(menu, 32, 33, 35, 37);
		}

		static void BuildHints(amGUIElement menu) {
			// The header: the level's description on the first hint, a hint on the others.
			amGUIPictire header = Gui.Picture(menu, "Header", 666, new Rect(-133, -300, 266, 44));
			header.materialID = HudAtlas;
			header.pictureRect = new Rect(674, 468, 266, 44);
			// Hint icons 0 to 33 are 128-pixel cells, 8 to a row.
			amGUIHintIcon icon = Gui.Add<amGUIHintIcon>(menu, "Icon", 61, new Rect(-300, -230, 128, 128));
			icon.materialID = HintIcons;
			icon.pictureRect = new Rect(0, 0, 128, 128);
			icon.iconColumns = 8;
			// Captions have up to 3 lines of 12 characters, contents up to 8 of 41.
			amGUILabel caption = Gui.Label(menu, "Caption", 60, -140, -230, "");
			caption.height = 32;
			Gui.Label(menu, "Content", 64, -246, -80, "");
			ColorButton(menu, "Previous", 63, new Rect(-440, 200, 200, 60));
			// Play leaves the hints for the countdown, as a level without hints starts.
			Gui.Button(menu, "Play", 12, new Rect(-100, 200, 200, 60));
			ColorButton(menu, "Next", 62, new Rect(240, 200, 200, 60));
		}
	}
}
