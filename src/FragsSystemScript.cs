/*
 * Keeps a match's clock and the two scores shown on the HUD bars, and ends the match once time
 * runs out or the leading score reaches its limit. Start decides whether the match is endless,
 * starts the clock for local games and schedules UpdateFrags every second. The clock is a
 * repeating invoke of UpdateTimer, which counts down from GamePlayOptions.gameTimeAmount, or
 * UpdateTimerUp, which counts up from zero; a pause stops it and ResumeTimerAfterPause restarts
 * it. UpdateFrags reads scores from network data, AI teams, enemies or the domination manager,
 * depending on the mode, and stores them in leftValue and rightValue. When the match is over it
 * calls EndGame, which decides the win and passes it to CalculatePointsIfWin for scoring and
 * saving.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class FragsSystemScript : MonoBehaviour
{
    /// <summary>
    /// In local games other than domination, UpdateFrags only recomputes scores while this is true
    /// and then clears it.
    /// </summary>
    public bool updateFragGUI;
    public bool timeExpired;
    /// <summary>
    /// Last scores read by UpdateFrags; EndGame compares them with the leading value to decide the
    /// win.
    /// </summary>
    public float leftValue;
    public float rightValue;
    public bool isOnPause;
    NetCommonDatas NCD;
    DominationManager DomManager;
    AIManager AIM;
    /// <summary>
    /// Set by EndGame so that later UpdateFrags ticks cannot end the match a second time.
    /// </summary>
    bool alreadyEndGame;
    bool isInfinityGame;
    BallHealthSystem playerHealthSystem;
    /// <summary>
    /// Seconds left when counting down, or seconds elapsed when counting up.
    /// </summary>
    float timerAmount;
    public virtual void ResumeTimerAfterPause()
    {
        isOnPause = false;

        if (GamePlayOptions.gameTimeAmount > 1)
        {
            // Cancelling first stops a second repeating invoke of the same tick from stacking up;
            // the gameTimeAmount > 1 test matches StartGameTimer.
            CancelInvoke("UpdateTimer");
            InvokeRepeating("UpdateTimer", 1, 1);
        }
        else
        {
            CancelInvoke("UpdateTimerUp");
            InvokeRepeating("UpdateTimerUp", 1, 1);
        }
    }

    public virtual void UpdateTimerUp()
    {
        // A tick that finds the game paused cancels its own repeat rather than counting, so the
        // clock freezes until ResumeTimerAfterPause.
        if (isOnPause)
            CancelInvoke("UpdateTimerUp");
        else
        {
            timerAmount += 1.0f;
            GameElements.@object.SetTime(timerAmount);
        }

    }

    public virtual void UpdateTimer()
    {
        if (isOnPause)
            CancelInvoke("UpdateTimer");
        else if (timeExpired)
            CancelInvoke("UpdateTimer");
        else
        {
            timerAmount -= 1.0f;
            // The -0.5 threshold lets zero show for one tick before expiry: from 3 the display
            // reads 2, 1, 0, and on the next tick -1 cancels the invoke and calls TimeExpired.
            if (timerAmount > -0.5f)
            {
                GameElements.@object.SetTime(timerAmount);
            }
            else
            {
                CancelInvoke("UpdateTimer");
                TimeExpired();
            }
        }
    }

    public virtual void TimeExpired()
    {
        // Setting updateFragGUI makes the immediate UpdateFrags call recompute local scores and
        // reach the end check, where timeExpired forces EndGame.
        timeExpired = true;
        updateFragGUI = true;
        Debug.Log("In FragsSystemScript TimeExpired()");
        UpdateFrags();
    }

    public virtual void StartGameTimer()
    {
        // A gameTimeAmount of 1 or less counts up with no limit; for example, 1 counts up even
        // though Start does not treat it as an endless game.
        if (GamePlayOptions.gameTimeAmount > 1)
        {
            timerAmount = GamePlayOptions.gameTimeAmount;

            Debug.Log("In StartGameTimer() timerAmount=" + timerAmount);
            GameElements.@object.SetTime(timerAmount);
            // The first tick comes after 4 seconds in network games and after 1 second otherwise.
            InvokeRepeating("UpdateTimer", NetworkOptions.isNetworkGame ? 4.0f : 1.0f, 1.0f);
        }
        else
        {
            timerAmount = 0;
            InvokeRepeating("UpdateTimerUp", NetworkOptions.isNetworkGame ? 4.0f : 1.0f, 1.0f);
        }
    }

    // Use this for initialization
    public virtual void Start()
    {
        alreadyEndGame = false;
        timeExpired = false;
        // A game is endless only with no time limit and no score target for its mode; UpdateFrags
        // then never calls EndGame.
        isInfinityGame = GamePlayOptions.gameTimeAmount < 1 && ( (!GamePlayOptions.isDominationGame && GamePlayOptions.countOfFragsToEndLevel == 0)
            || (GamePlayOptions.isDominationGame && GamePlayOptions.targetDominationPoints < 1));
        Debug.Log("isInfinityGame = " + isInfinityGame);

        AIM = (AIManager)FindObjectOfType(typeof(AIManager));

        if (!NetworkOptions.isNetworkGame)
            StartGameTimer();

        // Scores are polled every second, starting one second after Start.
        InvokeRepeating("UpdateFrags", 1.0f, 1.0f);
    }

    public virtual void EndGame(float maxFragsCount)
    {
        alreadyEndGame = true;

        // The finish sound is played by spawning its prefab at the world origin.
        Instantiate(GameSingleton.SM.missionFinishSound, Vector3.zero, Quaternion.identity);

        // Requires a scene object named PauseManagerScript with that component.
        PauseManagerScript pmScript = (PauseManagerScript)GameObject.Find("PauseManagerScript").GetComponent(typeof(PauseManagerScript));

        bool iWin = false;
        Debug.Log("In FSS EndGame() maxFragsCount=" + maxFragsCount + "; leftValue=" + leftValue + "; rightValue=" + rightValue);
        if (GamePlayOptions.isTeamDeathmatch || GamePlayOptions.isDominationGame)
        {
            // In team modes a tie never wins. Team 1 needs leftValue to be both the maximum and
            // strictly higher, while team -1 needs the same of rightValue.
            iWin = (GamePlayOptions.playerTeamNumber == 1 && maxFragsCount == leftValue && leftValue > rightValue)
                || (GamePlayOptions.playerTeamNumber == -1 && maxFragsCount == rightValue && leftValue < rightValue);
        }
        else
            iWin = maxFragsCount == leftValue && leftValue > rightValue;
        // Points are calculated and saved before the pause manager is told the result.
        CalculatePointsIfWin(iWin);
 
        pmScript.EndGame(iWin);
    }

    public virtual void CalculatePointsIfWin(bool iWin)
    {
        // Outside network and campaign games both stay 0, so the place bonus below is skipped.
        int myPlace=0;
        int maxPlace=0;
        if (NetworkOptions.isNetworkGame)
        {
            if(NCD == null)
                NCD = (NetCommonDatas)FindObjectOfType(typeof(NetCommonDatas));
            myPlace = NCD.myPlace;
            maxPlace = NCD.maxPlace;
        }
        else if (GamePlayOptions.isCampaignGame)
        {
            var ballHealthSystems = (BallHealthSystem[])FindObjectsOfType(typeof(BallHealthSystem));

            BallHealthSystem tmp = null;
            // Bubble sort over Length passes that moves the higher frag counts to the front,
            // giving descending order.
            for (int j = 0; j < ballHealthSystems.Length; j++)
            {
                for (int i = ballHealthSystems.Length - 1; i > 0; i--)
                {
                    if (ballHealthSystems[i].fragCount > ballHealthSystems[i - 1].fragCount)
                    {
                        tmp = ballHealthSystems[i];
                        ballHealthSystems[i] = ballHealthSystems[i - 1];
                        ballHealthSystems[i - 1] = tmp;
                    }
                }
            }
            for (int i = 0; i < ballHealthSystems.Length; i++)
                Debug.Log(i + " : " + ballHealthSystems[i].fragCount);

            BallHealthSystem playerBHSystem = (BallHealthSystem)GameObject.FindWithTag("Player").GetComponent(typeof(BallHealthSystem));
            // In team modes only the player's own team is ranked, and the sorted order is kept.
            if (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch)
            {
                //divide ballHealthSystems by Teams and check playersTeam only
                var tmpBalls = new Array();
                for (int i = 0; i < ballHealthSystems.Length; i++)
                {
                    tmp = ballHealthSystems[i];
                    if (tmp.teamNumber == playerBHSystem.teamNumber)
                        tmpBalls.Add(tmp);
                }
                ballHealthSystems = (BallHealthSystem[])tmpBalls.ToBuiltin(typeof(BallHealthSystem));
            }

            int[] playerPlaces = new int[ballHealthSystems.Length];
            for (int i = 0; i < playerPlaces.Length; i++)
                playerPlaces[i] = 1;

            // Dense ranking in which tied counts share a place: frags 5, 5, 3 give places 1, 1, 2
            // and a maxPlace of 2. The start value of 10000 gives the first entry place 1.
            maxPlace = 0;
            int fragCount = 10000;
            for (int i = 0; i < ballHealthSystems.Length; i++)
            {
                if (ballHealthSystems[i].fragCount < fragCount)
                    maxPlace++;
                if (ballHealthSystems[i].gameObject == playerBHSystem.gameObject)
                    myPlace = maxPlace;
                fragCount = ballHealthSystems[i].fragCount;
            }
        }

        // The last place gets no bonus, so a lone ranked entry, which is both place 1 and
        // maxPlace, earns nothing. Places beyond 3 add 0.
        if (myPlace != maxPlace)
        {
            int onNewScore = 0;
            switch (myPlace)
            {
               case 1:
                    onNewScore = (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch) ? (iWin ? 30000 : 0) : 30000;
                    break;
                case 2:
                    onNewScore = (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch) ? (iWin ? 20000 : 0) : 20000;
                    break;
                case 3:
                    // Third place gets 15000 on a team win but 10000 in free-for-all.
                    onNewScore = (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch) ? (iWin ? 15000 : 0) : 10000;
                    break;
            }
            GamePlayOptions.currentGamePoints += onNewScore;
        }
        GAME_MODS gameMode;
        if (GamePlayOptions.isDominationGame)
            gameMode = GAME_MODS.DOM;
        else if (GamePlayOptions.isTeamDeathmatch)
            gameMode = GAME_MODS.TDM;
        else
            gameMode = GAME_MODS.DM;

        DatabaseCell dbCell=null;

        if (NetworkOptions.isNetworkGame)
        {
            // The player's network cell is overwritten with their ID, name and the stored
            // multiplayer points plus this match's points. It is then saved, submitted and
            // uploaded only if score sharing is on.
            int myPos = GamePlayOptions.database.GetMyNetworkPosition();
            dbCell = GamePlayOptions.database.GetNetworkCellAtIndex(myPos);

            dbCell.playerID = DatabaseInterface.UID;
            dbCell.points = PlayerProgressIronWars.GetScoreValue(SCORECODES.MULTIPLAYER_POINTS) + GamePlayOptions.currentGamePoints;
            dbCell.playerName = GUIManagerMainScene.GetPlayerName();

            GamePlayOptions.database.SaveNetwork(dbCell);
            PlayerProgressIronWars.SubmitNetwork(dbCell.points);
            if(GUIManagerMainScene.GetScoreSharing())
                GameSingleton.NM.SaveToDBNetResult(dbCell.points, DatabaseInterface.UID, GUIManagerMainScene.GetPlayerName(), gameMode);
        }
        else if (GamePlayOptions.isCampaignGame)
        {
            // Campaign results are saved as a new cell keyed by the current level number.
            dbCell = new DatabaseCell(GamePlayOptions.currentCampaignLevelNumber, GamePlayOptions.currentGamePoints, DatabaseInterface.UID, gameMode, GUIManagerMainScene.GetPlayerName());
            GamePlayOptions.database.SaveCampaign(dbCell);
            PlayerProgressIronWars.SubmitCampaign(dbCell.points);
        }
    }

    /// <summary>
    /// The parameters hide the fields of the same name, so this only draws and never changes
    /// leftValue or rightValue.
    /// </summary>
    public virtual void SetGUIFragsOrPoints(float leftValue, float rightValue)
    {
        if (GamePlayOptions.isDominationGame)
        {
            // Each bar gets the floored value and a fill ratio of value over target, or 0 when
            // there is no target; for example, 7 frags against a limit of 20 gives 7 and 0.35.
            GameElements.@object.SetLeftBar(Mathf.FloorToInt(leftValue), (GamePlayOptions.targetDominationPoints >= 1) ? leftValue / GamePlayOptions.targetDominationPoints : 0);
            GameElements.@object.SetRightBar(Mathf.FloorToInt(rightValue), (GamePlayOptions.targetDominationPoints >= 1) ? rightValue / GamePlayOptions.targetDominationPoints : 0);
        }
        else
        {
            GameElements.@object.SetLeftBar(Mathf.FloorToInt(leftValue), (GamePlayOptions.countOfFragsToEndLevel != 0) ? leftValue / GamePlayOptions.countOfFragsToEndLevel : 0);
            GameElements.@object.SetRightBar(Mathf.FloorToInt(rightValue), (GamePlayOptions.countOfFragsToEndLevel != 0) ? rightValue / GamePlayOptions.countOfFragsToEndLevel : 0);
        }

    }

    public virtual void UpdateFrags()
    {
        float maxFragsOrPointsCount = 0;
        if (!GamePlayOptions.isDominationGame)
        {
            if (NetworkOptions.isNetworkGame)
            {
                // The first tick only looks up NetCommonDatas and returns; scores are read from
                // the next tick on.
                if (NCD == null)
                {
                    NCD = (NetCommonDatas)FindObjectOfType(typeof(NetCommonDatas));
                    return;
                }
                // Values and bars change only when new network frag data is flagged, and the flag
                // is cleared after use.
                if (NCD.fragsUpdated)
                {
                    leftValue = NCD.myFrags;
                    if (GamePlayOptions.isTeamDeathmatch)
                    {
                        SetGUIFragsOrPoints(NCD.myFrags, NCD.maxFrags);
                        rightValue = NCD.maxFrags;
                    }
                    else
                    {
                        // In free-for-all the right bar shows the top frag count, or preMaxFrags
                        // when the player holds the top count.
                        SetGUIFragsOrPoints(NCD.myFrags, (NCD.myFrags != NCD.maxFrags) ? NCD.maxFrags : NCD.preMaxFrags);
                        rightValue = (NCD.myFrags != NCD.maxFrags) ? NCD.maxFrags : NCD.preMaxFrags;
                    }
                    NCD.fragsUpdated = false;
                }

                // Computed on every tick, including ticks with no new data, so the end check
                // always uses the latest network values.
                maxFragsOrPointsCount = Mathf.Max(NCD.maxFrags, NCD.myFrags);
            }
            else
            {
                // Without the flag the method returns before the end check, so local matches can
                // only end on ticks where the flag was set.
                if (!updateFragGUI)
                    return;
                updateFragGUI = false;
                
                if (GamePlayOptions.isTeamDeathmatch)
                {
                    BallHealthSystem ballHealth = null;
                    var trs = new Transform[0];

                    int tmpLeftValue = 0, tmpRightValue = 0;
                    // Frags of team -1 are summed into the left value and those of team 1 into the
                    // right.
                    trs = AIM.getTargetsObjectsForTeam(-1);
                    foreach (Transform tr in trs)
                    {
                        ballHealth = (BallHealthSystem)tr.gameObject.GetComponent(typeof(BallHealthSystem));
                        tmpLeftValue += ballHealth.fragCount;
                    }
                    trs = AIM.getTargetsObjectsForTeam(1);
                    foreach (Transform tr in trs)
                    {
                        ballHealth = (BallHealthSystem)tr.gameObject.GetComponent(typeof(BallHealthSystem));
                        tmpRightValue += ballHealth.fragCount;
                    }
                    SetGUIFragsOrPoints(tmpLeftValue, tmpRightValue);
                    leftValue = tmpLeftValue;
                    rightValue = tmpRightValue;

                    maxFragsOrPointsCount = Mathf.Max(tmpLeftValue, tmpRightValue);
                }
                else
                {
                    if (playerHealthSystem == null)
                    {
                        // The player's health system is cached; if the tagged player has none,
                        // this tick is skipped.
                        playerHealthSystem = (BallHealthSystem)GameObject.FindWithTag("Player").GetComponent(typeof(BallHealthSystem));
                        if (playerHealthSystem == null)
                            return;
                    }

                    int tmpLeftValue = playerHealthSystem.fragCount;
                    int tmpRightValue = 0;
                    var gos = new GameObject[0];
                    gos = GameSingleton.AIM.getEnemysArray();
                    BallHealthSystem ballHealth = null;
                    foreach(var tmpGO in gos)
                    {
                        ballHealth = (BallHealthSystem)tmpGO.GetComponent(typeof(BallHealthSystem));
                        // The right value is the highest enemy frag count, starting from 0 when
                        // there are no enemies.
                        if (ballHealth.fragCount > tmpRightValue)
                            tmpRightValue = ballHealth.fragCount;
                    }
                    
                    SetGUIFragsOrPoints(tmpLeftValue, tmpRightValue);
                    leftValue = tmpLeftValue;
                    rightValue = tmpRightValue;

                    maxFragsOrPointsCount = Mathf.Max(leftValue, rightValue);
                }
            }
        }
        else
        {
            if (DomManager == null)
            {
                // The tick that finds the manager shows nothing and leaves the maximum at 0, so
                // only time expiry can end the match on that tick.
                DomManager = (DominationManager)FindObjectOfType(typeof(DominationManager));
            }
            else
            {
                // Red team points go on the left bar and blue team points on the right.
                SetGUIFragsOrPoints(DomManager.redTeamPoints, DomManager.blueTeamPoints);
                leftValue = DomManager.redTeamPoints;
                rightValue = DomManager.blueTeamPoints;

                maxFragsOrPointsCount = Mathf.Max(leftValue, rightValue);
            }
        }
        // Time expiry ends the match whatever the score. Otherwise the leading value must reach
        // the frag limit, or for domination a target of 1 or more.
        if (!isInfinityGame && !alreadyEndGame)
            if (timeExpired || ((!GamePlayOptions.isDominationGame && GamePlayOptions.countOfFragsToEndLevel != 0 && maxFragsOrPointsCount >= GamePlayOptions.countOfFragsToEndLevel) || (GamePlayOptions.isDominationGame && GamePlayOptions.targetDominationPoints >= 1 && maxFragsOrPointsCount >= GamePlayOptions.targetDominationPoints)))
                EndGame(maxFragsOrPointsCount);
        return;
    }
}
