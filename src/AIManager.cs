/*
 * Sets up a round of bots around the player and keeps the shared static target lists that bot
 * targeting reads. Start runs once and spawns the bots. In domination and team-deathmatch games it
 * assigns teams; otherwise it scatters bots over respawn points. Each bot gets a complexity and a
 * name through CommonBotInitialization. Start then gathers teleports and builds targetsObjects
 * through refreshTargetObjects, and a frame later starts DominationMainLoop or MainLoop. Team
 * numbers are 1 for red, -1 for blue and 0 for no team; the two search methods map 1 to the blue
 * list, -1 to the red list and 0 to every target, and the static arrays hold data only after Start
 * has filled them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AIManager : BaseAIManager
{
    #region UNITY_VISIBLE_VARS

    /// <summary>
    /// Activated recursively in Start only when the game is a domination game.
    /// </summary>
    public GameObject DominationObject;

    public int[] fragCounts;

    #endregion

    #region PUBLIC_HELPERS_VARS

    // массив всех объектов, которые может разглядеть бот, включая игрока
    public static Transform[] targetsObjects;

    // объект игрока
    public static Transform playerTransform;

    // массив игроков красной команды
    public static UnityScript.Lang.Array redPlayers;

    // массив игроков синей команды
    public static UnityScript.Lang.Array bluePlayers;

    // эти массивы  помогают при поиске целей игроку красной команды, нужен только для игры "доминирование" или "командный бой"
    public static Transform[] redPlayersTransforms;

    // эти массивы  помогают при поиске целей игроку синей команды, нужен только для игры "доминирование" или "командный бой"
    public static Transform[] bluePlayersTransforms;

    /// <summary>
    /// массив имен ботов с сложностью "простой"
    /// </summary>
    private UnityScript.Lang.Array easyNamesArray;

    /// <summary>
    /// массив имен ботов с сложностью "средний"
    /// </summary>
    private UnityScript.Lang.Array mediumNamesArray;

    /// <summary>
    /// массив имен ботов с сложностью "сложный"
    /// </summary>
    private UnityScript.Lang.Array hardNamesArray;

    #endregion

    #region MAIN_METHODS

    /// <summary>
    /// создание нового врага
    /// </summary>
    public override GameObject InstantiateNewEnemy()
    {
        // Random.Range with ints excludes the upper bound, so any index from 0 to Length-1 can be
        // picked; the enemy appears at the origin and Start moves it to a respawn point
        // afterwards.
        int randomEnemyForInstantiate = UnityEngine.Random.Range(0, enemyPrefabs.Length);
        return (GameObject)Object.Instantiate(enemyPrefabs[randomEnemyForInstantiate], Vector3.zero, Quaternion.identity);
    }

    /// <summary>
    /// нахождение объектов в команде
    /// </summary>
    /// <param name="teamNumber">номер команды</param>
    /// <returns>массив Transform игроков в этой команде</returns>
    public override Transform[] getTargetsObjectsForTeam(int teamNumber)
    {
        // Returns the opposing team's list: red (1) gets blue and blue (-1) gets red, while any
        // other value, including 0, also gets the blue list. Both arrays exist only after team
        // setup in Start.
        return teamNumber != -1 ? bluePlayersTransforms : redPlayersTransforms;
    }

    /// <summary>
    /// найти для футболиста ближайшего бота
    /// </summary>
    /// <param name="pos">позиция футболиста</param>
    /// <param name="teamNumber">номер его команды</param>
    /// <returns>Transform ближайшего бота</returns>
    public override Transform findClosestBotTo(Vector3 pos, int teamNumber)
    {
        // Starting at infinity lets the first eligible target win the first comparison; if no
        // target qualifies, null is returned.
        float closestDistance = float.PositiveInfinity;
        Transform closestTarget = null;
        Transform[] targetsObjects;

        // 0 searches every target, -1 searches the red list and any other number the blue list.
        if (teamNumber == 0) targetsObjects = AIManager.targetsObjects;
        else targetsObjects = (teamNumber == -1) ? AIManager.redPlayersTransforms : AIManager.bluePlayersTransforms;
        foreach (Transform curTarget in targetsObjects)
        {
            BallHealthSystem enemy = (BallHealthSystem)curTarget.gameObject.GetComponent(typeof(BallHealthSystem));
            // The player is skipped, as is any bot whose body object is inactive.
            if (!(curTarget.tag == "Player") && enemy.bodyObject.active)
            {
                float distance = Vector3.Distance(pos, curTarget.transform.position);
                // The strict comparison keeps the earlier target on a tie.
                if (distance < closestDistance)
                {
                    closestTarget = curTarget;
                    closestDistance = distance;
                }
            }
        }
        return closestTarget;
    }

    /// <summary>
    /// ближайший бот к текущему бота
    /// </summary>
    /// <param name="pos">позиция футболиста</param>
    /// <param name="radiusForTargeting">радиус поиска</param>
    /// <param name="currentTarget">текущий бот</param>
    /// <param name="isCW">направление поиска: по или против часовой стрелки</param>
    /// <param name="teamNumber">номер его команды</param>
    /// <returns>Transform ближайшего бота</returns>
    public override Transform findClosestNextBot(Vector3 pos, float radiusForTargeting, Transform currentTarget, bool isCW, int teamNumber)
    {
        Transform[] targetsObjects;
        if (teamNumber == 0) targetsObjects = AIManager.targetsObjects;
        else targetsObjects = (teamNumber == -1) ? AIManager.redPlayersTransforms : AIManager.bluePlayersTransforms;
        // производим поиск всех целей такой же командной составляющей, в радиусе "radiusForTargeting"
        UnityScript.Lang.Array nextTargets = new UnityScript.Lang.Array();
        foreach (Transform curTarget in targetsObjects)
        {
            // A candidate must not be the player, must not share the current target's position
            // (position, not reference, is what identifies it) and must lie strictly inside the
            // radius.
            if (!(curTarget.tag == "Player") && curTarget.position != currentTarget.position && !(Vector3.Distance(pos, curTarget.position) >= radiusForTargeting))
                nextTargets.Add(curTarget);
        }

        // currentTarget must be non-null here. Angles are measured in the horizontal XZ plane with
        // Atan2(z, x), in radians between -PI and PI.
        Vector3 toTarget = currentTarget.position - pos;
        float angle = Mathf.Atan2(toTarget.z, toTarget.x);
        // Starting at PI means a candidate must be less than half a turn away in the chosen
        // direction, and one behind the current target in it is passed over. For example, with the
        // current target at angle 0 and candidates at 0.5, 1.2 and -0.3, clockwise 0.5 is chosen.
        float closestAngle = Mathf.PI;
        Transform closestTarget = null;
        foreach (Transform curTarget in nextTargets)
        {
            toTarget = curTarget.position - pos;
            float targetAngle = Mathf.Atan2(toTarget.z, toTarget.x);
            // Clockwise takes candidates whose angle is larger than the current target's, the
            // other direction smaller ones; the raw difference of the two Atan2 results is used
            // without wrapping around PI.
            if (((isCW && targetAngle - angle > 0 && targetAngle - angle < closestAngle) || (!isCW && angle - targetAngle > 0 && !(angle - targetAngle >= closestAngle))))
            {
                // Stores the accepted difference as a positive number, so a later candidate must
                // be nearer in the chosen direction to replace it; with no candidate null is
                // returned.
                closestAngle = (isCW ? 1 : -1) * (targetAngle - angle);
                closestTarget = curTarget;
            }
        }

        return closestTarget;
    }

    /// <summary>
    /// имя для нового бота
    /// </summary>
    /// <param name="botNumber">индекс бота в его массиве</param>
    /// <param name="botComplexity">сложность бота</param>
    /// <returns>имя бота</returns>
    public override string BotNewName(int botNumber, BOT_COMPLEXITY_TYPES botComplexity)
    {
        string botName;
        // Campaign levels take the fixed name at botNumber; other games draw a random name from
        // the pool matching the bot's complexity.
        if (GamePlayOptions.isCampaignGame) botName = GamePlayOptions.botsNamesInLevel[botNumber];
        else
        {
            UnityScript.Lang.Array namesArray = null;
            switch (botComplexity)
            {
                case BOT_COMPLEXITY_TYPES.EASY_BOT:
                    namesArray = easyNamesArray;
                    break;
                case BOT_COMPLEXITY_TYPES.MEDIUM_BOT:
                    namesArray = mediumNamesArray;
                    break;
                case BOT_COMPLEXITY_TYPES.HARD_BOT:
                    namesArray = hardNamesArray;
                    break;
            }
            // Removing the drawn name keeps two bots made by this manager from getting the same
            // pool entry, and each pool shrinks by one per bot.
            int index = UnityEngine.Random.Range(0, namesArray.length);
            botName = (string)namesArray[index];
            namesArray.RemoveAt(index);
        }
        return botName;
    }

    /// <summary>
    /// Методы-функции для добавления/удаления нового элемента в таблицу целей (например для респауна игрока-бота)
    /// </summary>
    /// <param name="withoutTransform">необходимый Transform</param>
    /// <param name="toDelete">флаг добавления/ удаления объекта</param>
    public static void refreshTargetObjects(Transform withoutTransform, bool toDelete)
    {
        // A null transform rebuilds the array from every Enemy-tagged object with the player in
        // the last slot; toDelete is ignored in this case.
        if (withoutTransform == null)
        {
            GameObject[] enemysObjects = GameObject.FindGameObjectsWithTag("Enemy");
            // ToBuiltin on a sized Array gives a Transform[] of length enemy count + 1, filled by
            // the loop and the player slot below.
            targetsObjects = new UnityScript.Lang.Array(enemysObjects.Length + 1).ToBuiltin(typeof(Transform)) as Transform[];
            for (int botIndex = 0; botIndex < enemysObjects.Length; botIndex++)
                targetsObjects[botIndex] = enemysObjects[botIndex].transform;
            targetsObjects[enemysObjects.Length] = playerTransform;
        }
        else
        {
            if (toDelete)
            {
                UnityScript.Lang.Array targetsList = new UnityScript.Lang.Array(targetsObjects);
                for (int transformIndex = 0; transformIndex < targetsList.length; transformIndex++)
                {
                    Transform targetTransform = (Transform)targetsList[transformIndex];
                    // Entries are matched by position, so the first entry at the same position is
                    // removed, and nothing changes if none matches.
                    if (targetTransform.position == withoutTransform.position)
                    {
                        targetsList.RemoveAt(transformIndex);
                        break;
                    }
                }
                targetsObjects = targetsList.ToBuiltin(typeof(Transform)) as Transform[];
            }
            else
            {
                UnityScript.Lang.Array targetsList = new UnityScript.Lang.Array(targetsObjects);
                // Adding does not check for duplicates, so a transform already present is listed
                // twice.
                targetsList.Add(withoutTransform);
                targetsObjects = targetsList.ToBuiltin(typeof(Transform)) as Transform[];
            }
        }
    }

    #endregion

    #region AUXILIARY_METHODS

    public override void CommonBotInitialization(GameObject cur, int botNumber)
    {
        // Each bot is recorded in enemysArray before it is set up.
        enemysArray.Push(cur);
        AI curBotAi = (AI)cur.GetComponent(typeof(AI));
        // Complexity is set first because BotNewName below picks its name pool by complexity.
        curBotAi.BotComplexity = GetNextComplexity(botNumber);
        curBotAi.Initialize();

        BallHealthSystem botHealthSystem = (BallHealthSystem)cur.GetComponent(typeof(BallHealthSystem));
        botHealthSystem.ballName = BotNewName(botNumber, curBotAi.BotComplexity);
        botHealthSystem.gameObject.name = botHealthSystem.ballName;
    }

    public override BOT_COMPLEXITY_TYPES GetNextComplexity(int botNumber)
    {
        // The first easyBotsInLevel numbers are easy, the next mediumBotsInLevel medium and the
        // rest hard; with 2 easy and 3 medium, bots 0-1 are easy, 2-4 medium and 5 onward hard.
        return botNumber < GamePlayOptions.easyBotsInLevel ? BOT_COMPLEXITY_TYPES.EASY_BOT : (botNumber < (GamePlayOptions.easyBotsInLevel + GamePlayOptions.mediumBotsInLevel) ? BOT_COMPLEXITY_TYPES.MEDIUM_BOT : BOT_COMPLEXITY_TYPES.HARD_BOT);
    }

    #endregion

    #region COROUTINES

    public override IEnumerator Start()
    {
        // Requires an object tagged Player in the scene; refreshTargetObjects later appends this
        // transform to targetsObjects.
        playerTransform = (GameObject.FindWithTag("Player")).transform;
        easyNamesArray = new UnityScript.Lang.Array(GamePlayOptions.botsEasyNamesArray);
        mediumNamesArray = new UnityScript.Lang.Array(GamePlayOptions.botsMediumNamesArray);
        hardNamesArray = new UnityScript.Lang.Array(GamePlayOptions.botsHardNamesArray);

        enemysArray = new UnityScript.Lang.Array();

        // Free-for-all setup removes each point from this Array as it uses it.
        UnityScript.Lang.Array cashedRespawnPoints = new UnityScript.Lang.Array(RespawnScript.RespawnPoints);

        GameObject curBot = null;
        if (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch)
        {
            if (GamePlayOptions.isDominationGame) DominationObject.SetActiveRecursively(true);
            redPlayers = new UnityScript.Lang.Array();
            bluePlayers = new UnityScript.Lang.Array();
            BallHealthSystem botHealthSystem = null;

            curBot = GameObject.FindWithTag("Player");
            botHealthSystem = (BallHealthSystem)(curBot.GetComponent(typeof(BallHealthSystem)));
            botHealthSystem.teamNumber = GamePlayOptions.playerTeamNumber;
            // The player joins red when its team number is 1 and blue otherwise, matching the
            // bots' 1/-1 scheme.
            if (GamePlayOptions.playerTeamNumber == 1)
                redPlayers.Add((InfoForDomination)(curBot.GetComponent(typeof(InfoForDomination))));
            else bluePlayers.Add((InfoForDomination)(curBot.GetComponent(typeof(InfoForDomination))));
            curBot.transform.position = RespawnScript.getNextPointForTeam(GamePlayOptions.playerTeamNumber);

            int teamNumber = 0;
            GameObject cur = null;
            // The player fills one slot, so currentPlayersAmount - 1 bots are made, and the first
            // redBotsInLevel of them are red; for example 6 players and 2 red bots give bots 0-1
            // red and bots 2-4 blue.
            for (int botNumber = 0; botNumber < GamePlayOptions.currentPlayersAmount - 1; botNumber++)
            {
                cur = InstantiateNewEnemy();
                teamNumber = botNumber < GamePlayOptions.redBotsInLevel ? 1 : -1;
                botHealthSystem = (BallHealthSystem)(cur.GetComponent(typeof(BallHealthSystem)));
                botHealthSystem.teamNumber = teamNumber;
                SetHalosForBall(cur.transform, teamNumber);

                InfoForDomination curBotInfo = (InfoForDomination)(cur.GetComponent(typeof(InfoForDomination)));
                if (teamNumber == 1)
                    redPlayers.Add(curBotInfo); else bluePlayers.Add(curBotInfo);
                cur.transform.position = RespawnScript.getNextPointForTeam(teamNumber);

                CommonBotInitialization(cur, botNumber);
            }
            // The team Transform arrays are built from the InfoForDomination components collected
            // above, player included, and are what the team-based searches read.
            redPlayersTransforms = new UnityScript.Lang.Array(redPlayers.length).ToBuiltin(typeof(Transform)) as Transform[];
            for (int i = 0; i < redPlayers.length; i++)
            {
                InfoForDomination currentRedPlayer = (InfoForDomination)redPlayers[i];
                redPlayersTransforms[i] = currentRedPlayer.transform;
            }

            bluePlayersTransforms = new UnityScript.Lang.Array(bluePlayers.length).ToBuiltin(typeof(Transform)) as Transform[];
            for (int i = 0; i < bluePlayers.length; i++)
            {
                InfoForDomination currentBluePlayer = (InfoForDomination)bluePlayers[i];
                bluePlayersTransforms[i] = currentBluePlayer.transform;
            }
        }
        else
        {
            // Spawn Player to random place
            int randomRespawnPlayer = UnityEngine.Random.Range(0, cashedRespawnPoints.length);
            // Taking the player's point out of the list keeps any bot from spawning on it.
            Transform respPoint = (Transform)cashedRespawnPoints[randomRespawnPlayer];
            cashedRespawnPoints.RemoveAt(randomRespawnPlayer);

            curBot = GameObject.FindWithTag("Player");
            curBot.transform.position = respPoint.position;

            for (int botNumber = 0; botNumber < GamePlayOptions.currentPlayersAmount - 1; botNumber++)
                InstantiateNewEnemy();

            // Bots are placed after all are spawned by looking them up by tag, so botNumber
            // follows the lookup order and decides each bot's complexity and name.
            GameObject[] botsArray = GameObject.FindGameObjectsWithTag("Enemy");
            for (int botNumber = 0; botNumber < botsArray.Length; botNumber++)
            {
                curBot = botsArray[botNumber];
                // выбор рандомного респауна из оставшихся
                randomRespawnPlayer = UnityEngine.Random.Range(0, cashedRespawnPoints.length);
                // Each bot takes a different remaining point, so the list needs at least as many
                // respawn points as players.
                respPoint = (Transform)cashedRespawnPoints[randomRespawnPlayer];
                cashedRespawnPoints.RemoveAt(randomRespawnPlayer);
                // переместить бота на место спавна
                curBot.transform.position = respPoint.position;

                // Team 0 marks bots that belong to no team.
                SetHalosForBall(curBot.transform, 0);

                CommonBotInitialization(curBot, botNumber);
            }
        }

        // The TeleportScript of every Teleport-tagged object is stored in the shared
        // teleportsObjects array, in tag lookup order.
        GameObject[] curTeleports = GameObject.FindGameObjectsWithTag("Teleport");
        BaseAIManager.teleportsObjects = new UnityScript.Lang.Array(curTeleports.Length)
                                     .ToBuiltin(typeof(TeleportScript)) as TeleportScript[];
        for (int tpIndex = 0; tpIndex < BaseAIManager.teleportsObjects.Length; tpIndex++)
            BaseAIManager.teleportsObjects[tpIndex] = (TeleportScript)curTeleports[tpIndex].GetComponent(typeof(TeleportScript));

        createBonusesPositions();
        // Runs after every bot has been spawned, so the rebuild includes all Enemy-tagged bots.
        refreshTargetObjects(null, true);

        // The main loop starts one frame after setup finishes.
        yield return null;
        if (GamePlayOptions.isDominationGame)
            StartCoroutine(DominationMainLoop());
        else StartCoroutine(MainLoop());
        yield return null;
    }

    #endregion
}
