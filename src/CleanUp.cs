/*
 * Drives one fired projectile from spawn to destruction. Start reads speed, damage range and
 * lifetime from GamePlayOptions tables indexed by weaponType, and gives grenade and acid shots a
 * parabolic arc. Update flies that arc, then hands the body to physics and destroys the object
 * once its lifetime runs out. OnTriggerEnter picks a behaviour by weaponType: direct hit,
 * distance-based area damage over the targets from getBallsForDamage, an acid pool, or plasma that
 * stops and grows in PlasmaExplosion while further contacts still hurt. Network games route damage
 * through NetApplyDamage, others through ApplyDamage.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CleanUp : MonoBehaviour
{
	/// <summary>
	/// Seconds since spawn, compared with secondsLeft in Update.
	/// </summary>
	private float timer = 0.0f;
	public float secondsLeft;
	public float bulletDamageMax;
	public float bulletDamageMin;
	public bool emmiterHasQuad;

	public Transform Emmiter;
	
	public GameObject explosionPrefab;
    public GameObject acidExplosionPrefab;
    public GameObject acidPoolPrefab;

	public int weaponType = 0;
	
	public float shootAngle;
	public float shootForce;
	
	public Vector3 finishPosition;
	
	private bool plasmaIsScaling = false;
		
	public float bulletVelocity;
	
	public bool dontTrigger;
	
	//Vars for smooth high shoot acid and grenades
	private float aOfHighShoot;
	private float bOfHighShoot;
	private float cOfHighShoot;
	private float tOfHighShoot;
	private Vector2 firstPointOfHightShot;
	
	public bool dontDamage;
	
	//start for cleanup
    public virtual void Start()
    {
		bulletVelocity = GamePlayOptions.BulletsVelocitys[weaponType];
		
		bulletDamageMax = GamePlayOptions.WeaponsDamagesMax[weaponType];
		bulletDamageMin = GamePlayOptions.WeaponsDamagesMin[weaponType];
		
		// A shooter with the quad flag doubles both ends of the damage range, e.g. 10..20 becomes
		// 20..40.
		if (emmiterHasQuad) 
		{
			bulletDamageMax *= 2;
			bulletDamageMin *= 2;
		}
	
		// Only grenades and acid fly the scripted arc; until it ends, Update moves them directly
		// and OnTriggerEnter ignores all contacts.
		dontTrigger = (weaponType == (int)WEAPON_TYPES.GRENADE || weaponType == (int)WEAPON_TYPES.ACID) ? true : false;
		if (dontTrigger)
		{
			// Height follows a*t*t + b*t + c with a = -4H and b = 4H, so at t = 0 and t = 1 it
			// equals the start height c, and at t = 0.5 it peaks at c + H.
			aOfHighShoot = -4*((weaponType != (int)WEAPON_TYPES.GRENADE) ? GamePlayOptions.acidShotH : GamePlayOptions.grenadeShotH);
			bOfHighShoot = 4*((weaponType != (int)WEAPON_TYPES.GRENADE) ? GamePlayOptions.acidShotH : GamePlayOptions.grenadeShotH);
			cOfHighShoot = transform.position.y;
			tOfHighShoot = 0;
			// Start of the horizontal lerp toward finishPosition; x and z are kept, with z stored
			// in the vector's y.
			firstPointOfHightShot = new Vector2(transform.position.x, transform.position.z);
		}
		
		secondsLeft = GamePlayOptions.BulletsLifeTime[weaponType];
	}

	public virtual void DestroyBullet()
	{
		//deleting the object 
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		timer += Time.deltaTime;
		
		if (dontTrigger)
		{
			// Normalised flight time: with a shot delta time of 2, t reaches 1 after 2 seconds of
			// frames.
			tOfHighShoot += Time.deltaTime / ((weaponType != (int)WEAPON_TYPES.GRENADE) ? GamePlayOptions.acidShotDeltaTime : GamePlayOptions.grenadeShotDeltaTime);
			if (tOfHighShoot < 1)
			{
				Vector2 secondPointOfHightShot = new Vector2(finishPosition.x, finishPosition.z);
				Vector2 tempPos = Vector2.Lerp(firstPointOfHightShot, secondPointOfHightShot, tOfHighShoot);
				transform.position = new Vector3(tempPos.x,
						aOfHighShoot*tOfHighShoot*tOfHighShoot + bOfHighShoot*tOfHighShoot + cOfHighShoot,
						tempPos.y);
				// The lifetime check below is skipped while arcing, though timer keeps counting.
				return;
			}
			else
			{
				// Landing: the object snaps to finishPosition and collisions are enabled again.
				dontTrigger = false;
				transform.position = finishPosition;
				Vector2 vel = new Vector2(finishPosition.x - firstPointOfHightShot.x, finishPosition.z - firstPointOfHightShot.y);
				// 12 units per second along the flight direction plus 12 downward, so the body
				// keeps moving into what lies below; if start and finish coincide, only the
				// downward part remains.
				vel = 12 * vel.normalized;
				Vector3 vel3 = new Vector3(vel.x, -12, vel.y);
				rigidbody.velocity = vel3;
			}
		}
		
		if (timer > secondsLeft) 
		{
			DestroyBullet();
		}
	}
	
	/// <summary>
	/// Targets that area damage should test, chosen by game mode. With team 1 and three networked
	/// targets it returns four entries, the last being the shooter's own Emmiter; team games
	/// without a network also append Emmiter; other modes return every AI target.
	/// </summary>
	public virtual Transform[] getBallsForDamage(int teamNumber)
	{
		if (NetworkOptions.isNetworkGame)
		{
			NetworkManager nm = GameSingleton.NM;
			GameObject[] balls = nm.getTargetsObjectsForTeam(teamNumber);
			
			Transform[] res = null;
			res = (teamNumber != 0) ? new Transform[balls.Length + 1] : new Transform[balls.Length];
			for (int i = 0; i < balls.Length; i++)
			{
				res[i] = balls[i].transform;
			}
			if (teamNumber != 0)
				res[balls.Length] = Emmiter;
			return res;
		}
		else if (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch)
		{
			AIManager aiManager = (AIManager) FindObjectOfType(typeof(AIManager));
			
			var balls = new UnityScript.Lang.Array(aiManager.getTargetsObjectsForTeam(teamNumber));
			balls.Add(Emmiter);
			return (Transform[])balls.ToBuiltin(typeof(Transform));
		}
		else 
			return AIManager.targetsObjects;
	}
	
	//Applies a calculated damage when bullet has hit anything
	//Actually only bullet can damage stuff
	//that means in next initialization functions you will find 
	//instantiating of explosions prefabsa and destroying bullets
	public virtual void OnTriggerEnter(Collider hit)
	{
		// No effect while the arc is running or once the shooter's transform is gone.
		if (dontTrigger || Emmiter == null) return;
		// Projectiles pass through each other.
		if (hit.tag == "BulletTag") return; 
		//If Plasma bullet is scalling, it's allowed to damage only in this moment
		//That means on animation time
		
	    BallHealthSystem   bHS;
		Transform[] ballsForDamage;
		
		// Effects and grenade damage are centred half a unit below a hit unit and half a unit
		// above anything else.
		Vector3 yChange = (hit.tag == "Enemy" || hit.tag == "Player") ? new Vector3(0, -0.5f, 0) : new Vector3(0, 0.5f, 0);

		
		// This weapon explodes on units or walls tagged for it, and it damages only the unit it
		// struck, at full damage.
		if (weaponType == (int)WEAPON_TYPES.GRAVY)
		{
			if (hit.transform != Emmiter)
				if (hit.tag == "WallsForGravi" || hit.tag == "Enemy" || hit.tag == "Player")
				{
					if (hit.tag != "WallsForGravi")
					{
						bHS = (BallHealthSystem) hit.gameObject.GetComponent(typeof(BallHealthSystem));
						if (NetworkOptions.isNetworkGame)
							bHS.NetApplyDamage(bulletDamageMax, Emmiter.position, Emmiter.networkView.viewID, weaponType);
						else
							bHS.ApplyDamage(bulletDamageMax, Emmiter.gameObject, weaponType);
					}
					Instantiate(explosionPrefab, transform.position, explosionPrefab.transform.rotation);
					DestroyBullet();
				}
		}
		else if (plasmaIsScaling)
		{
			if (hit.tag == "Enemy" || hit.tag == "Player")
				ApplyPlazmaDamage(hit.gameObject);
		}
		else if (hit.transform != Emmiter) 	
			if (hit.tag == "Player" || hit.tag == "Enemy" || hit.tag == "CollidingWall") 
				if (weaponType == (int)WEAPON_TYPES.PLASMA)
				{
					if (hit.tag == "Enemy" || hit.tag == "Player")
						ApplyPlazmaDamage(hit.gameObject);	
	
					// The plasma halts in place and starts growing; PlasmaExplosion destroys it
					// when the growth ends.
					Rigidbody thisRB = (Rigidbody) gameObject.GetComponent(typeof(Rigidbody));
					thisRB.velocity = Vector3.zero;
					Instantiate(GameSingleton.SM.plasmaExplosion, transform.position, Quaternion.identity);					
					StartCoroutine(PlasmaExplosion());
				}
				else if (weaponType == (int)WEAPON_TYPES.ACID)
				{
					Instantiate(acidExplosionPrefab, transform.position + yChange, acidExplosionPrefab.transform.rotation);
	
					// The pool is moved to the impact point offset by yChange and told which
					// emmiter fired it.
					GameObject newPool = (GameObject)Instantiate(acidPoolPrefab, new Vector3(0, 50, 0), acidPoolPrefab.transform.rotation);
					newPool.transform.position = transform.position + yChange;
					AcidScript poolsScript = (AcidScript) newPool.GetComponent(typeof(AcidScript));
					poolsScript.emmiter = Emmiter.gameObject;
					
					DestroyBullet();
				}
				else if (weaponType == (int)WEAPON_TYPES.GRENADE) //grenade
				{
					Vector3 upExpPos = transform.position + yChange;
					// When dontDamage is set, the explosion still plays but nobody is hurt.
					if (!dontDamage)
					{
					
						bHS = (BallHealthSystem) Emmiter.gameObject.GetComponent(typeof(BallHealthSystem));
						ballsForDamage = getBallsForDamage(bHS.teamNumber);
						
						foreach (Transform ts in ballsForDamage) 
						if (ts.gameObject.active)
					{
						var dist = Vector3.Distance(ts.position, upExpPos);
						float damage;
						// Three bands: a target 1 unit away inside the small radius takes the big
						// damage, one between small and middle takes the middle damage, one
						// between middle and big takes the small damage, and one beyond the big
						// radius takes nothing.
						if (dist <= GamePlayOptions.grenadeBigRadius)
						{
							if (dist <= GamePlayOptions.grenadeSmallRadius) 
								damage = GamePlayOptions.grenadeBigDamage;
							else if (dist <= GamePlayOptions.grenadeMiddleRadius)
								damage = GamePlayOptions.grenadeMiddleDamage;
							else 
								damage = GamePlayOptions.grenadeSmallDamage;

								bHS = (BallHealthSystem) ts.gameObject.GetComponent(typeof(BallHealthSystem));
								if (NetworkOptions.isNetworkGame)
									bHS.NetApplyDamage(damage, Emmiter.position, Emmiter.networkView.viewID, weaponType);
								else
									bHS.ApplyDamage(damage, Emmiter.gameObject, weaponType);
						}
 
					}
					
					}
					Instantiate(explosionPrefab, transform.position + yChange, explosionPrefab.transform.rotation);
					DestroyBullet();
				}
				else if (weaponType == (int)WEAPON_TYPES.ROCKET) 
				{
					if (!dontDamage)
					{
						bHS = (BallHealthSystem) Emmiter.gameObject.GetComponent(typeof(BallHealthSystem));
						ballsForDamage = getBallsForDamage(bHS.teamNumber);
						
						foreach (Transform ts in ballsForDamage) 
							if (ts.gameObject.active)
						{
						var dist = Vector3.Distance(ts.position, transform.position);
						if (dist <= GamePlayOptions.rocketBigRadius)
						{
							// Inside the small radius the target takes bulletDamageMax; out to the
							// big radius it takes bulletDamageMin.
							var currDamage = (dist <= GamePlayOptions.rocketSmallRadius) ? bulletDamageMax : bulletDamageMin;
							bHS = (BallHealthSystem) ts.gameObject.GetComponent(typeof(BallHealthSystem));
							if (NetworkOptions.isNetworkGame)
								bHS.NetApplyDamage(currDamage, Emmiter.position, Emmiter.networkView.viewID, weaponType);
							else
								bHS.ApplyDamage(currDamage, Emmiter.gameObject, weaponType);
						}
						
						}
					}
					Instantiate(explosionPrefab, transform.position, explosionPrefab.transform.rotation);
					DestroyBullet();
				
				}
				else
				{
					// The default weapon damages only the unit it hit, and only if that unit is
					// active; walls just get the explosion.
					if (hit.tag == "Player" || hit.tag == "Enemy")
					{
						bHS = (BallHealthSystem) hit.gameObject.GetComponent(typeof(BallHealthSystem));
						if (hit.gameObject.active)
							if (NetworkOptions.isNetworkGame)
								bHS.NetApplyDamage(bulletDamageMax, Emmiter.position, Emmiter.networkView.viewID, weaponType);
							else
								bHS.ApplyDamage(bulletDamageMax, Emmiter.gameObject, weaponType);
					}	
					
					//creating explosions
					Instantiate(explosionPrefab, transform.position, explosionPrefab.transform.rotation);
					//kill bullet
					DestroyBullet();
				}
	}
	
	//Applies damage to ball, if it has touched plasma, while scaling.
	public virtual void ApplyPlazmaDamage(GameObject ballGameObject)
	{
		Debug.Log("Plazma found ball!!!");
		// Applies full damage on each call, so each contact during growth counts separately.
		BallHealthSystem bHS = (BallHealthSystem) ballGameObject.GetComponent(typeof(BallHealthSystem));
		if (NetworkOptions.isNetworkGame)
			bHS.NetApplyDamage(bulletDamageMax, Emmiter.position, Emmiter.networkView.viewID, weaponType);
		else
			bHS.ApplyDamage(bulletDamageMax, Emmiter.gameObject, weaponType);
	}
	
	public virtual IEnumerator PlasmaExplosion()
	{
	
		float time = GamePlayOptions.PlasmaAnimationDelay;
		Vector3 startScale = new Vector3(GamePlayOptions.PlasmaRadiusStart, GamePlayOptions.PlasmaRadiusStart, GamePlayOptions.PlasmaRadiusStart);
		Vector3 endScale = new Vector3(GamePlayOptions.PlasmaRadiusEnd, GamePlayOptions.PlasmaRadiusEnd, GamePlayOptions.PlasmaRadiusEnd);
		plasmaIsScaling = true;
		
		// t climbs by deltaTime / delay, so with a 0.5 second delay the scale reaches its end size
		// after about 0.5 seconds.
		float rate = 1.0f/time;
		float t = 0.0f;
		while (t < 1.0f) 
		{
			t += Time.deltaTime * rate;
			transform.localScale = Vector3.Lerp(startScale, endScale, t);
			yield return null;
		}
		// The scale snaps to its exact end size, since the last step can overshoot t = 1.
		transform.localScale = endScale;
		
		Destroy(gameObject);
	}
}
