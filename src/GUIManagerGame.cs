using System;
using UnityEngine;

[Serializable]
public class GUIManagerGame : amGUIManager
{
    /// <summary>
    /// Game mode picked in Init: 2 when GamePlayOptions.isDominationGame is set, else 1 when
    /// isTeamDeathmatch is set, else 0; mode 0 uses one shared scoreboard and the other modes use
    /// per-team boards.
    /// </summary>
    private int _gameType;

    /// <summary>
    /// Network role set in Init: 0 for a local game, 1 on the server and 2 on a client of a network
    /// game.
    /// </summary>
    private int _netType;

    private PauseManagerScript _pauseManagerScript;

    /// <summary>
    /// Set by Init so the static GetCamera can reach the instance; the last instance to run Init
    /// wins.
    /// </summary>
    private static GUIManagerGame _object;

    /// <summary>
    /// True once play has begun; local games start with it set, while network games set it in
    /// StartGame or on the first Render after warm-up ends, so the countdown runs once.
    /// </summary>
    private bool _isStarted;

    private int levelNumber;

    public GameObject click;

    private bool _isPause;

    private bool _isGameEnd;

    /// <summary>
    /// Index into the current level's campaign hints; it starts at 0 and moves only through
    /// ShowNextHint and ShowPrevHint.
    /// </summary>
    private int _currentHintId;

    public GUIManagerGame()
    {
    }

    public override void Init()
    {
        _object = this;
        // The ternary picks in order: a domination flag gives 2 even if the team deathmatch flag
        // is also set.
        this._gameType = !GamePlayOptions.isDominationGame ? (!GamePlayOptions.isTeamDeathmatch ? 0 : 1) : 2;
        if (NetworkOptions.isNetworkGame)
        {
            this._netType = !Network.isServer ? 2 : 1;
        }
        else
        {
            this._netType = 0;
            this._isStarted = true;
        }
        Debug.Log("In GUIManager _netType = " + _netType);
        base.Init();
    }

    public override void InitElements()
    {
        // Half the screen height scaled to world units, e.g. SCREEN_HEIGHT 640 with iPhoneMul 1
        // gives 320 * PIXEL_SIZE.
        float topY = (float)((double)((float)amGUIManager.SCREEN_HEIGHT * 0.5f) * amGUIManager.PIXEL_SIZE * amGUIManager.iPhoneMul);
        amGUIElement element = base.GetElement(7);
        int sideOffset = 0;
        int num3 = 0;
        Vector3 topPosition = element.transform.localPosition;
        topPosition.y = topY;
        element.transform.localPosition = topPosition;
        // Only non-iPad screens get a 32 pixel side inset; on iPad sideOffset stays 0, so elements
        // 11 and 12 keep their x.
        if (!amGUIManager.iPad)
        {
            sideOffset = 32;
            num3 = 64;
        }
        else if (!(amGUIManager.SCREEN_HEIGHT >= 700))
        {
            num3 = checked(num3 + 84);
        }
        if (!(amGUIManager.SCREEN_WIDTH >= 900) && !(amGUIManager.SCREEN_WIDTH <= 650))
        {
            num3 = checked(num3 + 24);
        }
        element = base.GetElement(10);
        if (element != null)
        {
            // Element 10 sits 64 pixels below the scaled top edge, e.g. 320 - 64 = 256 when
            // SCREEN_HEIGHT is 640 and iPhoneMul is 1.
            element.rect.y = (float)((double)((float)amGUIManager.SCREEN_HEIGHT * 0.5f) * amGUIManager.iPhoneMul - 64.0);
        }
        element = base.GetElement(11);
        if (element != null)
        {
            // Elements 11 and 12 sit 80 pixels above the scaled bottom edge (-320 + 80 = -240 for
            // a 640 high screen) and are pushed inward from opposite sides by sideOffset.
            element.rect.y = (float)(-((double)((float)amGUIManager.SCREEN_HEIGHT * 0.5f) * amGUIManager.iPhoneMul) + 80.0);
            element.rect.x += sideOffset;
        }
        element = base.GetElement(12);
        if (element != null)
        {
            element.rect.y = (float)(-((double)((float)amGUIManager.SCREEN_HEIGHT * 0.5f) * amGUIManager.iPhoneMul) + 80.0);
            element.rect.x -= sideOffset;
        }
        element = base.GetElement(13);
        if (element != null)
        {
            Vector3 lowerPosition = element.transform.localPosition;
            // Element 13 is placed 160 pixels above the bottom edge, then converted by PIXEL_SIZE
            // because it is positioned through its transform rather than its rect.
            lowerPosition.y = (float)((-((double)((float)amGUIManager.SCREEN_HEIGHT * 0.5f) * amGUIManager.iPhoneMul) + 160.0) * (double)amGUIManager.PIXEL_SIZE);
            element.transform.localPosition = lowerPosition;
        }
        base.InitElements();
        // The pause manager is looked up here, and every pause, resume and exit path below depends
        // on it, so InitElements must run before any of them.
        _pauseManagerScript = (PauseManagerScript)GameObject.Find("PauseManagerScript").GetComponent(typeof(PauseManagerScript));
        levelNumber = GUIManagerMainScene.GetCampaignLevel();
        // A campaign level with at least one hint opens the hint menu frozen; otherwise a local
        // game starts the countdown frozen, and a network game shows the game menu and waits for
        // StartGame or the end of warm-up.
        if (GamePlayOptions.isCampaignGame && checked(CampaignHints.GetLevelHintCount(levelNumber) > 0))
        {
            ActivateHintMenu();
            _pauseManagerScript.PauseGame();
        }
        else if (_netType == 0)
        {
            Debug.Log("Bad Behaviour in InitElements()");
            // StartCoroutine_Auto runs ActivateCountDown up to its first wait, so the pause on the
            // next line lands while the countdown menu is already shown.
            StartCoroutine_Auto(ActivateCountDown());
            _pauseManagerScript.PauseGame();
        }
        else
        {
            ActivateGameMenu();
        }
    }

    public static Camera GetCamera()
    {
        // Throws a NullReferenceException if no instance has run Init yet.
        return _object.camera;
    }

    public override void Click()
    {
        UnityEngine.Object.Instantiate(click);
    }

    /// <summary>
    /// Buttons for pause and resume play the click sound before acting; the others act first. Any
    /// id not listed is ignored.
    /// </summary>
    public override void Click(int elementID, int value)
    {
        switch (elementID)
        {
            case 10:
                Click();
                PauseGame();
                break;
            case 20:
                Click();
                StartCoroutine_Auto(ResumeGame());
                break;
            case 21:
                LeaveGame();
                Click();
                break;
            case 22:
                RestartCampaignLevel();
                Click();
                break;
            case 23:
                NextCampaignLevel();
                Click();
                break;
            case 12:
                StartGame();
                Click();
                break;
            case 11:
                ChangeTeam();
                Click();
                break;
            case 63:
                ShowPrevHint();
                Click();
                break;
            case 62:
                ShowNextHint();
                Click();
                break;
        }
    }

    public override void PauseGame()
    {
        // Mode 0 uses menu 2 with elements 32, 33, 35 and 37, while team modes use menu 1 with 30,
        // 31, 34 and 36; only 33 or 31 is shown while paused, and EndGame flips the same sets for
        // results.
        if (_gameType == 0)
        {
            Screen.showCursor = true;
            ActivateMenu(2);
            Active.SetRecursive(GetElement(32), false);
            Active.SetRecursive(GetElement(33), true);
            Active.SetRecursive(GetElement(35), false);
            Active.SetRecursive(GetElement(37), false);
        }
        else
        {
            Screen.showCursor = true;
            ActivateMenu(1);
            Active.SetRecursive(GetElement(30), false);
            Active.SetRecursive(GetElement(31), true);
            Active.SetRecursive(GetElement(34), false);
            Active.SetRecursive(GetElement(36), false);
        }
        // Fills the scoreboard with banner case 0, the one neither won nor lost.
        UpdateStatistic(0);
        // Only a local game is frozen through the pause manager; in a network game the pause
        // manager is left alone and just the DualJoysticks object is deactivated.
        if (_netType == 0)
        {
            _pauseManagerScript.PauseGame();
        }
        else
        {
            Active.SetRecursive(_pauseManagerScript.DualJoysticks, false);
        }
        _isPause = true;
    }

    /// <summary>
    /// Being an iterator, this does nothing unless started as a coroutine, as Click and
    /// DeactivateCountDown do. A local game waits 0.2 seconds after the game menu appears before
    /// unfreezing, and _isPause is cleared only after that wait.
    /// </summary>
    public override System.Collections.IEnumerator ResumeGame()
    {
        ActivateGameMenu();
        if (_netType == 0)
        {
            yield return new WaitForSeconds(0.2f);
            _pauseManagerScript.ResumeGame();
        }
        else
        {
            Active.SetRecursive(_pauseManagerScript.DualJoysticks, true);
        }
        _isPause = false;
    }

    public override void RestartCampaignLevel()
    {
        ActivateLoading();
        int campaignLevel = GUIManagerMainScene.GetCampaignLevel();
        // Reloads the level number currently stored in GUIManagerMainScene; the returned operation
        // is only printed.
        AsyncOperation asyncOperation = GameManager.StartCampaign(campaignLevel);
        print("level to load = " + campaignLevel + " : " + asyncOperation);
    }

    public override void NextCampaignLevel()
    {
        ActivateLoading();
        // The incremented level is stored before loading, so a later restart reloads it, e.g.
        // finishing level 5 stores and starts level 6.
        int campaignLevel = checked(GUIManagerMainScene.GetCampaignLevel() + 1);
        GUIManagerMainScene.SetCampaignLevel(campaignLevel);
        GameManager.StartCampaign(campaignLevel);
    }

    public override void LeaveGame()
    {
        Screen.showCursor = true;
        ActivateLoading();
        // A local game exits through the pause manager, while the server (1) and a client (2)
        // disconnect through the scene's UDPConnectionGUI.
        if (_netType == 0)
        {
            _pauseManagerScript.ExitGame();
        }
        else if (checked(_netType < 3))
        {
            UDPConnectionGUI connectionGUI = (UDPConnectionGUI)UnityEngine.Object.FindObjectOfType(typeof(UDPConnectionGUI));
            connectionGUI.DisconnectFromGame();
        }
    }

    public override void StartGame()
    {
        // Hides elements 11 to 13 and shows element 14, the same state ActivateGameMenu sets once
        // _isStarted is true, so later returns to the game menu keep it.
        Active.Set(GetElement(11), false);
        Active.Set(GetElement(12), false);
        Active.Set(GetElement(13), false);
        Active.Set(GetElement(14), true);
        StartCoroutine_Auto(ActivateCountDown());
        // Setting the flag here keeps Render from starting a second countdown when warm-up ends.
        _isStarted = true;
        if (NetworkOptions.isNetworkGame)
        {
            UDPConnectionGUI connectionGUI = (UDPConnectionGUI)UnityEngine.Object.FindObjectOfType(typeof(UDPConnectionGUI));
            // Stops broadcasting the game, then asks every peer, this one included, to run
            // StartNetworkGame.
            connectionGUI.StopBroadcast();
            NetworkLevelLoad networkLevelLoad = (NetworkLevelLoad)UnityEngine.Object.FindObjectOfType(typeof(NetworkLevelLoad));
            NetworkView networkView = (NetworkView)networkLevelLoad.GetComponent(typeof(NetworkView));
            networkView.RPC("StartNetworkGame", RPCMode.All);
        }
    }

    public override void ChangeTeam()
    {
        int previousTeam = GamePlayOptions.playerTeamNumber;
        // Toggles between 1 and -1; any value other than 1, including 0, becomes 1.
        GamePlayOptions.playerTeamNumber = ((previousTeam == 1) ? (-1) : 1);
        if (NetworkOptions.isNetworkGame)
        {
            NetworkLevelLoad networkLevelLoad = (NetworkLevelLoad)UnityEngine.Object.FindObjectOfType(typeof(NetworkLevelLoad));
            NetworkView networkView = (NetworkView)networkLevelLoad.GetComponent(typeof(NetworkView));
            // Sends both the old and the new team to all peers.
            networkView.RPC("SetPlayersTeamsForServer", RPCMode.All, previousTeam, GamePlayOptions.playerTeamNumber);
        }
        // After the team number changes, the halo on the player's warBall and element 7 are
        // updated to the new team, in both local and network games.
        NetPlayerRelativeControl netPlayerRelativeControl = (NetPlayerRelativeControl)UnityEngine.Object.FindObjectOfType(typeof(NetPlayerRelativeControl));
        RigidAssign rigidAssign = (RigidAssign)netPlayerRelativeControl.warBall.gameObject.GetComponent(typeof(RigidAssign));
        rigidAssign.SetHaloToTeam(GamePlayOptions.playerTeamNumber);
        GameElements gameElements = (GameElements)GetElement(7);
        gameElements.ChangeTeam(GamePlayOptions.playerTeamNumber);
    }

    public override void EndGame(bool isPlayerWon)
    {
        _isGameEnd = true;
        // On campaign level 31 only menu 4 is shown and the method returns without filling the
        // scoreboard.
        if (GamePlayOptions.isCampaignGame && GUIManagerMainScene.GetCampaignLevel() == 31)
        {
            ActivateMenu(4);
            return;
        }
        if (_gameType == 0)
        {
            Screen.showCursor = true;
            ActivateMenu(2);
            Screen.showCursor = true;
            // Outside the campaign the plain end screen element is shown; in the campaign the win
            // element or the loss element is shown depending on isPlayerWon, and the pause element
            // is hidden.
            Active.SetRecursive(GetElement(32), !GamePlayOptions.isCampaignGame);
            Active.SetRecursive(GetElement(33), false);
            Active.SetRecursive(GetElement(35), GamePlayOptions.isCampaignGame && isPlayerWon);
            Active.SetRecursive(GetElement(37), GamePlayOptions.isCampaignGame && !isPlayerWon);
        }
        else
        {
            Screen.showCursor = true;
            ActivateMenu(1);
            Active.SetRecursive(GetElement(30), !GamePlayOptions.isCampaignGame);
            Active.SetRecursive(GetElement(31), false);
            Active.SetRecursive(GetElement(34), GamePlayOptions.isCampaignGame && isPlayerWon);
            Active.SetRecursive(GetElement(36), GamePlayOptions.isCampaignGame && !isPlayerWon);
        }
        // Maps the result to banner case 1 for a win and 2 for a loss.
        UpdateStatistic(isPlayerWon ? 1 : 2);
    }

    /// <summary>
    /// Selection sort by points in descending order that applies each swap to both arrays, so names
    /// stay paired with their points; points must be at least as long as names. With a strict
    /// comparison the first of equal scores stays ahead, e.g. [3, 7, 5] becomes [7, 5, 3]. Arrays
    /// of length 0 or 1 are left as they are.
    /// </summary>
    private static void SortStatistic(string[] names, int[] points)
    {
        for (int i = 0; i < checked(names.Length - 1); i = checked(i + 1))
        {
            int maxIndex = i;
            int j = checked(i + 1);
            while (j < names.Length)
            {
                if (points[j] > points[maxIndex])
                {
                    maxIndex = j;
                }
                j = checked(j + 1);
            }
            int swappedPoints = points[i];
            points[i] = points[maxIndex];
            points[maxIndex] = swappedPoints;
            string swappedName = names[i];
            names[i] = names[maxIndex];
            names[maxIndex] = swappedName;
        }
    }

    /// <summary>
    /// isPlayerWon is a case number, not a flag: 0 while paused, 1 for a win and 2 for a loss, each
    /// choosing a different banner region.
    /// </summary>
    private void UpdateStatistic(int isPlayerWon)
    {
        string text = string.Empty;
        amGUIPictire resultBanner = null;
        if (_gameType == 0)
        {
            string[] players = GameSingleton.GetPlayers();
            int[] frags = GameSingleton.GetFrags();
            // Sorting happens in place on the arrays that GameSingleton returned, before the rows
            // are built.
            SortStatistic(players, frags);
            amGUILabel namesLabel = (amGUILabel)GetElement(52);
            amGUILabel fragsLabel = (amGUILabel)GetElement(53);
            string fragsText = string.Empty;
            int i = 0;
            while (i < players.Length)
            {
                // The first rank is written as " 1" and later ranks as plain numbers, one row per
                // line, e.g. " 1. A\n2. B\n".
                text = text + ((i != 0 ? checked(i + 1).ToString() : " 1") + ". " + players[i] + "\n");
                // The "00" format pads to two digits, e.g. 7 becomes "07", while 123 stays "123".
                fragsText = fragsText + (" " + frags[i].ToString("00") + "\n");
                i = checked(i + 1);
            }
            resultBanner = (amGUIPictire)GetElement(56);
            switch (isPlayerWon)
            {
                case 0:
                    resultBanner.SetUV(new Rect(512f, 384f, 512f, 96f));
                    break;
                case 1:
                    resultBanner.SetUV(new Rect(512f, 288f, 512f, 96f));
                    break;
                case 2:
                    resultBanner.SetUV(new Rect(512f, 192f, 512f, 96f));
                    break;
            }
            namesLabel.SetText(text);
            fragsLabel.SetText(fragsText);
            return;
        }
        // Team modes sort team 1 and team -1 on their own and fill separate name and score labels.
        string[] team1Players = GameSingleton.GetPlayers(1);
        int[] team1Frags = GameSingleton.GetFrags(1);
        SortStatistic(team1Players, team1Frags);
        string[] teamMinus1Players = GameSingleton.GetPlayers(-1);
        int[] teamMinus1Frags = GameSingleton.GetFrags(-1);
        SortStatistic(teamMinus1Players, teamMinus1Frags);
        amGUILabel team1NamesLabel = (amGUILabel)GetElement(50);
        amGUILabel teamMinus1NamesLabel = (amGUILabel)GetElement(51);
        amGUILabel team1ScoreLabel = (amGUILabel)GetElement(54);
        amGUILabel teamMinus1ScoreLabel = (amGUILabel)GetElement(55);
        resultBanner = (amGUIPictire)GetElement(57);
        switch (isPlayerWon)
        {
            case 0:
                resultBanner.SetUV(new Rect(512f, 384f, 512f, 96f));
                break;
            case 1:
                resultBanner.SetUV(new Rect(512f, 96f, 512f, 96f));
                break;
            case 2:
                resultBanner.SetUV(new Rect(512f, 0f, 512f, 96f));
                break;
        }
        team1NamesLabel.height = 50;
        teamMinus1NamesLabel.height = 50;
        // Team deathmatch (mode 1) formats team scores as a space and two digits, e.g. 5 becomes "
        // 05"; domination pads to three digits, e.g. "005".
        team1ScoreLabel.SetText(GameSingleton.GetTeamFrags(1).ToString((_gameType != 1) ? "000" : " 00"));
        teamMinus1ScoreLabel.SetText(GameSingleton.GetTeamFrags(-1).ToString((_gameType != 1) ? "000" : " 00"));
        int j = 0;
        while (j < team1Players.Length)
        {
            text = text + ((j != 0 ? checked(j + 1).ToString() : " 1") + ". " + team1Players[j] + "\n");
            j = checked(j + 1);
        }
        team1NamesLabel.SetText(text);
        // The shared text buffer is reset so the team -1 list does not repeat the team 1 rows.
        text = string.Empty;
        int k = 0;
        while (k < teamMinus1Players.Length)
        {
            text = text + ((k != 0 ? checked(k + 1).ToString() : " 1") + ". " + teamMinus1Players[k] + "\n");
            k = checked(k + 1);
        }
        teamMinus1NamesLabel.SetText(text);
        // When the player is on team -1, the grandparent panels of the two name labels are moved
        // to x 3.7 and -3.7; on any other team both go back to x 0.
        if (GamePlayOptions.playerTeamNumber < 0)
        {
            Vector3 team1Panel = team1NamesLabel.transform.parent.parent.localPosition;
            team1Panel.x = 3.7f;
            team1NamesLabel.transform.parent.parent.localPosition = team1Panel;
            Vector3 teamMinus1Panel = teamMinus1NamesLabel.transform.parent.parent.localPosition;
            teamMinus1Panel.x = -3.7f;
            teamMinus1NamesLabel.transform.parent.parent.localPosition = teamMinus1Panel;
        }
        else
        {
            Vector3 teamMinus1Panel = teamMinus1NamesLabel.transform.parent.parent.localPosition;
            teamMinus1Panel.x = 0;
            teamMinus1NamesLabel.transform.parent.parent.localPosition = teamMinus1Panel;
            Vector3 team1Panel = team1NamesLabel.transform.parent.parent.localPosition;
            team1Panel.x = 0;
            team1NamesLabel.transform.parent.parent.localPosition = team1Panel;
        }
    }

    public override void Render(float deltaTime)
    {
        // Runs once per network game: the flag is set before the countdown starts, so later frames
        // skip this branch.
        if (NetworkOptions.isNetworkGame && !NetworkOptions.inWarmUp && !_isStarted)
        {
            _isStarted = true;
            Debug.Log("Bad behaviour in Render()");
            StartCoroutine_Auto(ActivateCountDown());
        }
        base.Render(deltaTime);
        // Escape is ignored while element 5 exists and is active, or while element 28 or element 3
        // is active.
        if (!Input.GetKeyDown(KeyCode.Escape) || ((bool)GetElement(5) && GetElement(5).gameObject.active) || GetElement(28).gameObject.active || GetElement(3).gameObject.active)
        {
            return;
        }
        // The priority is game over, then paused, then playing; the ids 21, 20 and 10 match the
        // leave, resume and pause cases of the two argument Click.
        if (_isGameEnd)
        {
            Screen.showCursor = true;
            Click(21);
        }
        else if (_isPause)
        {
            Click(20);
        }
        else
        {
            Click(10);
        }
    }

    private void ActivateGameMenu()
    {
        ActivateMenu(0);
        // Once play has started, the start, team and element 13 controls are hidden and element 14
        // is shown if it exists; before that only element 14 is hidden.
        if (_isStarted)
        {
            Active.Set(GetElement(11), false);
            Active.Set(GetElement(12), false);
            amGUIElement element = GetElement(14);
            if ((bool)element)
            {
                Active.Set(element, true);
            }
            Active.Set(GetElement(13), false);
        }
        else
        {
            Active.Set(GetElement(14), false);
        }
        // Element 12 triggers StartGame through Click, so a client (_netType 2) never sees it.
        if (_netType == 2 || _netType == 4)
        {
            Active.Set(GetElement(12), false);
        }
        // Element 11 triggers ChangeTeam through Click, so it stays hidden in mode 0.
        if (_gameType == 0)
        {
            Active.Set(GetElement(11), false);
        }
    }

    private System.Collections.IEnumerator ActivateCountDown()
    {
        print("countdown");
        ActivateMenu(5);
        // Network games are frozen only for the countdown itself; a local game has already been
        // frozen by its caller.
        if (_netType != 0)
        {
            _pauseManagerScript.PauseGame();
        }
        // After three seconds DeactivateCountDown unfreezes a network game, and ResumeGame then
        // adds the 0.2 second delay for a local one.
        yield return new WaitForSeconds(3f);
        DeactivateCountDown();
    }

    private void ActivateLoading()
    {
        Screen.showCursor = true;
        ActivateMenu(28);
    }

    private void DeactivateCountDown()
    {
        if (_netType != 0)
        {
            _pauseManagerScript.ResumeGame();
        }
        StartCoroutine_Auto(ResumeGame());
    }

    private void ActivateHintMenu()
    {
        ActivateMenu(3);
        UpdateHint();
    }

    private void UpdateHint()
    {
        amGUIHintIcon hintIcon = (amGUIHintIcon)GetElement(61);
        amGUILabel captionLabel = (amGUILabel)GetElement(60);
        amGUILabel contentLabel = (amGUILabel)GetElement(64);
        hintIcon.SetIcon(CampaignHints.GetHintIconId(levelNumber, _currentHintId));
        captionLabel.SetText(CampaignHints.GetHintCaption(levelNumber, _currentHintId));
        contentLabel.SetText(CampaignHints.GetHintContent(levelNumber, _currentHintId));
        amGUIButtonColor prevButton = (amGUIButtonColor)GetElement(63);
        amGUIButtonColor nextButton = (amGUIButtonColor)GetElement(62);
        // Button visibility keeps the index in range: prev is hidden at 0 and next at the last
        // hint, e.g. with three hints next is hidden at index 2, and with one hint both are
        // hidden.
        if (_currentHintId <= 0)
        {
            Active.Set(prevButton, false);
        }
        else
        {
            Active.Set(prevButton, true);
        }
        if (_currentHintId >= checked(CampaignHints.GetLevelHintCount(levelNumber) - 1))
        {
            Active.Set(nextButton, false);
        }
        else
        {
            Active.Set(nextButton, true);
        }
        amGUIPictire hintPicture = (amGUIPictire)GetElement(666);
        // Element 666 shows one texture region for the first hint and another for all later hints.
        if (_currentHintId == 0)
        {
            hintPicture.SetUV(new Rect(674f, 468f, 266f, 44f));
        }
        else
        {
            hintPicture.SetUV(new Rect(674f, 424f, 266f, 44f));
        }
    }

    private void ShowNextHint()
    {
        // No bounds check here; the index stays in range only because UpdateHint hides the next
        // button at the last hint.
        _currentHintId = checked(_currentHintId + 1);
        UpdateHint();
    }

    private void ShowPrevHint()
    {
        // Likewise relies on the prev button being hidden at index 0.
        _currentHintId = checked(_currentHintId - 1);
        UpdateHint();
    }

    public override void Main()
    {
    }
}
