/*
 * Bot AI that takes its candidate targets from the network manager's list for the bot's team
 * number. Initialize must run first: it finds the managers, copies the scan rates and schedules
 * CanSeeTarget, weaponMakeDecision and, outside domination, SearchForBonus with InvokeRepeating.
 * CanSeeTarget later reschedules itself at the attack or search rate whenever AIState changes.
 * Outside domination, a bot with a taran first locks onto the nearest candidate within the taran
 * search radius and paths to it. Otherwise, or when no such candidate exists, it scans visible
 * candidates and attacks the one with the lowest health percentage.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class NetAI : BaseAI
{
	private NetworkManager NM;

	public NetAI() {}

	public override void CanSeeTarget()
	{
		NetAI netAI = null;
		// Inverting the constant makes every linecast below hit all layers except those set in it.
		int layerMask = 3840;
		layerMask = (~layerMask);
		RaycastHit rayCastHitInfo = default(RaycastHit);
		GameObject[] myPartners = null;
		myPartners = NM.getTargetsObjectsForTeam(healthComponent.teamNumber);
		// In domination the general scan runs regardless; otherwise a taran bot scans only when it
		// finds no taran target.
		bool canSearchTargets = (!healthComponent.hasTaran);
		if (!GamePlayOptions.isDominationGame && healthComponent.hasTaran)
		{
			// A new taran target is sought only when RoundingState is 0 or none is held; otherwise
			// the held target's line of sight is rechecked.
			if (RoundingState == 0 || null == taranTarget)
			{
				if (null == taranTarget)
				{
					// Starting at 1E+30 lets the first qualifying candidate win; later ones
					// replace it only if strictly closer and under the taran search radius. With a
					// radius of 10 and candidates at 4 and 7, the one at 4 is chosen.
					float closestDistance = 1E+30f;
					foreach (GameObject myPartner in myPartners)
					{
						if (myPartner == null) continue;
						BallHealthSystem otherHealthCompoenet = (BallHealthSystem)myPartner.GetComponent(typeof(BallHealthSystem));
						float distance = BaseAStarAlgorythm.DistanceIn2D(transform.position, myPartner.transform.position);
						if (myPartner.transform != transform && myPartner != null && myPartner.active && otherHealthCompoenet.bodyObject.active && (!(distance >= GamePlayOptions.taranSearchEnemyRadius)) && (!(distance >= closestDistance)))
						{
							taranTarget = myPartner.transform;
							closestDistance = distance;
						}
					}
				}
				if (null == taranTarget)
				{
					canSearchTargets = true;
				}
				else
				{
					// With RoundingState 4 and a target held, later calls skip this search and
					// take the line-of-sight branches instead.
					RoundingState = 4;
					FindPathTo(taranTarget.position, true);
				}
			}
			else if (Physics.Linecast(transform.position, taranTarget.position, out rayCastHitInfo, layerMask) && rayCastHitInfo.transform != taranTarget)
			{
				// Something other than the taran target blocks the line, so the bot leaves the
				// attack state.
				AIState = 2;
			}
			else
			{
				target = taranTarget;
				playerWeapon.targetTransform = target;
				lastVisiblePlayerPosition = target.position;
				isStraifing = false;
				AIState = 1;
			}
		}
		else
		{
			// Dropping the taran target here means a bot that regains a taran later searches
			// afresh.
			taranTarget = null;
		}
		if (GamePlayOptions.isDominationGame || canSearchTargets)
		{
			// Candidates closer than attackRange go into one list. Those strictly between the
			// weapon's min and max shot radii go into the other. With min 2, max 15 and
			// attackRange 20, a candidate at 10 enters both, and one at 18 or at 1 enters only the
			// first.
			UnityScript.Lang.Array targetsInRange = new UnityScript.Lang.Array();
			UnityScript.Lang.Array targetsInShotRange = new UnityScript.Lang.Array();
			foreach (GameObject candidate in myPartners)
			{
				// A candidate counts only if the linecast is clear or its first hit is the
				// candidate itself. Objects at exactly the bot's position are skipped.
				if (candidate != null && candidate.active && (candidate.transform.position != transform.position) && (!Physics.Linecast(transform.position, candidate.transform.position, out rayCastHitInfo, layerMask) || rayCastHitInfo.transform == candidate.transform))
				{
					float distance = Vector3.Distance(transform.position, candidate.transform.position);
					if (!(distance >= attackRange))
					{
						targetsInRange.Add(candidate.transform);
					}
					if (!(distance >= playerWeapon.currentShotMaxRadius) && !(distance <= playerWeapon.currentShotMinRadius))
					{
						targetsInShotRange.Add(candidate.transform);
					}
				}
			}
			// With nothing in attack range, state 1 falls back to 2 at the search rate with its
			// path, timers and strafing reset. State 4 unregisters from its target's attackers and
			// drops to 3.
			if (targetsInRange.length == 0)
			{
				if (AIState == 1)
				{
					CancelInvoke("CanSeeTarget");
					InvokeRepeating("CanSeeTarget", 1f / seeTargetPFInSearchPlayer, 1f / seeTargetPFInSearchPlayer);
					searchPlayerTimeout = GamePlayOptions.EasyBotTimeToSearchEnemy;
					calculateBotStrongTimer = 1f;
					aStarAlgorythm.pathList.Clear();
					flagOfStopingTranslation = true;
					isStraifing = false;
					straifingTimer = 0;
					AIState = 2;
				}
				else if (AIState == 4)
				{
					if ((null != target) && (target.tag == "Enemy"))
					{
						netAI = (NetAI)target.gameObject.GetComponent(typeof(NetAI));
						netAI.NetRemoveFromAtackingMe(transform);
					}
					target = null;
					AIState = 3;
				}
			}
			else
			{
				// Shot-range targets replace the attack-range list when any exist, even ones
				// beyond attackRange.
				if (targetsInShotRange.length > 0)
				{
					targetsInRange.Clear();
					targetsInRange = targetsInShotRange;
				}
				BallHealthSystem candidateHealth = null;
				// Picks the lowest health percentage, and ties keep the earlier entry: healths
				// 0.8, 0.3, 0.3 select index 1.
				object firstTarget = targetsInRange[0];
				if (!(firstTarget is Transform))
				{
					firstTarget = Boo.Lang.Runtime.RuntimeServices.Coerce(firstTarget, typeof(Transform));
				}
				Transform otherTransform = (Transform)firstTarget;
				candidateHealth = (BallHealthSystem)otherTransform.gameObject.GetComponent(typeof(BallHealthSystem));
				float lowestHealth = candidateHealth.getHealthPercents();
				int lowestHealthIndex = 0;
				for (int i = 1; i < targetsInRange.length; ++i)
				{
					object currentTarget = targetsInRange[i];
					if (!(currentTarget is Transform))
					{
						currentTarget = Boo.Lang.Runtime.RuntimeServices.Coerce(currentTarget, typeof(Transform));
					}
					otherTransform = (Transform)currentTarget;
					candidateHealth = (BallHealthSystem)otherTransform.gameObject.GetComponent(typeof(BallHealthSystem));
					float health = candidateHealth.getHealthPercents();
					if (!(lowestHealth <= health))
					{
						lowestHealthIndex = i;
						lowestHealth = health;
					}
				}
				object chosenTarget = targetsInRange[lowestHealthIndex];
				if (!(chosenTarget is Transform))
				{
					chosenTarget = Boo.Lang.Runtime.RuntimeServices.Coerce(chosenTarget, typeof(Transform));
				}
				target = (Transform)chosenTarget;
				playerWeapon.targetTransform = target;
				lastVisiblePlayerPosition = target.position;
				// Only the transitions from 0 or 2 to 1, and from 3 to 4, register with an Enemy
				// target's attacker list. The first also reschedules the scan at the attack rate.
				if (AIState == 0 || AIState == 2)
				{
					if (target.tag == "Enemy")
					{
						netAI = (NetAI)target.gameObject.GetComponent(typeof(NetAI));
						netAI.NetAddToAtackingMe(transform);
					}
					CancelInvoke("CanSeeTarget");
					InvokeRepeating("CanSeeTarget", 1f / seeTargetPFInAttackPlayer, 1f / seeTargetPFInAttackPlayer);
					RoundingState = 0;
					isStraifing = false;
					straifingTimer = 0;
					AIState = 1;
				}
				else if (AIState == 3)
				{
					if (target.tag == "Enemy")
					{
						netAI = (NetAI)target.gameObject.GetComponent(typeof(NetAI));
						netAI.NetAddToAtackingMe(transform);
					}
					AIState = 4;
				}
			}
		}
	}

	/// <summary>
	/// Outside domination, states 0 and 2 release the target and move to 3. Every other state stops
	/// movement and moves to 4. In domination only the domination path search is stopped.
	/// </summary>
	public override void changeAIStateAfterFindPathForBonus()
	{
		NetAI netAI = null;
		if (!GamePlayOptions.isDominationGame)
		{
			if (AIState == 0 || AIState == 2)
			{
				if ((null != target) && (target.tag == "Enemy"))
				{
					netAI = (NetAI)target.gameObject.GetComponent(typeof(NetAI));
					netAI.NetRemoveFromAtackingMe(transform);
				}
				target = null;
				AIState = 3;
			}
			else
			{
				flagOfStopingTranslation = true;
				isStraifing = false;
				straifingTimer = 0;
				AIState = 4;
			}
		}
		else
		{
			dominationInfo.stopSearchPath = true;
		}
	}

	public override void Initialize()
	{
		base.Initialize();
		aiManager = (NetAIManager)Object.FindObjectOfType(typeof(NetAIManager));
		NM = (NetworkManager)Object.FindObjectOfType(typeof(NetworkManager));
		seeTargetPFInPatrol = aiManager.seeTargetPFInPatrol;
		seeTargetPFInAttackPlayer = aiManager.seeTargetPFInAttackPlayer;
		seeTargetPFInSearchPlayer = aiManager.seeTargetPFInSearchPlayer;
		float timesPerSecond;
		if (!GamePlayOptions.isDominationGame)
		{
			timesPerSecond = aiManager.seeForBonusPerSecond;
			InvokeRepeating("SearchForBonus", 1f / timesPerSecond, 1f / timesPerSecond);
			AIState = 0;
		}
		else
		{
			AIState = 3;
			dominationMakeDecisionRate = DominationManager.MakeDecisionRate;
		}
		InvokeRepeating("weaponMakeDecision", 1, 1);
		Character = (CharacterController)GetComponent(typeof(CharacterController));
		lastVisitedWayPoint = null;
		RoundingState = 0;
		curWayPoint = AutoWayPoint.FindClosest(transform.position);
		aStarAlgorythm = new BaseAStarResult();
		FindBonusObjects();
		flagIsLowAmountForBonus = false;
		startTurningMovement = false;
		// Patrol-rate scanning is the starting schedule; CanSeeTarget replaces it on state
		// changes.
		timesPerSecond = seeTargetPFInPatrol;
		InvokeRepeating("CanSeeTarget", 1f / timesPerSecond, 1f / timesPerSecond);
		flagOfStopingTranslation = true;
		changingClosestPointRate = 0;
		currentClosestPoint = RoundPointsManager.roundPointList[BaseAStarAlgorythm.FindClosestPointToPosition(transform.position, this)];
		isWorking = false;
	}

	/// <summary>
	/// In network games only the instance that owns the network view runs the base death handling.
	/// </summary>
	public override void targetDie(Transform dieTarget)
	{
		if (NetworkOptions.isNetworkGame)
		{
			if (!networkView.isMine)
			{
				return;
			}
		}
		base.targetDie(dieTarget);
	}

	public override GameObject[] GetMyPartners()
	{
		return NM.getTargetsObjectsForTeam(healthComponent.teamNumber);
	}

	public override void OnDrawGizmos()
	{
		Gizmos.color = Color.white;
	}

	public override void Main() {}
}
