/*
 * Bot targeting and state logic built on BaseAI. Initialize takes its rates from the scene's
 * AIManager object and uses InvokeRepeating to schedule CanSeeTarget, weaponMakeDecision and,
 * outside domination games, SearchForBonus. CanSeeTarget first handles the taran case, locking
 * onto the nearest player within GamePlayOptions.taranSearchEnemyRadius and pathing to it.
 * Otherwise it picks the visible player with the lowest health percentage. It moves AIState
 * between pairs of states: 0 or 2 go to 1 on finding a target and 1 goes back to 2 on losing it; 3
 * goes to 4 and 4 back to 3. Entering and leaving 1 also changes how often CanSeeTarget runs. On
 * enemy bots it calls AddToAtackingMe and RemoveFromAtackingMe, so an enemy's attacker list
 * follows these changes.
 */
using UnityEngine;
using System;

[Serializable]
public class AI : BaseAI
{
	public GameObject[] myPartners;

	public override void Start()
	{
		// The partner array is built lazily by GetMyPartners; clearing it here forces a rebuild on
		// first use.
		myPartners = null;
	}
	
	public override void CanSeeTarget()
	{
		BallHealthSystem healthSystem = null;
		Transform[] playersPositions = null;
		// Bits for the "bullet" and "oilspot" layers are inverted, so line-of-sight casts see
		// through those layers and are blocked by everything else.
		int layer_mask = 1 << LayerMask.NameToLayer("bullet") | 1 << LayerMask.NameToLayer("oilspot");
		layer_mask = ~layer_mask;

		RaycastHit hit;
		AI aiComponent = null;

		// Team modes take candidates from the manager's list for this bot's team; other modes use
		// the shared static list of all targets.
		if (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch)
			playersPositions = aiManager.getTargetsObjectsForTeam(healthComponent.teamNumber);
		else
			playersPositions = AIManager.targetsObjects;

		if (playersPositions == null)
		{
			return;
		}
		
		// The lowest-health search runs unless this bot has a taran; the taran branch sets it back
		// to true when no taran target is found.
		bool target_search = !healthComponent.hasTaran;
		
		if (!GamePlayOptions.isDominationGame && healthComponent.hasTaran)
		{
			// A new taran target is only chosen when RoundingState is 0 or the current one is
			// gone; otherwise the existing one is only checked for visibility.
			if (RoundingState == 0 || taranTarget == null)
			{
				if (taranTarget == null) // in search mode
				{
					// The huge start value lets the first qualifying player win. Each later one
					// must be strictly closer and inside the radius. With radius 10 and players at
					// 5 then 3, the choice ends on the one at 3; a tie keeps the earlier player.
					float MinDist = 1e30f;

					foreach (Transform playerPosition in playersPositions)
					{
						if (playerPosition == null) continue;
						healthSystem = (BallHealthSystem)playerPosition.GetComponent(typeof(BallHealthSystem));
						float distance = BaseAStarAlgorythm.DistanceIn2D (transform.position, playerPosition.position);


						if (playerPosition != transform && 
						    playerPosition!=null && 
						    playerPosition.gameObject.active && 
						    healthSystem.bodyObject.active && 
						    !(distance >= GamePlayOptions.taranSearchEnemyRadius) &&
						    !(distance >= MinDist)) {
							taranTarget = playerPosition;
							MinDist = distance;
						}
					}
				}
				
				if (taranTarget == null) target_search = true; 
				else {
					// Setting RoundingState to 4 keeps the branch above from re-running the search
					// while this path is followed.
					RoundingState = 4;
					FindPathTo(taranTarget.position, true);
				}
			}
			else
			if (!Physics.Linecast (transform.position, taranTarget.position, out hit, layer_mask) || hit.transform == taranTarget)
			{
				target = taranTarget;
				playerWeapon.targetTransform = target;
				lastVisiblePlayerPosition = target.position;
				isStraifing = false;
				AIState = 1;	
			}
			else
				AIState = 2;
		} 
		else
			taranTarget = null;

		// Domination games always run the general search, even if the taran branch has already
		// chosen a target.
		if (GamePlayOptions.isDominationGame || target_search)
		{
		
		// Find the visible target with the lowest health
		UnityScript.Lang.Array playersPositionsArray = new UnityScript.Lang.Array();
		UnityScript.Lang.Array playersPositionsInAttackRange = new UnityScript.Lang.Array();
		foreach (Transform playerPosition in playersPositions) 
		{
			if (playerPosition == null) continue;

			healthSystem = (BallHealthSystem)playerPosition.GetComponent(typeof(BallHealthSystem));
			if (playerPosition.gameObject.active && 
				healthSystem.bodyObject.active && playerPosition.position != transform.position) {
				if (!Physics.Linecast (transform.position, playerPosition.position, out hit, layer_mask) || hit.transform == playerPosition) {
					float distToTarget = Vector3.Distance(transform.position, playerPosition.position);
					// attackRange decides whether a player is a candidate. The second test keeps a
					// subset strictly inside the weapon's current minimum and maximum shot radii.
					if (distToTarget < attackRange) playersPositionsArray.Add(playerPosition);
					if (distToTarget < playerWeapon.currentShotMaxRadius && distToTarget > playerWeapon.currentShotMinRadius)
						playersPositionsInAttackRange.Add(playerPosition);
				}
			}
		}

		if (playersPositionsArray.length == 0)
		{
			// When no candidate remains while attacking, the bot drops to the slower search
			// polling rate. It also starts the search timeout, clears its path and stops strafing.
			if (AIState == 1) // target lost after shooting, switch to searching
			{
				CancelInvoke("CanSeeTarget");
				InvokeRepeating("CanSeeTarget", 1.0f/seeTargetPFInSearchPlayer, 1.0f / seeTargetPFInSearchPlayer);
				searchPlayerTimeout = GamePlayOptions.EasyBotTimeToSearchEnemy;
				calculateBotStrongTimer = 1.0f;
				aStarAlgorythm.pathList.Clear ();
				
				flagOfStopingTranslation = true;
				isStraifing = false;
				straifingTimer = 0;
				AIState = 2;
			} else
			if (AIState == 4)
			{
				// Before the target is dropped, the enemy bot's attacker list is told to remove
				// this bot.
				if (target != null && target.tag == "Enemy") {
					aiComponent = (AI)target.gameObject.GetComponent(typeof(AI));
					aiComponent.RemoveFromAtackingMe(transform);
				}

				target = null;
				AIState = 3;
			}

		}
		else
		{
			// Players inside the shot window take priority. The wider list is used only when none
			// of them qualify.
			if (playersPositionsInAttackRange.length > 0)
			{
				playersPositionsArray.Clear ();
				playersPositionsArray = playersPositionsInAttackRange;
			}
	
			BallHealthSystem currentHealthSystem = null;
			Transform currentTransform = (Transform)playersPositionsArray[0];
			currentHealthSystem = (BallHealthSystem)currentTransform.gameObject.GetComponent(typeof(BallHealthSystem));
	
			float lowestHealth = currentHealthSystem.getHealthPercents();
			int lowestHealthIndex = 0;
	
			for (int i = 1; i < playersPositionsArray.length; i++)
			{
				currentTransform = (Transform)playersPositionsArray[i];
				currentHealthSystem = (BallHealthSystem)currentTransform.gameObject.GetComponent(typeof(BallHealthSystem));
	
				float health = currentHealthSystem.getHealthPercents();

				// With >= a tie moves the choice to the later index. For example, healths 40, 25,
				// 25 select index 2.
				if (lowestHealth >= health)
				{
					lowestHealthIndex = i;
					lowestHealth= health;
				}
			}
	
			target = (Transform)playersPositionsArray[lowestHealthIndex];
			playerWeapon.targetTransform = target;
			lastVisiblePlayerPosition = target.position;
	
			// On entering state 1 the target bot records this attacker, polling switches to the
			// attack rate, and rounding and strafing are reset.
			if (AIState == 0 || AIState == 2)
			{
				if (target.tag == "Enemy") {
					aiComponent = (AI)target.gameObject.GetComponent(typeof(AI));
					aiComponent.AddToAtackingMe(transform);
				}
				CancelInvoke("CanSeeTarget");
				InvokeRepeating("CanSeeTarget", 1.0f /seeTargetPFInAttackPlayer , 1.0f /seeTargetPFInAttackPlayer);
				RoundingState = 0;
				isStraifing = false;
				straifingTimer = 0;
				AIState = 1;
			} else
			if (AIState == 3)
			{
				if (target.tag == "Enemy") {
					aiComponent = (AI)target.gameObject.GetComponent(typeof(AI));
					aiComponent.AddToAtackingMe(transform);
				}
				AIState = 4;
			}

		}
		}
	}

	public override void changeAIStateAfterFindPathForBonus()
	{
		AI aiComponent = null;
		// Outside domination, states 0 and 2 drop the current target and move to 3, while any
		// other state stops movement and moves to 4. Domination only sets
		// dominationInfo.stopSearchPath.
		if (!GamePlayOptions.isDominationGame)
			if (AIState == 0 || AIState == 2)
			{
				if (target != null && target.tag == "Enemy") {
					aiComponent = (AI)target.gameObject.GetComponent(typeof(AI));
					aiComponent.RemoveFromAtackingMe(transform);
				}
				
				target = null;
				AIState = 3;
			} else {

				flagOfStopingTranslation = true;
				isStraifing = false;
				straifingTimer = 0;
				AIState = 4;	
			}
		else
			dominationInfo.stopSearchPath = true;
	}

	public override void Initialize()
	{
		base.Initialize ();
		
		// A GameObject named "AIManager" with an AIManager component must exist when this runs.
		aiManager = (AIManager)GameObject.Find("AIManager").GetComponent(typeof(AIManager));
		seeTargetPFInPatrol = aiManager.seeTargetPFInPatrol;
		seeTargetPFInAttackPlayer = aiManager.seeTargetPFInAttackPlayer;
		seeTargetPFInSearchPlayer = aiManager.seeTargetPFInSearchPlayer;
		if (!GamePlayOptions.isDominationGame)
		{
			float seeForBonusPerSecond = aiManager.seeForBonusPerSecond;
			// Each rate is in calls per second, so the delay is its inverse; a rate of 4 gives
			// 0.25 s between calls.
			InvokeRepeating("SearchForBonus", 1.0f/seeForBonusPerSecond , 1.0f/seeForBonusPerSecond	);
			AIState = 0;
		}
		else
		{
			AIState = 3;
			dominationMakeDecisionRate = DominationManager.MakeDecisionRate;
			dominationInfo.DomAIState = DOMINATION_TYPES.DOM_INITIALL_VALUE;
			dominationInfo.DomTarget = null;
		}

		InvokeRepeating ("weaponMakeDecision",1.0f,1.0f);

		Character = (CharacterController)GetComponent(typeof(CharacterController));
		lastVisitedWayPoint = null;
		RoundingState = 0;

		curWayPoint = AutoWayPoint.FindClosest (transform.position);
		aStarAlgorythm = new BaseAStarResult ();
		FindBonusObjects();
		
		flagIsLowAmountForBonus = false;
		startTurningMovement = false;
		
		InvokeRepeating("CanSeeTarget", 1.0f/seeTargetPFInPatrol, 1.0f/seeTargetPFInPatrol);
		
		flagOfStopingTranslation = true;
		changingClosestPointRate = 0;

		// The nearest round point is looked up by index in RoundPointsManager.roundPointList.
		currentClosestPoint = RoundPointsManager.roundPointList[
			BaseAStarAlgorythm.FindClosestPointToPosition(transform.position, this)];
		isWorking = false;
	}
	
	public override GameObject[] GetMyPartners()
    {
        // The partner array is built once and then cached until Start resets it. Team 1 reads the
        // blue transforms and any other team number reads the red ones.
        if (ReferenceEquals(myPartners, null))
        {

            var myPartnersTransform = healthComponent.teamNumber == 1 ? AIManager.bluePlayersTransforms : AIManager.redPlayersTransforms;
            myPartners = new UnityScript.Lang.Array(myPartnersTransform.Length).ToBuiltin(typeof(GameObject)) as GameObject[];
            for (int i = 0; i < myPartnersTransform.Length; i++)
                myPartners[i] = myPartnersTransform[i].gameObject;
        }
        return myPartners;
    }
}
