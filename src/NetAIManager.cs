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
		int randIndex = UnityEngine.Random.Range(0, enemyPrefabs.Length);
		GameObject cur = null;
		cur = ((UnityEngine.Network.Instantiate(enemyPrefabs[randIndex], Vector3.zero, Quaternion.identity, 0)) as GameObject);
		return cur;
	}

	public override string BotNewName(BOT_COMPLEXITY_TYPES botComplexity)
	{
		string botName = null;
		UnityScript.Lang.Array botsArray = null;
		var complexity = botComplexity;
		if (BOT_COMPLEXITY_TYPES.EASY_BOT == complexity)
		{
			botsArray = easyNamesArray;
		}
		else
		{
			if (BOT_COMPLEXITY_TYPES.MEDIUM_BOT == complexity)
			{
				botsArray = mediumNamesArray;
			}
			else
			{
				if (BOT_COMPLEXITY_TYPES.HARD_BOT == complexity)
				{
					botsArray = hardNamesArray;
				}
			}
		}
		// Names are drawn without replacement, so each bot in a session gets a distinct name; an
		// empty list, or a complexity other than the three handled, fails here.
		int randIndex = UnityEngine.Random.Range(0, botsArray.length);
		object o = botsArray[randIndex];
		if (!(o is string))
		{
			o = Boo.Lang.Runtime.RuntimeServices.Coerce(o, typeof(string));
		}
		botName = (string)o;
		botsArray.RemoveAt(randIndex);
		return botName;
	}

	public override void CommonBotInitialization(GameObject cur)
	{
		NetAI netCommonBotAI = (NetAI)cur.GetComponent(typeof(NetAI));
		netCommonBotAI.Initialize();
		// Every bot is set to EASY here, so only easy names are drawn.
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
		// The first redBots bots go to team 1; all remaining bots go to team -1, whatever blueBots
		// holds.
		if (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch)
		{
			int i2 = 0;
			while (i2 < botsCount)
			{
				cur = InstantiateNewEnemy(i2);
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
				i2 = i2 + 1;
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
		// Builds an array sized to the tagged teleport objects, then fills it from each one's
		// TeleportScript.
		BaseAIManager.teleportsObjects = ((TeleportScript[])(new UnityScript.Lang.Array(TeleportsTmpArray.Length)).ToBuiltin(typeof(TeleportScript)));
		int m = 0;
		while (m < BaseAIManager.teleportsObjects.Length)
		{
			BaseAIManager.teleportsObjects[m] = ((TeleportScript)TeleportsTmpArray[m].GetComponent(typeof(TeleportScript)));
			m = m + 1;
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
		RigidAssign curBot = null;
		bool allBotsPlaced = false;
		// Waits one frame per pass until every bot's RigidAssign reports initialPositionSet;
		// initialization and the main loop start only after that.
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
				curBot = (RigidAssign)cur.GetComponent(typeof(RigidAssign));
				if (!curBot.initialPositionSet)
				{
					break;
				}
				j = j + 1;
			}
			// The inner loop breaks early on the first bot not yet placed, so j reaches the length
			// only when all are placed.
			allBotsPlaced = j == enemysArray.length;
			yield return null;
		}
		foreach (GameObject curBotObjects in enemysArray)
		{
			cur = (GameObject)curBotObjects;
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
