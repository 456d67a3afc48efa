using UnityEngine;
using System.Collections;

/// <summary>
/// A bot's brain, shared by the offline AI and the network NetAI. The subclasses decide what the
/// bot sees (CanSeeTarget); this class walks the path graph, fights, looks for bonuses and
/// reacts to deaths and teleports. The manager's main loop calls UpdateMovement every frame.
///
/// AIState: 0 patrols, 1 fights a seen target, 2 searches where the target was last seen,
/// 3 walks a path (to a bonus or, in domination, a point), 4 fights while walking that path.
/// RoundingState 4 means it rams taranTarget.
/// </summary>
[System.Serializable]
public class BaseAI : MonoBehaviour
{
	public BaseAIManager aiManager;
	public BallHealthSystem healthComponent;
	public WeaponScript playerWeapon;

	public Transform target;
	public Transform taranTarget;
	public Vector3 lastVisiblePlayerPosition;
	public int AIState;
	public int RoundingState;
	public BOT_COMPLEXITY_TYPES BotComplexity;

	public bool isStraifing;
	public bool flagOfStopingTranslation;
	public bool startTurningMovement;
	public bool flagIsLowAmountForBonus;
	public bool isWorking;

	public float straifingTimer;
	public float changingClosestPointRate;
	public float attackRange = 15;
	public float seeTargetPFInPatrol;
	public float seeTargetPFInAttackPlayer;
	public float seeTargetPFInSearchPlayer;
	public float searchPlayerTimeout;
	public float calculateBotStrongTimer;
	public float dominationMakeDecisionRate;
	public float currentIntervalBetweenShoots;

	public BaseAStarResult aStarAlgorythm = new BaseAStarResult();
	public BaseInfoForDomination dominationInfo;
	public CharacterController Character;
	public AutoWayPoint curWayPoint;
	public AutoWayPoint lastVisitedWayPoint;
	public PointScript currentClosestPoint;

	private float _strafeSide = 1;
	private UnityScript.Lang.Array _atackingMe = new UnityScript.Lang.Array();

	public virtual void Start()
	{
	}

	public virtual void Initialize()
	{
		healthComponent = (BallHealthSystem)GetComponent(typeof(BallHealthSystem));
		playerWeapon = (WeaponScript)transform.Find("Weapon").GetComponent(typeof(WeaponScript));
		playerWeapon.AIObject = this;
		dominationInfo = (BaseInfoForDomination)GetComponent(typeof(BaseInfoForDomination));
		_atackingMe.Clear();
		target = null;
		taranTarget = null;
		isStraifing = false;
		straifingTimer = 0;
		currentIntervalBetweenShoots = 0;
		aStarAlgorythm.pathList.Clear();
	}

	public virtual void CanSeeTarget()
	{
	}

	public virtual void changeAIStateAfterFindPathForBonus()
	{
	}

	public virtual GameObject[] GetMyPartners()
	{
		return new GameObject[0];
	}

	public virtual void OnDrawGizmos()
	{
	}

	public virtual void Main()
	{
	}

	#region Targets

	public void AddToAtackingMe(Transform attacker)
	{
		if (!ContainsAttacker(attacker)) _atackingMe.Add(attacker);
	}

	public void RemoveFromAtackingMe(Transform attacker)
	{
		for (int i = 0; i < _atackingMe.length; i++)
			if ((Transform)_atackingMe[i] == attacker)
			{
				_atackingMe.RemoveAt(i);
				return;
			}
	}

	bool ContainsAttacker(Transform attacker)
	{
		foreach (Transform t in _atackingMe) if (t == attacker) return true;
		return false;
	}

	// The network forms: each copy keeps its own list, as RPCs bring the same calls everywhere.
	public void NetAddToAtackingMe(Transform attacker)
	{
		AddToAtackingMe(attacker);
	}

	public void NetRemoveFromAtackingMe(Transform attacker)
	{
		RemoveFromAtackingMe(attacker);
	}

	/// <summary>
	/// A ball died: a bot that fought it goes back to patrol (to its point in domination), and
	/// one that rammed it stops.
	/// </summary>
	public virtual void targetDie(Transform dieTarget)
	{
		RemoveFromAtackingMe(dieTarget);
		if (taranTarget == dieTarget)
		{
			taranTarget = null;
			RoundingState = 0;
		}
		if (target != dieTarget) return;
		target = null;
		playerWeapon.targetTransform = null;
		isStraifing = false;
		startTurningMovement = false;
		if (AIState == 1 || AIState == 2)
		{
			AIState = 0;
			CancelInvoke("CanSeeTarget");
			InvokeRepeating("CanSeeTarget", 1.0f / seeTargetPFInPatrol, 1.0f / seeTargetPFInPatrol);
		}
		else if (AIState == 4) AIState = 3;
	}

	public void StopAllInvokesAfterDie()
	{
		CancelInvoke();
		StopAllCoroutines();
		target = null;
		taranTarget = null;
		aStarAlgorythm.pathList.Clear();
		isWorking = false;
	}

	#endregion

	#region Paths

	void UpdateClosestPoint()
	{
		if (RoundPointsManager.roundPointList.Length == 0) return;
		currentClosestPoint = RoundPointsManager.roundPointList[BaseAStarAlgorythm.FindClosestPointToPosition(transform.position, this)];
	}

	/// <summary>
	/// Plans the way through the path points to position, which the path ends with. now changes
	/// nothing: the new path takes over at once either way.
	/// </summary>
	public void FindPathTo(Vector3 position, bool now)
	{
		UpdateClosestPoint();
		PointScript goal = RoundPointsManager.roundPointList.Length > 0
			? RoundPointsManager.roundPointList[BaseAStarAlgorythm.FindClosestPointToPosition(position, this)]
			: null;
		BaseAStarAlgorythm.FindPath(currentClosestPoint, goal, aStarAlgorythm);
		aStarAlgorythm.pathList.Add(position);
	}

	public void StopTranslationForTeleport()
	{
		aStarAlgorythm.pathList.Clear();
		UpdateClosestPoint();
	}

	bool HasPath
	{
		get { return aStarAlgorythm.pathList.length > 0; }
	}

	// Whether the path ends at a position of FindPathTo's rather than at a patrol point.
	bool HasPathGoal
	{
		get
		{
			UnityScript.Lang.Array path = aStarAlgorythm.pathList;
			return path.length > 0 && path[path.length - 1] is Vector3;
		}
	}

	// The direction to the next step of the path, dropping the steps already reached: the path
	// points, then the position FindPathTo put after them.
	Vector3 FollowPath()
	{
		while (aStarAlgorythm.pathList.length > 0)
		{
			object step = aStarAlgorythm.pathList[0];
			if (step is Vector3)
			{
				Vector3 goal = (Vector3)step;
				if (BaseAStarAlgorythm.DistanceIn2D(transform.position, goal) > 0.3f)
					return Flat(goal - transform.position);
			}
			else
			{
				PointScript next = (PointScript)step;
				if (next && BaseAStarAlgorythm.DistanceIn2D(transform.position, next.transform.position) > 0.5f)
					return Flat(next.transform.position - transform.position);
				currentClosestPoint = next;
			}
			aStarAlgorythm.pathList.Shift();
		}
		return Vector3.zero;
	}

	static Vector3 Flat(Vector3 v)
	{
		v.y = 0;
		return v.normalized;
	}

	#endregion

	#region Bonuses

	// The bots read BaseAIManager.bonusesObjects as it is when they look, so there is nothing to
	// gather here.
	public void FindBonusObjects()
	{
	}

	BonusLogic NearestBonus(BonusLogic.BonusKind kind, Transform awayFrom)
	{
		BonusLogic best = null;
		float distance = Mathf.Infinity;
		foreach (BonusLogic bonus in BaseAIManager.bonusesObjects)
		{
			if (!bonus || !bonus.isAvailable || bonus.kind != kind) continue;
			if (kind == BonusLogic.BonusKind.Weapon && playerWeapon.haveWeaponOfType(bonus.weaponType)) continue;
			if (kind == BonusLogic.BonusKind.Ammo && (!playerWeapon.haveWeaponOfType(bonus.weaponType) || playerWeapon.isAmmoMaximumForType(bonus.weaponType))) continue;
			float d = BaseAStarAlgorythm.DistanceIn2D(transform.position, bonus.transform.position);
			if (awayFrom && BaseAStarAlgorythm.DistanceIn2D(awayFrom.position, bonus.transform.position) < d) continue;
			if (d < distance)
			{
				distance = d;
				best = bonus;
			}
		}
		return best;
	}

	void GoToBonus(BonusLogic bonus)
	{
		FindPathTo(bonus.transform.position, true);
		changeAIStateAfterFindPathForBonus();
	}

	/// <summary>
	/// Invoked a few times a second outside domination: a bot that is not fighting goes for a
	/// first-aid kit when hurt, else for ammo of a weapon it runs low on, else for a weapon it
	/// lacks.
	/// </summary>
	public void SearchForBonus()
	{
		if (AIState == 1 || AIState == 4 || !healthComponent.bodyObject.active) return;
		if (AIState == 3 && HasPath) return;
		flagIsLowAmountForBonus = playerWeapon.weaponType > 1 && playerWeapon.getAmmoPercent(playerWeapon.weaponType) < 0.3f;
		BonusLogic bonus = null;
		if (healthComponent.healthPoints <= healthComponent.healthLimitForSearch)
			bonus = NearestBonus(BonusLogic.BonusKind.Health, null);
		if (!bonus && flagIsLowAmountForBonus)
			bonus = NearestBonus(BonusLogic.BonusKind.Ammo, null);
		if (!bonus)
			bonus = NearestBonus(BonusLogic.BonusKind.Weapon, null);
		if (bonus) GoToBonus(bonus);
	}

	public void FindNearestHealthBox(Transform awayFrom)
	{
		BonusLogic bonus = NearestBonus(BonusLogic.BonusKind.Health, awayFrom);
		if (bonus) GoToBonus(bonus);
	}

	/// <summary>
	/// A hard bot whose health fell to the search limit while someone fights it backs off.
	/// </summary>
	public bool IsNecessaryRetreatMove()
	{
		return BotComplexity == BOT_COMPLEXITY_TYPES.HARD_BOT
			&& healthComponent.healthPoints <= healthComponent.healthLimitForSearch
			&& (_atackingMe.length > 0 || target);
	}

	/// <summary>
	/// Heads for a first-aid kit away from its foe, or else for the path point farthest from it.
	/// </summary>
	public void StartRetreatMove()
	{
		Transform foe = target;
		FindNearestHealthBox(foe);
		if (HasPathGoal || !foe) return;
		PointScript farthest = null;
		float distance = 0;
		foreach (PointScript point in RoundPointsManager.roundPointList)
		{
			float d = BaseAStarAlgorythm.DistanceIn2D(foe.position, point.transform.position);
			if (d > distance)
			{
				distance = d;
				farthest = point;
			}
		}
		if (!farthest) return;
		FindPathTo(farthest.transform.position, true);
		changeAIStateAfterFindPathForBonus();
	}

	/// <summary>
	/// Circles around the target for two seconds.
	/// </summary>
	public void StartTurningMovement()
	{
		startTurningMovement = true;
		_strafeSide = Random.value < 0.5f ? -1 : 1;
		CancelInvoke("StopTurningMovement");
		Invoke("StopTurningMovement", 2);
	}

	public void StopTurningMovement()
	{
		startTurningMovement = false;
	}

	#endregion

	#region Weapon

	/// <summary>
	/// Invoked once a second: the weapon picks what to fire.
	/// </summary>
	public void weaponMakeDecision()
	{
		if (!healthComponent.bodyObject.active || PauseManagerScript.isPaused) return;
		playerWeapon.makeDecision();
	}

	public IEnumerator Shoot()
	{
		currentIntervalBetweenShoots = 0;
		if (target) transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
		yield return playerWeapon.StartCoroutine(playerWeapon.Shoot());
	}

	#endregion

	/// <summary>
	/// One frame of the bot: it moves as its state says and fires when its weapon is ready.
	/// </summary>
	public virtual void UpdateMovement(float deltaTime)
	{
		if (!healthComponent || !healthComponent.bodyObject.active || PauseManagerScript.isPaused) return;
		currentIntervalBetweenShoots += deltaTime;
		if (flagOfStopingTranslation)
		{
			flagOfStopingTranslation = false;
			UpdateClosestPoint();
		}
		changingClosestPointRate -= deltaTime;
		if (changingClosestPointRate <= 0)
		{
			changingClosestPointRate = 0.5f;
			if (!HasPath) UpdateClosestPoint();
		}

		Vector3 move = Vector3.zero;
		bool fighting = (AIState == 1 || AIState == 4) && target && target.gameObject.active;
		if (RoundingState == 4 && taranTarget)
		{
			move = HasPath && AIState != 1 ? FollowPath() : Flat(taranTarget.position - transform.position);
		}
		else if (fighting && AIState == 1)
		{
			float distance = BaseAStarAlgorythm.DistanceIn2D(transform.position, target.position);
			Vector3 toTarget = Flat(target.position - transform.position);
			straifingTimer -= deltaTime;
			if (distance > playerWeapon.currentShotMaxRadius * 0.8f) move = toTarget;
			else if (distance < playerWeapon.currentShotMinRadius + 1) move = -toTarget;
			else
			{
				if (straifingTimer <= 0)
				{
					isStraifing = true;
					straifingTimer = Random.Range(0.5f, 1.5f);
					_strafeSide = -_strafeSide;
				}
				move = new Vector3(toTarget.z, 0, -toTarget.x) * _strafeSide * (startTurningMovement ? 1 : 0.6f);
			}
		}
		else if (AIState == 2)
		{
			searchPlayerTimeout -= deltaTime;
			if (!HasPath) FindPathTo(lastVisiblePlayerPosition, false);
			move = FollowPath();
			if (searchPlayerTimeout <= 0 || !HasPath) BackToPatrol();
		}
		else if (AIState == 3 || AIState == 4)
		{
			move = FollowPath();
			if (!HasPath && !GamePlayOptions.isDominationGame)
			{
				if (AIState == 4) AIState = 1;
				else BackToPatrol();
			}
		}
		else
		{
			if (!HasPath) Wander();
			move = FollowPath();
		}

		if (fighting)
		{
			transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
			float distance = Vector3.Distance(transform.position, target.position);
			if (distance <= playerWeapon.currentShotMaxRadius && !playerWeapon.specialIsShooting && playerWeapon.canIShootWithInterval(currentIntervalBetweenShoots))
				StartCoroutine(Shoot());
		}
		else if (move != Vector3.zero) transform.LookAt(transform.position + move);

		Character.Move((move * GamePlayOptions.playerMovementSpeed + Physics.gravity) * deltaTime);
	}

	void BackToPatrol()
	{
		AIState = 0;
		aStarAlgorythm.pathList.Clear();
		CancelInvoke("CanSeeTarget");
		InvokeRepeating("CanSeeTarget", 1.0f / seeTargetPFInPatrol, 1.0f / seeTargetPFInPatrol);
	}

	// Patrol: on to a random neighbour of the nearest point.
	void Wander()
	{
		if (!currentClosestPoint) UpdateClosestPoint();
		if (!currentClosestPoint) return;
		PointScript[] next = currentClosestPoint.connectedPoints;
		PointScript point = next.Length > 0 ? next[Random.Range(0, next.Length)] : null;
		if (!point) point = RoundPointsManager.roundPointList[Random.Range(0, RoundPointsManager.roundPointList.Length)];
		aStarAlgorythm.pathList.Clear();
		aStarAlgorythm.pathList.Add(point);
	}
}
