using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the bots, shared by the offline AIManager and the network NetAIManager: it keeps the
/// living bots, moves them every frame, takes them out when they die and back when they respawn.
/// </summary>
[System.Serializable]
public class BaseAIManager : MonoBehaviour
{
	public GameObject[] enemyPrefabs;
	public UnityScript.Lang.Array enemysArray = new UnityScript.Lang.Array();

	// The bots that died and wait to respawn: out of enemysArray, which the bots' own loops run
	// over, and still among getEnemysArray's bots of the level.
	private UnityScript.Lang.Array deadBots = new UnityScript.Lang.Array();

	public static TeleportScript[] teleportsObjects = new TeleportScript[0];
	// The level's pick-ups, found once the bots are placed.
	public static BonusLogic[] bonusesObjects = new BonusLogic[0];

	// How often a bot looks for a target while patrolling, fighting and searching, and for
	// bonuses, per second.
	public float seeTargetPFInPatrol = 2;
	public float seeTargetPFInAttackPlayer = 5;
	public float seeTargetPFInSearchPlayer = 3;
	public float seeForBonusPerSecond = 1;

	public virtual IEnumerator Start()
	{
		yield break;
	}

	public virtual GameObject InstantiateNewEnemy()
	{
		return null;
	}

	public virtual GameObject InstantiateNewEnemy(int botIndex)
	{
		return null;
	}

	public virtual string BotNewName(int botNumber, BOT_COMPLEXITY_TYPES botComplexity)
	{
		return string.Empty;
	}

	public virtual string BotNewName(BOT_COMPLEXITY_TYPES botComplexity)
	{
		return string.Empty;
	}

	public virtual void CommonBotInitialization(GameObject cur, int botNumber)
	{
	}

	public virtual void CommonBotInitialization(GameObject cur)
	{
	}

	public virtual IEnumerator CreateBotsInCount(int botsCount, NetworkManager NM, int redBots, int blueBots)
	{
		yield break;
	}

	public virtual Transform[] getTargetsObjectsForTeam(int teamNumber)
	{
		return new Transform[0];
	}

	public virtual Transform findClosestBotTo(Vector3 pos, int teamNumber)
	{
		return null;
	}

	public virtual Transform findClosestNextBot(Vector3 pos, float radiusForTargeting, Transform currentTarget, bool isCW, int teamNumber)
	{
		return null;
	}

	public virtual BOT_COMPLEXITY_TYPES GetNextComplexity(int botNumber)
	{
		return BOT_COMPLEXITY_TYPES.EASY_BOT;
	}

	public virtual void Main()
	{
	}

	/// <summary>
	/// Shows the ball's halo for its team: halo for none (0), halo_red for 1, halo_blue for -1.
	/// </summary>
	public static void SetHalosForBall(Transform ball, int teamNumber)
	{
		Transform body = ball.Find("Body");
		if (!body) return;
		body.Find("halo").gameObject.active = teamNumber == 0;
		body.Find("halo_red").gameObject.active = teamNumber == 1;
		body.Find("halo_blue").gameObject.active = teamNumber == -1;
	}

	public void createBonusesPositions()
	{
		bonusesObjects = (BonusLogic[])FindObjectsOfType(typeof(BonusLogic));
	}

	/// <summary>
	/// Every bot of the level, dead or alive: the frags system takes the best enemy from it.
	/// </summary>
	public GameObject[] getEnemysArray()
	{
		return (GameObject[])enemysArray.Concat(deadBots).ToBuiltin(typeof(GameObject));
	}

	GameObject[] LivingBots()
	{
		return (GameObject[])enemysArray.ToBuiltin(typeof(GameObject));
	}

	// Takes bot out of list; true when it was there.
	static bool Remove(UnityScript.Lang.Array list, GameObject bot)
	{
		for (int i = 0; i < list.length; i++)
			if ((GameObject)list[i] == bot)
			{
				list.RemoveAt(i);
				return true;
			}
		return false;
	}

	/// <summary>
	/// A bot died: it stops, its body goes, and the others no longer see it.
	/// </summary>
	public void deleteEnemyObject(GameObject bot)
	{
		if (Remove(enemysArray, bot)) deadBots.Add(bot);
		BallHealthSystem health = (BallHealthSystem)bot.GetComponent(typeof(BallHealthSystem));
		health.bodyObject.SetActiveRecursively(false);
		bot.layer = LayerMask.NameToLayer("DieLayer");
		if (!NetworkOptions.isNetworkGame) AIManager.refreshTargetObjects(bot.transform, true);
	}

	/// <summary>
	/// A bot respawned: whole again, seen again and back in the game.
	/// </summary>
	public void addEnemyObject(GameObject bot)
	{
		Remove(deadBots, bot);
		enemysArray.Add(bot);
		BallHealthSystem health = (BallHealthSystem)bot.GetComponent(typeof(BallHealthSystem));
		health.bodyObject.SetActiveRecursively(true);
		// A network bot keeps only its own halo (RigidAssign), which the body brings back.
		if (!NetworkOptions.isNetworkGame) SetHalosForBall(bot.transform, GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch ? health.teamNumber : 0);
		bot.layer = LayerMask.NameToLayer("BallLayer");
		if (!NetworkOptions.isNetworkGame) AIManager.refreshTargetObjects(bot.transform, false);
		health.Initialize();
		health.playerWeapon.Rebirth();
		((BaseAI)bot.GetComponent(typeof(BaseAI))).Initialize();
	}

	/// <summary>
	/// A ball went through a teleport: the bots that fought or rammed it follow it there.
	/// </summary>
	public void TargetWasTeleported(Transform ball, Vector3 teleportPosition)
	{
		foreach (GameObject bot in LivingBots())
		{
			BaseAI ai = (BaseAI)bot.GetComponent(typeof(BaseAI));
			if (ai.taranTarget == ball) ai.taranTarget = null;
			if (ai.target != ball || (ai.AIState != 1 && ai.AIState != 4)) continue;
			ai.target = null;
			ai.lastVisiblePlayerPosition = teleportPosition;
			ai.searchPlayerTimeout = GamePlayOptions.EasyBotTimeToSearchEnemy;
			ai.aStarAlgorythm.pathList.Clear();
			ai.AIState = 2;
		}
	}

	/// <summary>
	/// Moves every living bot each frame.
	/// </summary>
	public IEnumerator MainLoop()
	{
		return BotsLoop(false);
	}

	/// <summary>
	/// The main loop of domination: a bot with no point to hold, and not fighting, heads for the
	/// nearest point its team doesn't own, deciding again at the domination decision rate.
	/// </summary>
	public IEnumerator DominationMainLoop()
	{
		return BotsLoop(true);
	}

	IEnumerator BotsLoop(bool domination)
	{
		float decision = 0;
		while (true)
		{
			decision -= Time.deltaTime;
			foreach (GameObject bot in LivingBots())
			{
				if (!bot) continue;
				BaseAI ai = (BaseAI)bot.GetComponent(typeof(BaseAI));
				if (!ai) continue;
				if (domination && decision <= 0 && !PauseManagerScript.isPaused) ChooseDominationPoint(ai);
				ai.UpdateMovement(Time.deltaTime);
			}
			if (decision <= 0) decision = DominationManager.MakeDecisionRate;
			yield return null;
		}
	}

	static void ChooseDominationPoint(BaseAI ai)
	{
		BaseInfoForDomination info = ai.dominationInfo;
		if (ai.AIState == 1 || ai.AIState == 4) return;
		if (info.stopSearchPath)
		{
			info.stopSearchPath = false;
			return;
		}
		DominationPoint best = null;
		float distance = Mathf.Infinity;
		// DominationManager.Start gathers the points when the domination object is switched on,
		// a frame or more before this loop starts.
		foreach (DominationPoint point in DominationManager.dominationPoints)
		{
			if (point.owning == ai.healthComponent.teamNumber) continue;
			float d = BaseAStarAlgorythm.DistanceIn2D(ai.transform.position, point.transform.position);
			if (d < distance)
			{
				distance = d;
				best = point;
			}
		}
		// A bot keeps to its way to the point it heads for, and stays in the point it owns.
		if (!best || best == info.DomTarget && (info.ownPoint == best || ai.AIState == 3 && ai.aStarAlgorythm.pathList.length > 0)) return;
		info.DomTarget = best;
		ai.AIState = 3;
		ai.FindPathTo(best.transform.position, false);
	}
}
