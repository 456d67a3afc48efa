using UnityEngine;

/// <summary>
/// The main menu. Its menus: 0 title, 1 campaign, 2 quick game, 3 multiplayer, 4 store,
/// 5 achievements, 6 options, 28 loading. A title button 101 to 106 opens menu 1 to 6, and
/// button 100 in each menu goes back to the title. The player's settings live in PlayerPrefs.
/// </summary>
[System.Serializable]
public class GUIManagerMainScene : amGUIManager
{
	public GameObject click;

	// Quick game: type 0 deathmatch, 1 team deathmatch, 2 domination; the map is the entry of
	// list 21; bots and complexity from spinner 202 and button 203; limit and time from the
	// discrete sliders 204 and 205.
	private int _gameType;
	private int _map;
	private int _bots = 3;
	private int _complexity;
	private int _limit = 50;
	private int _time = 50;

	// Hosting: the map is the entry picked in list 26 (none until then), players from spinner
	// 302, the rest shared with the quick game. Joining: an entry of list 27, the games found on
	// the LAN.
	private int _hostMap = -1;
	private int _players = 4;

	// Store: goods list 157 shows the page picked by 158 (0 guns and charges, 1 armour and health,
	// 2 maps, 3 coin packs); inventory list 164 the page picked by 165 (0 guns, 1 armour and
	// health, 2 maps). Each page is a count of rows and the offset the lists know it by.
	private static readonly int[] _goodsRows = { 7, 3, 1, 2 };
	private static readonly int[] _goodsOffset = { 0, 7, 10, 11 };
	private static readonly int[] _inventoryRows = { 6, 1, 1 };
	private static readonly int[] _inventoryOffset = { 0, 6, 7 };

	public static string GetPlayerName()
	{
		return PlayerPrefs.GetString("playerName", "Player");
	}

	public static void SetPlayerName(string name)
	{
		PlayerPrefs.SetString("playerName", name);
	}

	public static int GetPlayerIcon()
	{
		return PlayerPrefs.GetInt("playerIcon", 0);
	}

	public static bool GetScoreSharing()
	{
		return PlayerPrefs.GetInt("scoreSharing", 0) == 1;
	}

	public static int GetCampaignLevel()
	{
		return PlayerPrefs.GetInt("campaignLevel", 0);
	}

	public static void SetCampaignLevel(int level)
	{
		PlayerPrefs.SetInt("campaignLevel", level);
	}

	/// <summary>
	/// The purchase state as stored by a purchase; below 2 the extra maps stay locked.
	/// </summary>
	public static int GetPurType()
	{
		return PlayerPrefs.GetInt("purType", 0);
	}

	public override void InitElements()
	{
		// The leaderboards live as long as the program; the menu is where it starts.
		if (GamePlayOptions.database == null) GamePlayOptions.database = new DatabaseInterface();
		base.InitElements();
		ActivateMenu(0);
		SendMsg(23, PlayerProgressIronWars.GetCampaignMaxLevel());
		SendMsg(203, _complexity);
		SendMsg(204, _limit);
		SendMsg(205, _time);
		SendMsg(202, _bots);
		SendMsg(302, _players);
		FollowMapLimits();
		SendMsg(601, GetScoreSharing() ? 1 : 0);
		SendMsg(602, GetPlayerIcon());
	}

	public override void Click()
	{
		Instantiate(click);
	}

	/// <summary>
	/// The store's confirm box hands the chosen cell's key on to the store.
	/// </summary>
	public override void ClickStore(int elementID, float value)
	{
		Click();
		STORE.Buy(value);
	}

	public override void Click(int elementID, int value)
	{
		if (elementID >= 100 && elementID <= 106)
		{
			Click();
			ActivateMenu(elementID - 100);
			return;
		}
		switch (elementID)
		{
			case 23:
				// Only levels up to the one reached start; a locked entry does nothing.
				if (value >= 0 && value <= PlayerProgressIronWars.GetCampaignMaxLevel())
				{
					Click();
					SetCampaignLevel(value);
					ActivateMenu(28);
					GameManager.StartCampaign(value);
				}
				break;
			case 21:
				// A picked entry reports its index; a locked one -1 and a scroll -entry - 1, which
				// change nothing.
				if (value >= 0) _map = value;
				FollowMapLimits();
				break;
			case 26:
				if (value >= 0) _hostMap = value;
				FollowMapLimits();
				break;
			case 201:
				_gameType = value;
				FollowMapLimits();
				break;
			case 202:
				_bots = value;
				break;
			case 203:
				_complexity = value;
				break;
			case 204:
				_limit = value;
				break;
			case 205:
				_time = value;
				break;
			case 206:
				StartQuickGame();
				break;
			case 208:
				SendMsg(207, 0);
				break;
			case 302:
				_players = value;
				break;
			case 305:
				// List 26 lets a map be picked only with the multiplayer maps pack.
				if (_hostMap < 0) break;
				Click();
				ActivateMenu(28);
				GameManager.StartHostGame(_gameType, _hostMap, _players, Limit(), Seconds());
				break;
			case 27:
				// A game that needs a newer version than this one is not joined. The list reports the
				// tap again once it has gone with the multiplayer menu; only the first one joins.
				if (value < 0 || !GetElement(27).gameObject.active) break;
				float minimum = UpdateJoinList.GetMinimumSupportingVersion(value);
				if (NetworkOptions.currentVersion > minimum || Mathf.Approximately(NetworkOptions.currentVersion, minimum))
				{
					Click();
					ActivateMenu(28);
					UpdateJoinList.StartLevel(value);
				}
				break;
			case 601:
				PlayerPrefs.SetInt("scoreSharing", value);
				break;
			case 602:
				PlayerPrefs.SetInt("playerIcon", value);
				break;
			case 158:
				// Also sent by list 157: "GET $" in its not-enough-money box asks for the coin packs.
				SendMsg(158, value);
				amGUIListGun.SetElementCountAndOffset(157, _goodsRows[value], _goodsOffset[value]);
				break;
			case 165:
				amGUIListPurchased.SetElementCountAndOffset(164, _inventoryRows[value], _inventoryOffset[value]);
				break;
		}
	}

	// Frags from 0 to 50, or domination points from 0 to 500; 0 is no limit.
	private int Limit()
	{
		return _gameType == 2 ? _limit * 5 : _limit / 2;
	}

	// Whole minutes from 0 to 10, in seconds; 0 is no time limit.
	private float Seconds()
	{
		return Mathf.Round(_time / 10.0f) * 60;
	}

	// The Bots spinner goes up to the chosen map's players less one, and once a map is picked to
	// host, the Players spinner up to the host map's; a number above that comes down to it.
	private void FollowMapLimits()
	{
		int players = GameManager.GetMaxAllowedPlayersAmount(_gameType, _map, false);
		amGUISpinner.SetMaxValue(202, players);
		_bots = Mathf.Min(_bots, players - 1);
		if (_hostMap < 0) return;
		players = GameManager.GetMaxAllowedPlayersAmount(_gameType, _hostMap, true);
		amGUISpinner.SetMaxValue(302, players);
		_players = Mathf.Min(_players, players - 1);
	}

	private void StartQuickGame()
	{
		Click();
		ActivateMenu(28);
		GameManager.StartQuickGame(_gameType, _map, _bots, (BOT_COMPLEXITY_TYPES)_complexity, Limit(), Seconds());
	}
}
