/*
 * Keeps per-mode tables of level menu items and starts campaign, quick, host and BT matches
 * through static calls. Awake stores the instance in _gameManager, and every static method reaches
 * the tables through it. Each Start method checks its arguments and uses gameType 0, 1 or 2 to
 * pick the DeathMatch, TeamDeathMatch or Domination table. It writes bot counts and limits into
 * the chosen MenuItemScript through SetupLevel, calls TouchUp and returns the AsyncOperation it
 * yields. Reset then clears the campaign, quick and host tables, so later starts from those tables
 * return null until they are assigned again.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GameManager : MonoBehaviour
{
    public MenuItemScript[] campaignLevels;

    public MenuItemScript[] quickDeathMatchLevels;

    public MenuItemScript[] quickTeamDeathMatchLevels;

    public MenuItemScript[] quickDominationLevels;

    public MenuItemScript[] hostDeathMatchLevels;

    public MenuItemScript[] hostTeamDeathMatchLevels;

    public MenuItemScript[] hostDominationLevels;

    public MenuItemScript[] btDeathMatchLevels;

    public MenuItemScript[] btTeamDeathMatchLevels;

    public MenuItemScript[] btDominationLevels;

    /// <summary>
    /// Set in Awake. The static methods reach the tables only through this reference, so they
    /// depend on Awake having run.
    /// </summary>
    [HideInInspector]
    public static GameManager _gameManager;

    public void Awake() {
        // High background priority lets Unity's asynchronous loads, such as the ones the Start
        // methods return, finish sooner at some cost to frame time.
        Application.backgroundLoadingPriority = ThreadPriority.High;
        _gameManager = this;
    }

    /// <summary>
    /// Gives all botCount bots one difficulty and zeroes the other two: MEDIUM_BOT with 5 yields
    /// easy 0, medium 5, hard 0. For domination the limit goes to DominationPoints and FragsAmount
    /// is set to 0; otherwise the limit goes to FragsAmount and DominationPoints is 0.
    /// </summary>
    private static void SetupLevel(MenuItemScript mi, int botCount, BOT_COMPLEXITY_TYPES botComplexity, int fragORpointLimit, float timeLimit, bool isDom) {
        if (botComplexity == BOT_COMPLEXITY_TYPES.EASY_BOT) {
            mi.easyBotsInLevel = botCount;
        } else {
            mi.easyBotsInLevel = 0;
        }
        if (botComplexity == BOT_COMPLEXITY_TYPES.MEDIUM_BOT) {
            mi.mediumBotsInLevel = botCount;
        } else {
            mi.mediumBotsInLevel = 0;
        }
        if (botComplexity == BOT_COMPLEXITY_TYPES.HARD_BOT) {
            mi.hardBotsInLevel = botCount;
        } else {
            mi.hardBotsInLevel = 0;
        }
        mi.TimeAmount = timeLimit;
        mi.DominationPoints = !isDom ? 0 : fragORpointLimit;
        mi.FragsAmount = !isDom ? fragORpointLimit : 0;
    }

    /// <summary>
    /// isNet false reads the quick tables and true reads the host tables, and a gameType outside 0
    /// to 2 returns 0. levelNumber is not range-checked, so an out-of-range index throws
    /// IndexOutOfRangeException. The tables must not yet have been cleared by Reset.
    /// </summary>
    public static int GetMaxAllowedPlayersAmount(int gameType, int levelNumber, bool isNet) {
        int result = 0;
        if (!isNet) {
            switch (gameType) {
                case 0:
                    result = _gameManager.quickDeathMatchLevels[levelNumber].maxAllowedPlayersAmount;
                    break;
                case 1:
                    result = _gameManager.quickTeamDeathMatchLevels[levelNumber].maxAllowedPlayersAmount;
                    break;
                case 2:
                    result = _gameManager.quickDominationLevels[levelNumber].maxAllowedPlayersAmount;
                    break;
            }
        } else {
            switch (gameType) {
                case 0:
                    result = _gameManager.hostDeathMatchLevels[levelNumber].maxAllowedPlayersAmount;
                    break;
                case 1:
                    result = _gameManager.hostTeamDeathMatchLevels[levelNumber].maxAllowedPlayersAmount;
                    break;
                case 2:
                    result = _gameManager.hostDominationLevels[levelNumber].maxAllowedPlayersAmount;
                    break;
            }
        }
        return result;
    }

    public static AsyncOperation StartCampaign(int levelNumber) {
        return StartCampaign(levelNumber, true);
    }

    public static AsyncOperation StartCampaign(int levelNumber, bool isAsync) {
        // Campaign index is capped at 32 and at the length of campaignLevels.
        if (!_gameManager || levelNumber < 0 || levelNumber >= 32 || _gameManager.campaignLevels == null || levelNumber >= _gameManager.campaignLevels.Length) {
            return null;
        }
        // The MenuItemScript is fetched from the entry's GameObject rather than used straight from
        // the array.
        MenuItemScript mi = (MenuItemScript)_gameManager.campaignLevels[levelNumber].gameObject.GetComponent(typeof(MenuItemScript));
        AsyncOperation ao = mi.TouchUp();
        // Reset runs after TouchUp has used the entry. It clears campaignLevels, so a second
        // StartCampaign returns null.
        _gameManager.Reset();
        return ao;
    }

    public static AsyncOperation StartQuickGame(int gameType, int levelNumber, int botCount, BOT_COMPLEXITY_TYPES botComplexity, int fragORpointLimit, float timeLimit) {
        // !(timeLimit >= 0) rejects NaN as well as negative times.
        if (gameType < 0 || gameType >= 3 || levelNumber < 0 || botCount < 0 || fragORpointLimit < 0 || !(timeLimit >= 0)) {
            return null;
        }
        MenuItemScript[] selectedMenuItemScripts = null;
        switch (gameType) {
            case 0:
                selectedMenuItemScripts = _gameManager.quickDeathMatchLevels;
                break;
            case 1:
                selectedMenuItemScripts = _gameManager.quickTeamDeathMatchLevels;
                break;
            case 2:
                selectedMenuItemScripts = _gameManager.quickDominationLevels;
                break;
        }
        // A level number past the end of the table, or a table cleared by Reset, returns null
        // without touching any entry.
        if (selectedMenuItemScripts != null && levelNumber < selectedMenuItemScripts.Length) {
            MenuItemScript mi = selectedMenuItemScripts[levelNumber];
            SetupLevel(mi, botCount, botComplexity, fragORpointLimit, timeLimit, gameType == 2);
            // Team modes get (botCount - 1) / 2 red bots with truncating integer division: 7 gives
            // 3, 6 gives 2, and 0 gives 0 because -1 / 2 truncates to 0. Deathmatch gets none.
            mi.redBotsInLevel = gameType != 0 ? (botCount - 1) / 2 : 0;
            AsyncOperation ao = mi.TouchUp();
            _gameManager.Reset();
            return ao;
        }
        return null;
    }

    public static AsyncOperation StartBTGame(int gameType, int levelNumber, int playersCount, int fragORpointLimit, float timeLimit) {
        if (gameType < 0 || gameType >= 3 || levelNumber < 0 || playersCount < 0 || fragORpointLimit < 0 || !(timeLimit >= 0)) {
            return null;
        }
        Debug.Log("In StartBTGame");
        MenuItemScript[] selectedMenuItemScripts = null;
        switch (gameType) {
            case 0:
                selectedMenuItemScripts = _gameManager.btDeathMatchLevels;
                break;
            case 1:
                selectedMenuItemScripts = _gameManager.btTeamDeathMatchLevels;
                break;
            case 2:
                selectedMenuItemScripts = _gameManager.btDominationLevels;
                break;
        }
        if (selectedMenuItemScripts != null && levelNumber < selectedMenuItemScripts.Length) {
            MenuItemScript mi = selectedMenuItemScripts[levelNumber];
            // BT games pass playersCount as the HARD_BOT count, so the easy and medium counts are
            // zeroed.
            SetupLevel(mi, playersCount, BOT_COMPLEXITY_TYPES.HARD_BOT, fragORpointLimit, timeLimit, gameType == 2);
            AsyncOperation ao = mi.TouchUp();
            // Reset leaves the bt tables set, so they remain available for later BT starts.
            _gameManager.Reset();
            return ao;
        }
        return null;
    }

    public static AsyncOperation StartHostGame(int gameType, int levelNumber, int playersCount, int fragORpointLimit, float timeLimit) {
        if (gameType < 0 || gameType >= 3 || levelNumber < 0 || playersCount < 0 || fragORpointLimit < 0 || !(timeLimit >= 0)) {
            return null;
        }
        MenuItemScript[] selectedMenuItemScripts = null;
        switch (gameType) {
            case 0:
                selectedMenuItemScripts = _gameManager.hostDeathMatchLevels;
                break;
            case 1:
                selectedMenuItemScripts = _gameManager.hostTeamDeathMatchLevels;
                break;
            case 2:
                selectedMenuItemScripts = _gameManager.hostDominationLevels;
                break;
        }
        if (selectedMenuItemScripts != null && levelNumber < selectedMenuItemScripts.Length) {
            MenuItemScript mi = selectedMenuItemScripts[levelNumber];
            SetupLevel(mi, playersCount, BOT_COMPLEXITY_TYPES.HARD_BOT, fragORpointLimit, timeLimit, gameType == 2);
            AsyncOperation ao = mi.TouchUp();
            _gameManager.Reset();
            return ao;
        }
        return null;
    }

    /// <summary>
    /// Nulls only the campaign, quick and host tables. Each Start method treats a null table as
    /// having no level and returns null.
    /// </summary>
    public void Reset() {
        campaignLevels = null;
        quickDeathMatchLevels = null;
        quickTeamDeathMatchLevels = null;
        quickDominationLevels = null;
        hostDeathMatchLevels = null;
        hostTeamDeathMatchLevels = null;
        hostDominationLevels = null;
    }
}
