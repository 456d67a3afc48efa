/*
 * Spawns networked bots, assigns them teams and names, and starts the AI loop once every bot is
 * placed. Start copies the configured name lists into arrays that BotNewName shrinks as names are
 * drawn. CreateBotsInCount is a coroutine. It instantiates the bots, collects teleports, sets
 * bonus positions, and waits frame by frame until each bot's RigidAssign reports its initial
 * position. Only then does it initialize each bot and start the domination or normal main loop.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class NetAIManager : BaseAIManager
{
	public UnityScript.Lang.Array easyNamesArray;

	public UnityScript.Lang.Array mediumNamesArray;

	public UnityScript.Lang.Array hardNamesArray;

	public NetAIManager() {}

	public new void Start()
	{
		easyNamesArray = new UnityScript.Lang.Array(GamePlayOptions.botsEasyNamesArray);
		mediumNamesArray = new UnityScript.Lang.Array(GamePlayOptions.botsMediumNamesArray);
		hardNamesArray = new UnityScript.Lang.Array(GamePlayOptions.botsHardNamesArray);
	}

	public override GameObject InstantiateNewEnemy(int botIndex)
	{
		// The prefab is picked uniformly and spawned through the network at the origin in group 0.
		int randIndex = UnityEngine.Random.Range(0, enemyPrefabs.Length);
		return ((UnityEngine.Network.Instantiate(enemyPrefabs[randIndex], Vector3.zero, Quaternion.identity, 0)) as GameObject);
	}

	public override string BotNewName(BOT_COMPLEXITY_TYPES botComplexity)
	{
		string botName = null;
		UnityScript.Lang.Array namesArray = null;
		if (BOT_COMPLEXITY_TYPES.EASY_BOT == botComplexity)
		{
			namesArray = easyNamesArray;
		}
		else
		{
			if (BOT_COMPLEXITY_TYPES.MEDIUM_BOT == botComplexity)
			{
				namesArray = mediumNamesArray;
			}
			else
			{
				if (BOT_COMPLEXITY_TYPES.HARD_BOT == botComplexity)
				{
					namesArray = hardNamesArray;
				}
			}
		}
		// The integer Range excludes its maximum, so three names give indices 0 to 2. Removing the
		// drawn name leaves two for the next bot.
		int randIndex = UnityEngine.Random.Range(0, namesArray.length);
		object o = namesArray[randIndex];
		if (!(o is string))
		{
			o = Boo.Lang.Runtime.RuntimeServices.Coerce(o, typeof(string));
		}
		botName = (string)o;
		namesArray.RemoveAt(randIndex);
		return botName;
	}

	public override void CommonBotInitialization(GameObject cur)
	{
		NetAI netCommonBotAI = (NetAI)cur.GetComponent(typeof(NetAI));
		netCommonBotAI.Initialize();
		// Complexity is fixed to easy before naming, so network bots always draw from the easy
		// list.
		netCommonBotAI.BotComplexity = BOT_COMPLEXITY_TYPES.EASY_BOT;
		if (NetworkOptions.isNetworkGame)
		{
			BallHealthSystem netCommonBotHealthSystem = (BallHealthSystem)cur.GetComponent(typeof(BallHealthSystem));
			netCommonBotHealthSystem.SetNameTo(BotNewName(netCommonBotAI.BotComplexity));
		}
	}

	public override IEnumerator CreateBotsInCount(int botsCount, NetworkManager NM, int redBots, int blueBots)
	{
		GameObject cur = null;
		RigidAssign curAssign = null;
		int teamNumber = default(int);
		enemysArray = new UnityScript.Lang.Array();
		if (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch)
		{
			int botIndex = 0;
			while (botIndex < botsCount)
			{
				cur = InstantiateNewEnemy(botIndex);
				// The first redBots bots join team 1 and all later ones team -1. With five bots
				// and redBots 2, the teams are 1, 1, -1, -1, -1.
				if (redBots > 0)
				{
					teamNumber = 1;
					--redBots;
				}
				else
				{
					teamNumber = -1;
				}
				BallHealthSystem healthSystem = (BallHealthSystem)cur.GetComponent(typeof(BallHealthSystem));
				healthSystem.teamNumber = teamNumber;
				curAssign = (RigidAssign)cur.GetComponent(typeof(RigidAssign));
				curAssign.SetHaloToTeam(teamNumber);
				enemysArray.Push(cur);
				botIndex = botIndex + 1;
			}
		}
		else
		{
			int j = 0;
			while (j < botsCount)
			{
				cur = InstantiateNewEnemy(j);
				enemysArray.Push(cur);
				j = j + 1;
			}
		}
		GameObject[] TeleportsTmpArray = GameObject.FindGameObjectsWithTag("Teleport");
		// A builtin TeleportScript array the size of the tagged set is created, then filled index
		// by index with each object's TeleportScript.
		BaseAIManager.teleportsObjects = ((TeleportScript[])(new UnityScript.Lang.Array(TeleportsTmpArray.Length)).ToBuiltin(typeof(TeleportScript)));
		int teleportIndex = 0;
		while (teleportIndex < BaseAIManager.teleportsObjects.Length)
		{
			BaseAIManager.teleportsObjects[teleportIndex] = ((TeleportScript)TeleportsTmpArray[teleportIndex].GetComponent(typeof(TeleportScript)));
			teleportIndex = teleportIndex + 1;
		}
		createBonusesPositions();
		if (NetworkOptions.isNetworkGame)
		{
			NetCommonDatas netCommonBotManager = (NetCommonDatas)UnityEngine.Object.FindObjectOfType(typeof(NetCommonDatas));
			if (null != netCommonBotManager)
			{
				netCommonBotManager.UpdateWarBalls();
			}
		}
		RigidAssign botAssign = null;
		bool allBotsPlaced = false;
		// Polls once per frame. The inner loop breaks at the first unplaced bot, so all are placed
		// only when j reaches the array length.
		while (!allBotsPlaced)
		{
			int j = 0;
			while (j < enemysArray.length)
			{
				object o = enemysArray[j];
				if (!(o is GameObject))
				{
					o = Boo.Lang.Runtime.RuntimeServices.Coerce(o, typeof(GameObject));
				}
				cur = (GameObject)o;
				botAssign = (RigidAssign)cur.GetComponent(typeof(RigidAssign));
				if (!botAssign.initialPositionSet)
				{
					break;
				}
				j = j + 1;
			}
			allBotsPlaced = j == enemysArray.length;
			yield return null;
		}
		// Initialization waits until placement, so Initialize sees each bot's final position.
		foreach (GameObject botObject in enemysArray)
		{
			cur = botObject;
			CommonBotInitialization(cur);
		}
		if (GamePlayOptions.isDominationGame)
		{
			StartCoroutine_Auto(DominationMainLoop());
		}
		else
		{
			StartCoroutine_Auto(MainLoop());
		}
	}

	public override void Main() {}
}
