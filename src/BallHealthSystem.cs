/*
 * Tracks a ball's health and armor, applies damage, handles death and respawn, and runs two timed
 * power-ups: a damage aura and damage halving. Offline, ApplyDamage changes the state directly;
 * online, NetApplyDamage sends RPCNetApplyDamage to every peer, and only the owner awards frags
 * and broadcasts RPCDie. Both paths end in Die, which alerts the bots, spawns effects, stops
 * player input and hands the object to RespawnScript. Start caches the manager, body and weapon
 * references and must run before Initialize and Update use them. Power-up flags change through
 * timed Invokes, or through RPCSetFitchEffect when online.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BallHealthSystem : MonoBehaviour
{	
	 /// <summary>
	 /// Players start at 100 plus the stored health bonus; bots start at 100.
	 /// </summary>
	 public float healthPoints;//создаю переменное значения
	 /// <summary>
	 /// This also acts as armor. Damage that is not acid drains it before health, and it is capped
	 /// at 100.
	 /// </summary>
	 public float ammoPoints;
	/// <summary>
	/// Start resets this to 50. A medium bot that drops to this much health or less goes looking
	/// for a health box.
	/// </summary>
	public float healthLimitForSearch;
	
	public WeaponScript playerWeapon;
	
	private AIManager AIM;//скрипт ботов
	private NetworkManager NM;//скрипт сеть
	private RigidAssign RA;
	
	public GameObject explosionAnim;//анимация смерти шарика
	
	public GameObject bloodAnim;//анимация крови
	
	public string ballName;//имя шарика
	public int fragCount;
	public int teamNumber;
	
	public HealthControls healthControls;

	public bool hasTaran;
	public bool hasInvul;
	
	/// <summary>
	/// Cooldown for aura damage taken by this ball. Aura carriers read and reset it on the victim,
	/// so one ball takes aura damage at most once per period, whoever deals it.
	/// </summary>
	private float TaranApplyDamageTimer;	
	public GameObject taranEffectAnimation;
	public bool showDamageInfo;

	/// <summary>
	/// Set before Die runs so that the local player's death notice can show the killer; it is empty
	/// for self-kills and unknown killers.
	/// </summary>
	private string WhoKilledMe;
	
	public GameObject bodyObject;
	
	private BaseInfoForDomination dominationInfo;
	/// <summary>
	/// Static, so every ball shares these values; they are reloaded from PlayerPrefs at several
	/// points.
	/// </summary>
	public static int armorAdd;
	public static int healthAdd;
	
	public virtual void DeactivateTaranIn (float seconds)
	{
		// Cancelling first makes a new pickup restart the countdown instead of stacking a second
		// deactivation.
		CancelInvoke("RealDeactivateTaran");
		CancelInvoke("PlaySoundOfTaranDeactivate");
		Invoke("RealDeactivateTaran", seconds);
		// The warning sound is scheduled earlier by the sound's length, so it finishes as the aura
		// ends.
		Invoke("PlaySoundOfTaranDeactivate", seconds - GamePlayOptions.BonusesDisapSoundLength);
	}
	
	public virtual void PlaySoundOfTaranDeactivate ()
	{
		Instantiate(GameSingleton.SM.taranDisappearing, Vector3.zero, Quaternion.identity);
	}

	public virtual void RealDeactivateTaran ()
	{		
		// Offline, the effect object and flag change directly. Online, the change goes through an
		// RPC so every peer clears hasTaran and hides the effect.
		if(!NetworkOptions.isNetworkGame)
		{
			transform.Find("Body").Find("fx_shuriken").gameObject.active = false;
			hasTaran = false;
		}
		else
		{
			SetFitchEffect("fx_shuriken", false);
		}		
	}
	
	public virtual void DeactivateInvulIn (float seconds)
	{
		CancelInvoke("RealDeactivateInvul");
		CancelInvoke("PlaySoundOfInvulDeactivate");
		Invoke("RealDeactivateInvul", seconds);
		Invoke("PlaySoundOfInvulDeactivate", seconds - GamePlayOptions.BonusesDisapSoundLength);
	}
		
	public virtual void PlaySoundOfInvulDeactivate ()
	{
		Instantiate(GameSingleton.SM.invulDisappearing, Vector3.zero, Quaternion.identity);
	}

	/// <summary>
	/// Same pattern as RealDeactivateTaran, applied to the damage-halving effect.
	/// </summary>
	public virtual void RealDeactivateInvul ()
	{		
		if(!NetworkOptions.isNetworkGame)
		{
			transform.Find("Body").Find("fx_god").gameObject.active = false;
			hasInvul = false;
		}
		else
		{
			SetFitchEffect("fx_god", false);
		}
	}
	
	/// <summary>
	/// Reloads the static armorAdd from the stored value when it is not negative and always returns
	/// 0; Initialize reads armorAdd afterwards.
	/// </summary>
	public static int GetArmorAdd()
	{
		
		if(armorAdd >= 0)
		{
			armorAdd = PlayerPrefs.GetInt("armorStore");
		}			
		return 0;
	}
	
	public virtual bool isAmmoMaximum ()
	{
		return ammoPoints == 100;
	}
	
	/// <summary>
	/// Only a Player can report full health, and only at exactly 100 plus the bonus; bots always
	/// get false.
	/// </summary>
	public virtual bool isHealthMaximum ()
	{
		healthAdd = PlayerPrefs.GetInt("healthStore");
		return gameObject.tag == "Player" && healthPoints == (100 + healthAdd);
	}
	
	/// <summary>
	/// Divides by the bonus-raised maximum when a bonus exists. Example: bonus 50 and 75 health
	/// give 75/150 = 0.5.
	/// </summary>
	public virtual float getHealthPercents ()
	{
		healthAdd = PlayerPrefs.GetInt("healthStore");
		if(healthAdd > 0)
		{			
			return healthPoints / (100 +healthAdd);
		}
		else
		{
			return healthPoints / 100;
		}	
	}
	
	public virtual float getArmorPercents ()
	{
		return ammoPoints / 100;
	}
	
	//добавляет патроны
	public virtual void AddAmmo (float ammo)
	{
		// Capped at 100. Only the owning instance forwards the raw amount to the other peers,
		// which apply it through RPCAddAmmo without sending it on.
		ammoPoints = Mathf.Min(ammoPoints + ammo, 100);
		if (gameObject.tag == "Player")
			healthControls.changeAmmoCircleColor(ammoPoints);
		if(networkView != null && networkView.isMine)
		{
			networkView.RPC("RPCAddAmmo", RPCMode.Others, ammo);
		}
	}
	//добавляет здоровье
	public virtual void AddHealth (float health)
	{
		Debug.Log ( "Initliazie one : " + healthAdd.ToString ());
		
		// Below 100, players are capped at 100 plus the bonus and bots at 100. At 100 or more,
		// only players can still gain health, up to their raised cap.
		if(healthPoints < 100)
		{
			if (gameObject.tag == "Player")
			{
				healthPoints = Mathf.Min(healthPoints + health, (100 + healthAdd));	
				healthControls.changeHealthCircleColor(healthPoints);
			}
			else healthPoints = Mathf.Min(healthPoints + health, 100);
		}else if(healthPoints >= 100)
		{
			if(gameObject.tag == "Player")
			{
				healthPoints = Mathf.Min(healthPoints + health, (100 + healthAdd));
				healthControls.changeHealthCircleColor(healthPoints);
			}
		}

		if(networkView != null && networkView.isMine)
		{
			networkView.RPC("RPCAddHealth", RPCMode.Others, health);
		}
	}
	
	/// <summary>
	/// Runs on the remote peers and uses their own static healthAdd for the player cap.
	/// </summary>
	[RPC]
	public virtual void RPCAddHealth (float addHealth)
	{		
		if(gameObject.tag == "Player")
		{
			healthPoints = Mathf.Min(healthPoints + addHealth, (100 + healthAdd));
		}
		else
		{
			healthPoints = Mathf.Min(healthPoints + addHealth, 100);
		}
	}
	
	[RPC]
	public virtual void RPCAddAmmo (float addAmmo)
	{
		ammoPoints = Mathf.Min(ammoPoints + addAmmo, 100);
	}
	//находим
	public virtual void Initialize ()
	{	
		// Resets health, armor and the aura cooldown, and ends both power-ups. Start calls it, and
		// it can be called again to restore a ball.
		healthAdd = PlayerPrefs.GetInt("healthStore");
		TaranApplyDamageTimer = GamePlayOptions.taranApplyTimer;
		if(gameObject.tag == "Player")
		{
			healthPoints = (100 + healthAdd);		
		}
		else 
		{
			healthPoints = 100;
		}
	    // The return value is 0 and is overwritten on the next line by the armorAdd that
	    // GetArmorAdd just loaded.
	    ammoPoints = GetArmorAdd();
		
		ammoPoints = armorAdd;
		
		if(gameObject.tag == "Player" && healthControls != null)
		{
			healthControls.changeHealthCircleColor(healthPoints);
			healthControls.changeAmmoCircleColor(ammoPoints);
		}
		
		// Pending deactivations and warning sounds are cancelled so that a timer from before the
		// reset cannot fire afterwards.
		CancelInvoke("RealDeactivateTaran");
		
		CancelInvoke("RealDeactivateInvul");
		
		CancelInvoke("PlaySoundOfTaranDeactivate");
		
		CancelInvoke("PlaySoundOfInvulDeactivate");
		
		RealDeactivateTaran();
		
		RealDeactivateInvul();
		
		// Set directly because, online, the deactivate calls above only send an RPC.
		hasTaran = false;
		
		hasInvul = false;
	}
	//нахдит
	public virtual void Start (){
		// Online games use NetworkManager for aura targets; offline games use AIManager.
		if(NetworkOptions.isNetworkGame)
		{
			NM = (NetworkManager)FindObjectOfType(typeof(NetworkManager));
			RA = (RigidAssign)gameObject.GetComponent(typeof(RigidAssign));
		}
		else
		{
			AIM = (AIManager)FindObjectOfType(typeof(AIManager));
		}
		
		healthLimitForSearch = 50;
		
		bodyObject = transform.Find("Body").gameObject;
		
		playerWeapon = (WeaponScript)transform.Find("Weapon").GetComponent(typeof(WeaponScript));
		
		fragCount = 0;
		
		// The object must carry BaseInfoForDomination, because damage handling marks it as
		// attacked. It is disabled outside domination games.
		dominationInfo = (BaseInfoForDomination)gameObject.GetComponent(typeof(BaseInfoForDomination));
		
		if(!GamePlayOptions.isDominationGame)
		{
			dominationInfo.enabled = false;
		}
		
		Initialize();//вызывает инициализацию
	} 
	
	//начало
	public virtual void ApplyDamage(float damage, GameObject emmiterObject, int weaponType){		
		// Entry point for non-acid damage; the coroutine overload does the work.
		StartCoroutine(ApplyDamage(damage, emmiterObject, weaponType, false));
	}
	//получение урона
	public virtual IEnumerator ApplyDamage(float  damage, GameObject emmiterObject, int weaponType, bool isAcid)
	{
		// During warm-up, or once the ball is dead, damage is ignored, so a dead ball cannot die
		// twice.
		if(NetworkOptions.inWarmUp || healthPoints <= 0)
		{
			yield break;
		}
		
		AI AIObject = null;
		
		if((gameObject.tag == "Enemy"))
		{
			AIObject = (AI)gameObject.GetComponent(typeof(AI));
			
			// Bots reduce damage by their difficulty multiplier, and the invulnerability power-up
			// then halves the result.
			if(AIObject.BotComplexity == BOT_COMPLEXITY_TYPES.MEDIUM_BOT)
			{
				damage = damage * GamePlayOptions.DamageAbsorbForMediumBot;
			}
			else if(AIObject.BotComplexity == BOT_COMPLEXITY_TYPES.HARD_BOT)
			{
				damage = damage * GamePlayOptions.DamageAbsorbForHardBot;
			}
		}
		
		if(hasInvul)
		{
			damage = damage * 0.5f;
		}
		
		// Armor absorbs first, and any excess goes into health. Example: 20 armor and 30 damage
		// leave armor at -10, so health loses 10 and armor becomes 0. Acid skips armor entirely.
		if (!isAcid && ammoPoints > 0)
		{
			ammoPoints = ammoPoints - damage;			
			if (ammoPoints < 0)
			{
				healthPoints = healthPoints - (-ammoPoints);
				ammoPoints = 0;
			}
		}
		else
		{
			healthPoints = healthPoints - damage;
		}

        if (healthPoints <= 0)									//проверка есть ли ещё хп
        {

			if(gameObject.tag == "Player" && healthControls != null)
			{
				healthControls.changeHealthCircleColor(0);
				healthControls.changeAmmoCircleColor(0);
			}
			
            if (emmiterObject != null)                // если при попадании есть что то или кто то
            {
                // The emitter is expected to carry BallHealthSystem. Frags are counted in
                // free-for-all modes or when the teams differ.
                BallHealthSystem emmiterHealthSystem = (BallHealthSystem)emmiterObject.GetComponent(typeof(BallHealthSystem));   //получаем код здоровья игрока который нас атаковоал.

                                                                                                                                          //если мы не в домининации 
				if (!GamePlayOptions.isDominationGame && !GamePlayOptions.isTeamDeathmatch || emmiterHealthSystem.teamNumber != teamNumber)
				{
	                // A suicide costs one frag, down to no fewer than 0; any other kill adds one
	                // to the attacker.
	                if (emmiterObject == gameObject)                  //если убил сам себя
	                {
	                    emmiterHealthSystem.fragCount = Mathf.Max(0, emmiterHealthSystem.fragCount - 1);        //отнимаем ему 1 фраг
	                }
	                else
	                {
	                    emmiterHealthSystem.fragCount++;                             //добавляем фрога атаковавшему
	                }


	                FragsSystemScript fragsSystem = (FragsSystemScript)FindObjectOfType(typeof(FragsSystemScript));
	                if (fragsSystem != null)
	                {
	                    fragsSystem.updateFragGUI = true;
	                }
				}				
            }
			
			// The kill notice and achievement fire only when a Player kills something other than
			// itself.
			if(emmiterObject != null && emmiterObject.tag == "Player" && (gameObject != emmiterObject))
			{
				KillInfo.ShowIKill(gameObject.name);
				GameAchievments.KillingEvent(weaponType);
			}
            
			//если мы сами себя убили то координаты эммитера определяем как 0,0,0 иначе как координаты эммитера
			Vector3 emmiterPosition = emmiterObject != null ? emmiterObject.transform.position : Vector3.zero;	
			
			// Self-kills leave the killer name empty so that the death notice names no one.
			WhoKilledMe = (emmiterObject != null && emmiterObject != gameObject) ? emmiterObject.name : string.Empty; 
			
			yield return StartCoroutine("Die", emmiterPosition);
        }
		else
		{
			// A hit that is not lethal marks the ball as attacked for domination and refreshes the
			// player's health display.
			dominationInfo.isAttacked = true;
			
			if(gameObject.tag == "Player" && healthControls != null)
			{
				healthControls.changeHealthCircleColor(healthPoints);
				healthControls.changeAmmoCircleColor(ammoPoints);
			}
			
			// Bots react in this order: retreat if their AI asks for it; otherwise a medium bot
			// looks for health at or below the limit, or starts turning.
			if(gameObject.tag == "Enemy")
			if(AIObject.IsNecessaryRetreatMove())
			{
				AIObject.StartRetreatMove();
			}
			else if( AIObject.BotComplexity == BOT_COMPLEXITY_TYPES.MEDIUM_BOT)
			{
				if(healthPoints <= healthLimitForSearch)
				{
					AIObject.FindNearestHealthBox(null);
				}
				
				else if(!AIObject.startTurningMovement)
				{
					AIObject.StartTurningMovement();
				}
			}
		}
	}
	
	//срабатывает при попадании
	public virtual void NetApplyDamage(float damage, Vector3 emmiterPosition, NetworkViewID emmiterViewID, int weaponType){
		// Non-acid form of the network damage call.
		NetApplyDamage(damage, emmiterPosition, emmiterViewID, weaponType, false);
	}
	
	public virtual void NetApplyDamage(float damage, Vector3 emmiterPosition, NetworkViewID emmiterViewID, int weaponType, bool isAcid){	

		// The halving is decided on the sender's side. Every peer, including the sender, then
		// receives the same amount, with the position split into floats for the RPC.
		if(hasInvul)
		{
			networkView.RPC("RPCNetApplyDamage", RPCMode.All, damage * 0.5f, emmiterPosition.x, emmiterPosition.y, emmiterPosition.z, emmiterViewID, weaponType, isAcid);	
		}
		else
		{
			networkView.RPC("RPCNetApplyDamage", RPCMode.All, damage, emmiterPosition.x, emmiterPosition.y, emmiterPosition.z, emmiterViewID, weaponType, isAcid);	
		}
	}
	
	[RPC]
	public virtual object RPCNetApplyDamage(float  damage, float emmiterPositionX, float emmiterPositionY, float emmiterPositionZ, NetworkViewID emmiterViewID, int weaponType, bool isAcid)
	{
		
		// Each peer applies the damage to its own copy, so health and armor stay in step across
		// peers.
		if(NetworkOptions.inWarmUp || healthPoints <= 0)
		{
			return null;
		}
		
		NetAI AIObject;
		
		
		Vector3 emmiterPosition = new Vector3(emmiterPositionX, emmiterPositionY, emmiterPositionZ);
		
		if (!isAcid && ammoPoints > 0)
		{
			ammoPoints = ammoPoints - damage;			
			if (ammoPoints < 0)
			{
				healthPoints = healthPoints - (-ammoPoints);
				ammoPoints = 0;
			}
		}
		else
		{
			healthPoints = healthPoints - damage;
		}

        if (healthPoints <= 0)									//проверка есть ли ещё хп
        {

            // On whichever peer controls the killing ball, the kill notice and achievement fire,
            // unless the ball killed itself.
            NetworkView emmiterView = GameSingleton.NetPRC.warBall.networkView;
			if(emmiterView.viewID == emmiterViewID && networkView.viewID != emmiterViewID)
			{
				KillInfo.ShowIKill(gameObject.name);
				GameAchievments.KillingEvent(weaponType);
			}
			
			// Only the owner goes on to count frags and broadcast the death, so these happen once.
			if(!networkView.isMine)
			{
				return null;
			}			
			
			if(gameObject.tag == "Player" && healthControls != null)
			{
				healthControls.changeHealthCircleColor(0);
				healthControls.changeAmmoCircleColor(0);
			}
			
			// An unassigned view ID means there is no known killer, so no frags are counted. A
			// self-kill is flagged so NetCommonDatas can treat it differently.
			if(emmiterViewID != NetworkViewID.unassigned)
			{
				NetCommonDatas NCD = (NetCommonDatas)FindObjectOfType(typeof(NetCommonDatas));
				
				if(!GamePlayOptions.isDominationGame && !GamePlayOptions.isTeamDeathmatch ||  teamNumber != NCD.GetTeamNumberOfPlayerWithNetViewID(emmiterViewID))
				{
					NCD.IncreaseFragsFor(emmiterViewID, (emmiterViewID == networkView.viewID) ? true : false);
				}
			}
            
			// Every peer runs Die with the killer's name, which is left empty for self-kills or an
			// unknown killer.
			networkView.RPC("RPCDie", RPCMode.All, emmiterPosition.x, emmiterPosition.y, emmiterPosition.z, (emmiterViewID != NetworkViewID.unassigned && emmiterViewID != networkView.viewID) ? GameSingleton.NM.getNameByNetworkViewID(emmiterViewID.ToString()) : string.Empty);
        }
		else
		{
			
			if(gameObject.tag == "Player" && healthControls != null)
			{
				healthControls.changeHealthCircleColor(healthPoints);
				healthControls.changeAmmoCircleColor(ammoPoints);
			}
			
			if((gameObject.tag == "Enemy"))
			{
				// A disabled NetAI skips the bot reactions below.
				AIObject = (NetAI)gameObject.GetComponent(typeof(NetAI));
				if(AIObject.enabled)
				if(AIObject.IsNecessaryRetreatMove())
				{
					AIObject.StartRetreatMove();
				}
				else if( AIObject.BotComplexity == BOT_COMPLEXITY_TYPES.MEDIUM_BOT)
				{
					if(healthPoints <= healthLimitForSearch)
					{
						AIObject.FindNearestHealthBox(null);
					}
				
					else if(!AIObject.startTurningMovement)
					{
						AIObject.StartTurningMovement();
					}
				}
			}
		}
		return null;
	}
	
	[RPC]
	public virtual void RPCDie(float emmiterPositionX, float emmiterPositionY, float emmiterPositionZ, string KillerName)
	{
		// The name is stored first so that Die's death notice can read it.
		WhoKilledMe = KillerName;		
		Die(new Vector3(emmiterPositionX, emmiterPositionY, emmiterPositionZ));
	}
	
	//при смерти
	public virtual void Die (Vector3 emmiterPosition)
	{		
		// Every bot is told about this ball's death, so bots can drop it as a target.
		GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");//найти игроков с тагом враг
		GameObject clone;
		BaseAI enemyAI;
		
		foreach(GameObject enemy in enemys)//каждый враг в массиве
		{
			enemyAI = (BaseAI)enemy.GetComponent(typeof(BaseAI));
            enemyAI.targetDie(transform);//ищем цель которуюю нужно убить если она мертва
		}
		
		//создаем эффект смерти
		Instantiate(explosionAnim, transform.position + new Vector3(0, 0.5f, 0), explosionAnim.transform.rotation);
        //создаем звук смерти
		Instantiate(GameSingleton.SM.dieSound, transform.position, Quaternion.identity);
			
		clone = (GameObject)Instantiate(bloodAnim, transform.position, bloodAnim.transform.rotation);//создаем анимацию крови
		
		// The blood effect is turned toward the killer, then pitched to 270 and turned 90 degrees
		// about the vertical axis.
		clone.transform.LookAt(emmiterPosition);
		
		Vector3 cur = clone.transform.rotation.eulerAngles;
		
		clone.transform.rotation = Quaternion.Euler(270, cur.y + 90, cur.z);//новое вращение для крови
		
		// Only the local human player sees the death notice: offline, any Player; online, only the
		// one this peer owns.
		if((NetworkOptions.isNetworkGame && gameObject.tag == "Player" && networkView.isMine) || (!NetworkOptions.isNetworkGame && gameObject.tag == "Player"))
		{
			Debug.Log ( "WhoKilledMe = " + WhoKilledMe);
			KillInfo.Show(WhoKilledMe);
		}
		
		// Requires an object named RespawnScript in the scene.
		RespawnScript RS = (RespawnScript)GameObject.Find("RespawnScript").GetComponent(typeof(RespawnScript));
		
		
		//если мы игрок
		if(gameObject.tag == "Player")
		{
			// Online, input stops only when this ball is the one this peer controls; offline, the
			// single PlayerRelativeControl is stopped.
			if(NetworkOptions.isNetworkGame)
			{
				if(GameSingleton.NetPRC.warBall == transform)
				{
					GameSingleton.NetPRC.stopMoving = true;
					GameSingleton.NetPRC.rotateJoystick.stopMoving = true;
					
					GameAchievments.DieEvent();
                } 
			}
			else
			{
				PlayerRelativeControl PRC = (PlayerRelativeControl)FindObjectOfType(typeof(PlayerRelativeControl));
				PRC.stopMoving = true;
				PRC.rotateJoystick1.stopMoving = true;

				GameAchievments.DieEvent();
			}
			if(!NetworkOptions.isNetworkGame)
			{
				AIManager.refreshTargetObjects(transform, true);
			}
			
			// The dead player is hidden and moved to DieLayer before it is respawned.
			bodyObject.SetActiveRecursively(false);
			gameObject.layer = LayerMask.NameToLayer("DieLayer");
			RS.instantiateNewObject(gameObject);
		}
		else
		{
			// A bot cancels its pending invokes and leaves the bot list before respawning.
			BaseAI AI = (BaseAI)gameObject.GetComponent(typeof(BaseAI));

			AI.StopAllInvokesAfterDie();
						
			GameSingleton.AIM.deleteEnemyObject(gameObject);////При смерти вызывает метод с класса "AIManager", и удоляет из списка ботов которые находились здесь.
			RS.instantiateNewObject(gameObject);
		}
	}
	
	public virtual void SetNameTo (string newName)
	{		
		// Buffered, so peers that join later also receive the name.
		networkView.RPC("RPCSetNameTo", RPCMode.AllBuffered, newName);
	}
	
	[RPC]
	public virtual void RPCSetNameTo (string newName)
	{
		gameObject.name = newName;
	}


	public virtual void SetFitchEffect(string fitchName, bool isActive)
	{
		if(gameObject.active)
		{
			if(NetworkOptions.isNetworkGame)
			{
				networkView.RPC("RPCSetFitchEffect", RPCMode.All, fitchName, isActive);
			}
		}
	}
	
	[RPC]
	public virtual void RPCSetFitchEffect(string fitchName, bool isActive)
	{	
		// Each power-up has a child effect object and a flag; the devil effect sets the weapon's
		// hasQuad instead. Any name is still used to toggle the child object of the same name.
		switch(fitchName)
		{
			case "fx_god" :
				hasInvul = isActive;
			break;
			
			case "fx_shuriken" :
				hasTaran = isActive;
			break;
			
			case "fx_devil" :
				WeaponScript WS = (WeaponScript)transform.Find("Weapon").gameObject.GetComponent(typeof(WeaponScript));
				WS.hasQuad = isActive;
			break;
		}
		
		
		
		transform.Find("Body").Find(fitchName).gameObject.active = isActive;
	}
		
	
	public virtual void Update(){

		// This ball's cooldown as a victim ticks down every frame, whatever its power-ups.
		if(TaranApplyDamageTimer > 0)
		{
			TaranApplyDamageTimer -= Time.deltaTime;
		}
		Transform[] targets = null;
		if(hasTaran)
		{
			if(bodyObject.active)
			{	
				// Offline, or only on the owning peer online, the aura deals damage, so each hit
				// is applied once.
				if(!NetworkOptions.isNetworkGame || networkView.isMine)
				{
					if(!NetworkOptions.isNetworkGame)
					{
						if (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch)
							targets = AIM.getTargetsObjectsForTeam(teamNumber);
						else
							targets = AIManager.targetsObjects;
					}
					else
					{
						// Converts the team's GameObjects to Transforms. Null entries stay null
						// and are skipped below.
						GameObject[] targetObjects = NM.getTargetsObjectsForTeam(teamNumber);
						targets = new Transform[targetObjects.Length];
						for (int i = 0; i < targetObjects.Length; i++)
						{
							GameObject go = targetObjects[i];
							if (go != null)
							{
								targets[i] = go.transform;
							}
						}
					}

                    for (int j = 0; j < targets.Length; j++) 
					{
						if(targets[j] != null)
						{
                            BallHealthSystem targetHealth = (BallHealthSystem)targets[j].gameObject.GetComponent(typeof(BallHealthSystem));
                           
                            // Skips itself and dead targets, then waits for the target's cooldown
                            // and checks that it is within the aura radius.
                            if(targets[j] != transform && targetHealth.healthPoints > 0)
							{
								if(targetHealth.TaranApplyDamageTimer <= 0)
								{
									if(Vector3.Distance(transform.position, targets[j].position) < GamePlayOptions.taranRadius)
									{
										// Resetting the cooldown before dealing damage stops other
										// carriers from hitting the same target during this
										// period.
										targetHealth.TaranApplyDamageTimer = GamePlayOptions.taranApplyTimer;
										if(NetworkOptions.isNetworkGame)
										{
											targetHealth.NetApplyDamage(GamePlayOptions.taranDamage, transform.position, networkView.viewID, (int)WEAPON_TYPES.TARAN);
					
											Network.Instantiate(taranEffectAnimation, targets[j].position, taranEffectAnimation.transform.rotation, 0);
										}
										else 
										{
											targetHealth.ApplyDamage(GamePlayOptions.taranDamage, gameObject, (int)WEAPON_TYPES.TARAN);
                                            Instantiate(taranEffectAnimation, targets[j].position, taranEffectAnimation.transform.rotation);
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	public virtual void Main ()
	{
	}
}
