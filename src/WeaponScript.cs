/*
 * Tracks which of eight weapon slots a character owns, the rounds and stored refills ("charge") in
 * each slot, and fires the current weapon. Weapon types are 1-based and arrays are 0-based, so
 * type n lives at index n-1. A player weapon (tag "PlayerWeapon") mirrors its counts into
 * PlayerPrefs "update_*" and "charge_*" keys and refills an empty slot by spending one charge; a
 * bot keeps its counts in memory only. Start resolves the network helpers and then calls
 * Initialize, which must run CommonInitialize before anything reads haveWeapons, the radius arrays
 * or weaponPowerOrder. For bots, makeDecision picks a weapon and may start the AI's Shoot
 * coroutine; Shoot runs ShootForAccel, which spends ammo through checkForAmmo and spawns
 * projectiles, sounds and, in network games, shoot records.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WeaponScript : MonoBehaviour
{
    /// <summary>
    /// Projectile prefabs indexed by weaponType - 1; ShootForAccel uses all eight entries, so the
    /// array needs eight elements.
    /// </summary>
    public Rigidbody[] Bullets;

    /// <summary>
    /// Seconds to wait between the bullets of a type 2 burst.
    /// </summary>
    public float timeoutForGun = 0.1f;
    /// <summary>
    /// Pellet count for the type 3 fan; it must be at least 2, because the angle step divides by
    /// bulletsInHandgun - 1.
    /// </summary>
    public int bulletsInHandgun = 5;
    /// <summary>
    /// Total width in degrees of the type 3 fan, centred on the weapon's forward axis.
    /// </summary>
    public float angleForHandgun = 30f;
    /// <summary>
    /// makeDecision copies these from shotMinRadius and shotMaxRadius for the slot it picks;
    /// CommonInitialize starts them at slot 0's values.
    /// </summary>
    public float currentShotMinRadius;
    public float currentShotMaxRadius;

    public BaseAI AIObject;
    /// <summary>
    /// makeDecision sets this when it picks plasma, acid or grenade, and clears it when it falls
    /// back to the power order.
    /// </summary>
    public bool specialIsShooting = false;
    /// <summary>
    /// While this is true, makeDecision returns at once and keeps the current weapon.
    /// </summary>
    private bool isChangingWeapon = false;


    /// <summary>
    /// Rounds per slot; for a player, slots 1 to 7 are kept equal to the "update_*" keys.
    /// </summary>
    public int[] weaponsAmmo = new int[8];
    /// <summary>
    /// Stored refills per slot. A refill sets the slot's rounds to a fixed full count: 200, 30, 20,
    /// 15, 30, 30 and 1 for slots 1 to 7.
    /// </summary>
    public int[] weaponsCharge = new int[8];
    /// <summary>
    /// Ownership flags per slot; the field is null until CommonInitialize, and haveWeaponOfType
    /// checks for that.
    /// </summary>
    private bool[] haveWeapons;
    /// <summary>
    /// Per-slot cap. addAmmoToWeaponOfType clamps to it and getAmmoPercent divides by it.
    /// </summary>
    public int[] weaponAmmoMax;
    /// <summary>
    /// True while a type 2 burst is running, so a second Shoot call during that burst fires
    /// nothing.
    /// </summary>
    private bool tommyIsShooting;
    /// <summary>
    /// Minimum time per weapon type between shots, read by canIShootWithInterval at weaponType - 1.
    /// </summary>
    public float[] weaponShootInterval;
    private float[] shotMinRadius;
    private float[] shotMaxRadius;
    /// <summary>
    /// 0-based slot indices in fallback preference order, stored as floats and cast back to int in
    /// makeDecision.
    /// </summary>
    private float[] weaponPowerOrder;
    /// <summary>
    /// Current weapon as a 1-based type.
    /// </summary>
    public int weaponType;
    /// <summary>
    /// Start sets this to 2, 3 or 4, because Random.Range with int arguments excludes the upper
    /// bound.
    /// </summary>
    public int favouriteWeapon;
    /// <summary>
    /// A second target closer to this AI than this distance makes checkForPlazmaShoot return true.
    /// </summary>
    public float distanceBetweenForPlazma = 5;

    public GameObject grenadeExplosion;
    public GameObject acidExplosion;
    private JoystickRotate1 joystick;

    private object angleForPlayerShoot;

    public Transform targetTransform;

    /// <summary>
    /// Copied into each spawned projectile's CleanUp.emmiterHasQuad at the moment it is fired.
    /// </summary>
    public bool hasQuad = false;
    private float nextFire;

    /// <summary>
    /// Start sets RA, NCD and NM only in network games, so they stay null offline.
    /// </summary>
    private RigidAssign RA;

    private NetCommonDatas NCD;
    private NetworkManager NM;

    /// <summary>
    /// Both pending calls are cancelled first, so a new call restarts the countdown instead of
    /// stacking a second one. The warning sound is scheduled BonusesDisapSoundLength earlier than
    /// the effect ends, so the sound finishes as the effect goes off.
    /// </summary>
    public virtual void DeactivateQuadIn(float seconds)
    {
        CancelInvoke("RealDeactivateQuad");
        CancelInvoke("PlaySoundOfQuadDeactivate");
        Invoke("RealDeactivateQuad", seconds);
        Invoke("PlaySoundOfQuadDeactivate", seconds - GamePlayOptions.BonusesDisapSoundLength);
    }

    public virtual void PlaySoundOfQuadDeactivate()
    {
        // The sound object is spawned at the world origin, not at the character.
        Instantiate(GameSingleton.SM.quadDisappearing, Vector3.zero, Quaternion.identity);
    }


    /// <summary>
    /// Offline, this hides the "fx_devil" object under the parent's "Body" child and clears
    /// hasQuad. In a network game it only asks the parent's BallHealthSystem to turn that effect
    /// off, and hasQuad keeps its value.
    /// </summary>
    public virtual void RealDeactivateQuad()
    {
        if (!NetworkOptions.isNetworkGame)
        {
            transform.parent.Find("Body").Find("fx_devil").gameObject.active = false;
            hasQuad = false;
        }
        else
        {
            BallHealthSystem ballHealthComp = (BallHealthSystem)transform.parent.gameObject.GetComponent(typeof(BallHealthSystem));
            ballHealthComp.SetFitchEffect("fx_devil", false);
        }
    }

    /// <summary>
    /// The coroutine is started on the AI's own component. Unity cannot start a coroutine on an
    /// inactive GameObject, so the call is skipped when the AI object is inactive.
    /// </summary>
    public virtual void shootWithSpecialWeapon(int weapType)
    {
        specialIsShooting = true;
        changeWeaponTo(weapType);

        if (AIObject.gameObject.active) 
            AIObject.StartCoroutine(AIObject.Shoot());
    }

    /// <summary>
    /// The comparison is strict. With a delay of 0.5 for the current type, an interval of exactly
    /// 0.5 returns false and 0.51 returns true.
    /// </summary>
    public virtual bool canIShootWithInterval(float currentInterval)
    {
        return currentInterval > weaponShootInterval[weaponType - 1];
    }
    /// <summary>
    /// Returns true when some other object is within distanceBetweenForPlazma of this AI.
    /// Candidates are skipped when their position equals the AI's own or its current target's. The
    /// first match in array order wins, and it becomes the new target only if it is nearer than the
    /// current target. Example with distance 5: a candidate at 3 and a target at 8 switches the
    /// target to the candidate and returns true; a candidate at 3 and a target at 2 keeps the
    /// target and still returns true.
    /// </summary>
    public virtual bool checkForPlazmaShoot()
    {
        if (!NetworkOptions.isNetworkGame)
        {
            if (AIObject.target != null)
            {
                // Offline, the candidates are the shared AIManager.targetsObjects list.
                for (int i = 0,
                        n = AIManager.targetsObjects.Length; i < n; i++)
                    if (AIManager.targetsObjects[i] != null && 
                           AIManager.targetsObjects[i].position != AIObject.transform.position &&
                           AIManager.targetsObjects[i].position != AIObject.target.position)
                    {
                        float objectDist = Vector3.Distance(AIObject.transform.position, 
                                                            AIManager.targetsObjects[i].position);
                        if(objectDist < distanceBetweenForPlazma)
                        {
                            if (Vector3.Distance(AIObject.transform.position,
                                                 AIObject.target.position) > objectDist)
                                AIObject.target = AIManager.targetsObjects[i];
                            return true;
                        }
                    }
            }
        }
        else
        {
            if (AIObject.target != null)
            {

                // In a network game, the candidates come from NM for this AI's team number.
                GameObject[] allTargetsObject = NM.getTargetsObjectsForTeam(
                    AIObject.healthComponent.teamNumber
                );
                
                for (int i = 0,
                        n = allTargetsObject.Length; i < n; i++)
                    if (allTargetsObject[i] != null && 
                        allTargetsObject[i].transform.position != AIObject.transform.position && 
                        allTargetsObject[i].transform.position != AIObject.target.position)
                    {
                        float objectDist = Vector3.Distance(AIObject.transform.position, 
                                                            allTargetsObject[i].transform.position);
                        if(objectDist < distanceBetweenForPlazma)
                        {
                            if (Vector3.Distance(AIObject.transform.position, 
                                                 AIObject.target.position) > objectDist)
                                AIObject.target = allTargetsObject[i].transform;
                            return true;
                        }
                    }
            }
            else
                Debug.Log("Error checkForPlazmaShoot() in " + AIObject.gameObject.name);
        }
        // Reached when there is no current target or no candidate is close enough.
        return false;
    }

    /// <summary>
    /// Scans from the top slot down and returns the 0-based index of the highest owned slot. Owning
    /// slots 0 and 2 gives 2; owning none gives -1, because the loop runs past 0.
    /// </summary>
    public virtual int getHighestActiveWeapon()
    {
        int i;
        for (i = haveWeapons.Length - 1; i >= 0; i--)
            if (haveWeapons[i] == true)
                break;
        return i;
    }

    
    /// <summary>
    /// Both ends of the ring count as inside. With acidShotr 3 and acidShotR 10, distances 3 and 10
    /// pass and 2.9 fails.
    /// </summary>
    public virtual bool PositionInAcidShootRing(Vector3 targetPosition)
    {
        float distToTarget = Vector3.Distance(transform.position, targetPosition);
        return (distToTarget <= GamePlayOptions.acidShotR) && (distToTarget >= GamePlayOptions.acidShotr);
    }

    public virtual bool PositionInGrenadeShootRing(Vector3 targetPosition)
    {
        float distToTarget = Vector3.Distance(transform.position, targetPosition);
        return (distToTarget <= GamePlayOptions.grenadeShotR) && (distToTarget >= GamePlayOptions.grenadeShotr);
    }

    /// <summary>
    /// Priority order: plasma needs only ownership, rounds and a nearby second target; acid and
    /// then grenade also need targetTransform, the shot interval and the target inside their ring.
    /// Only these three special paths start firing here. The fallback just selects a weapon and
    /// sets the radii.
    /// </summary>
    public virtual void makeDecision()
    {
        if (isChangingWeapon)
            return;
        if  ((haveWeaponOfType(8)) && (weaponsAmmo[7] != 0) && 
              checkForPlazmaShoot())
        {
            Debug.Log("Shoot By Plazma!!!");
            shootWithSpecialWeapon(8);
            return;
        }
        if ((targetTransform != null) && (haveWeaponOfType(6))
            && (weaponsAmmo[5] != 0) && (canIShootWithInterval(AIObject.currentIntervalBetweenShoots)) && 
            (PositionInAcidShootRing(targetTransform.position)))
        {
            shootWithSpecialWeapon(6);
            return;
        }
        if  ((targetTransform != null) && (haveWeaponOfType(4)) && 
            (weaponsAmmo[3] != 0) && (canIShootWithInterval(AIObject.currentIntervalBetweenShoots)) &&
            (PositionInGrenadeShootRing(targetTransform.position)))
        {
            shootWithSpecialWeapon(4);
            return;
        }
        specialIsShooting = false;
        int weaponSelector = 0;
        // Takes the first slot in the power order that is owned and has rounds. If none qualifies,
        // the loop ends holding the last entry, slot 0. Because the order lists only slots 6, 4,
        // 2, 1 and 0, types 4, 6 and 8 are chosen only through the special paths above. Example:
        // owning slots 0 and 2 with rounds skips 6 and 4, stops at 2, and selects type 3.
        for (int i = 0; i < weaponPowerOrder.Length; i++)
        {
            weaponSelector = (int)weaponPowerOrder[i];
            if (haveWeapons[weaponSelector] && weaponsAmmo[weaponSelector] != 0)
                break;
        }
        currentShotMinRadius = shotMinRadius[weaponSelector];
        currentShotMaxRadius = shotMaxRadius[weaponSelector];
        // Switches only when the type changes, so the player GUI is not asked to reselect the same
        // weapon.
        if (weaponType != weaponSelector + 1)
            changeWeaponTo(weaponSelector + 1);
    }


    public virtual bool isAmmoMaximumForType(int weapType)
    {
        // True at or above the cap; an over-filled slot also counts as full.
        return weaponsAmmo[weapType - 1] >= weaponAmmoMax[weapType - 1];
    }
    /// <summary>
    /// Sets weaponType directly, without changeWeaponTo, so the player GUI selection is not
    /// updated.
    /// </summary>
    public virtual void chooseFavouriteIfPossible()
    {
        // Choose favourite weapon if he have ammo for it :-)
        if (weaponsAmmo[favouriteWeapon - 1] > 0)
            weaponType = favouriteWeapon;
    }

    public virtual int getWeaponType()
    {
        return weaponType;
    }

    public virtual float getAmmoPercent(int weapType)
    {
        // Multiplying by 1.0f first makes this a float division: 15 rounds with a cap of 30 gives
        // 0.5 rather than 0. A cap of 0 gives Infinity or NaN instead of an exception.
        return 1.0f * weaponsAmmo[weapType - 1] / weaponAmmoMax[weapType - 1];
    }

    public virtual bool haveWeaponOfType(int weapType)
    {
        return (haveWeapons != null) && haveWeapons[weapType - 1];
    }

    /// <summary>
    /// Picking up a weapon switches to it only for the player. A bot keeps its current weapon until
    /// makeDecision runs.
    /// </summary>
    public virtual void activateWeaponGuiOfType(int weapType)
    {
        if (this.gameObject.tag == "PlayerWeapon")
            changeWeaponTo(weapType);
    }

    public virtual void setHavingWeaponOfType(int weapType)
    {
        haveWeapons[weapType - 1] = true;
        activateWeaponGuiOfType(weapType);
    }

    /// <summary>
    /// The type is not range-checked. The GUI receives it as a 0-based index.
    /// </summary>
    public virtual void changeWeaponTo(int newWeapon)
    {
        weaponType = newWeapon;
        if (this.gameObject.tag == "PlayerWeapon")
            GameElements.@object.SelectWeapon(weaponType - 1);
    }

    /// <summary>
    /// Builds the ownership flags, counts and radius tables. The player branch reads ownership from
    /// the "GUN_*" keys, where 1 means owned, and counts from the "update_*" and "charge_*" keys;
    /// slot 0 is always owned, with 10000 rounds and 5 charges.
    /// </summary>
    public virtual void CommonInitialize()
    {
        if (this.gameObject.tag == "PlayerWeapon")
        {
			// A missing "GUN_*" key reads as 0, so that weapon is not owned.
			int smg = PlayerPrefs.GetInt("GUN_minigun", 0);
			int avto = PlayerPrefs.GetInt("GUN_shotgun", 0);
			int strife = PlayerPrefs.GetInt("GUN_grenade", 0);
			int tesla = PlayerPrefs.GetInt("GUN_rocket", 0);
			int historie = PlayerPrefs.GetInt("GUN_acid", 0);
			int gravy = PlayerPrefs.GetInt("GUN_gravy", 0);
			int plasma = PlayerPrefs.GetInt("GUN_plasma", 0);
            
            // Создаем отсутствующие в игре виды оружия, устанавливаем патроны и заряды для всех видов оружия
            haveWeapons = (new bool[8]);
            
            // Each pass writes every flag from the same values, so the result after the loop is
            // the same as after one pass.
            for (int i = 0; i < haveWeapons.Length; i++)
            {
                haveWeapons[i] = false;
                haveWeapons[0] = true;
                if (smg == 1)
                    haveWeapons[1] = true;
                else
                    haveWeapons[1] = false;
                
                if(avto == 1)
                    haveWeapons[2] = true;
                else
                    haveWeapons[2] = false;

                if(strife == 1)
                    haveWeapons[3] = true;
                else
                    haveWeapons[3] = false;

                if(tesla == 1)
                    haveWeapons[4] = true;
                else
                    haveWeapons[4] = false;

                if(historie == 1)
                    haveWeapons[5] = true;
                else
                    haveWeapons[5] = false;

                if(gravy == 1)
                    haveWeapons[6] = true;
                else
                    haveWeapons[6] = false;

                if(plasma == 1)
                    haveWeapons[7] = true;
                else
                    haveWeapons[7] = false;
            }
            weaponsAmmo[0] = 10000;
            weaponsCharge[0] = 5;
            weaponsAmmo[1] = PlayerPrefs.GetInt("update_minigun");
            weaponsAmmo[2] = PlayerPrefs.GetInt("update_shotgun");
            weaponsAmmo[3] = PlayerPrefs.GetInt("update_grenade");
            weaponsAmmo[4] = PlayerPrefs.GetInt("update_rocket");
            weaponsAmmo[5] = PlayerPrefs.GetInt("update_acid");
            weaponsAmmo[6] = PlayerPrefs.GetInt("update_gravy");
            weaponsAmmo[7] = PlayerPrefs.GetInt("update_plasma");
            
			weaponsCharge[1] = PlayerPrefs.GetInt("charge_minigun");
            weaponsCharge[2] = PlayerPrefs.GetInt("charge_shotgun");
            weaponsCharge[3] = PlayerPrefs.GetInt("charge_grenade");
            weaponsCharge[4] = PlayerPrefs.GetInt("charge_rocket");
            weaponsCharge[5] = PlayerPrefs.GetInt("charge_acid");
            weaponsCharge[6] = PlayerPrefs.GetInt("charge_gravy");
            weaponsCharge[7] = PlayerPrefs.GetInt("charge_plasma");
            
            // For each owned slot, rounds equal to the full count are kept. Otherwise one charge
            // refills the slot, or the slot drops to 0 when no charge is left. Example for slot 2
            // (full 30): 12 rounds and 2 charges become 30 and 1. After the first pass, every slot
            // is full or has no charges, so the remaining passes change nothing. Both keys are
            // written back; for slots 3 to 7, the charge key is rewritten even when the weapon is
            // not owned.
            for (int i = 1; i < weaponsAmmo.Length; i++)
            {
                if (smg == 1)
                {
                    if (weaponsCharge[1] == 0 && weaponsAmmo[1] != 200)
                        weaponsAmmo[1] = 0;
                    if (weaponsCharge[1] == 0 && weaponsAmmo[1] == 200)
                        weaponsAmmo[1] = 200;
                    if (weaponsCharge[1] > 0 && weaponsAmmo[1] != 200)
                    {
                        weaponsAmmo[1] = 200;
						weaponsCharge[1] = weaponsCharge[1] - 1;
                    }
                    
                    PlayerPrefs.SetInt("update_minigun", weaponsAmmo[1]);
                    PlayerPrefs.SetInt("charge_minigun", weaponsCharge[1]);
                }
                if(avto == 1)
                {
                    if(weaponsCharge[2] == 0 && weaponsAmmo[2] != 30)
                        weaponsAmmo[2] = 0;
                    if(weaponsCharge[2] == 0 && weaponsAmmo[2] == 30)
                        weaponsAmmo[2] = 30;
                    if(weaponsCharge[2] > 0 && weaponsAmmo[2] != 30)
                    {
                        weaponsAmmo[2] = 30;
						weaponsCharge[2] = weaponsCharge[2] - 1;
                    }
                    
                    PlayerPrefs.SetInt("update_shotgun", weaponsAmmo[2]);
                    PlayerPrefs.SetInt("charge_shotgun", weaponsCharge[2]);

                }
                if(strife ==1)
                {
                    if(weaponsCharge[3] == 0 && weaponsAmmo[3] != 20)
                        weaponsAmmo[3] = 0;
                    if(weaponsCharge[3] == 0 && weaponsAmmo[3] == 20)
                        weaponsAmmo[3] = 20;
                    if(weaponsCharge[3] > 0 && weaponsAmmo[3] != 20)
                    {
                        weaponsAmmo[3] = 20;
						weaponsCharge[3] = weaponsCharge[3] - 1;
                    }
                    PlayerPrefs.SetInt("update_grenade", weaponsAmmo[3]);
                    PlayerPrefs.SetInt("charge_grenade", weaponsCharge[3]);

                }
                else
                    PlayerPrefs.SetInt("charge_grenade", weaponsCharge[3]);
                if(tesla == 1)
                {
                    if(weaponsCharge[4] == 0 && weaponsAmmo[4] != 15)
                        weaponsAmmo[4] = 0;
                    if(weaponsCharge[4] == 0 && weaponsAmmo[4] == 15)
                        weaponsAmmo[4] = 15;
                    if(weaponsCharge[4] > 0 && weaponsAmmo[4] != 15)
                    {
                        weaponsAmmo[4] = 15;
						weaponsCharge[4] = weaponsCharge[4] - 1;
                    }
                    PlayerPrefs.SetInt("update_rocket", weaponsAmmo[4]);
                    PlayerPrefs.SetInt("charge_rocket", weaponsCharge[4]);

                }
                else
                    PlayerPrefs.SetInt("charge_rocket", weaponsCharge[4]);

                if(historie == 1)
                {
                    if(weaponsCharge[5] == 0 && weaponsAmmo[5] != 30)
                        weaponsAmmo[5] = 0;
                    if(weaponsCharge[5] == 0 && weaponsAmmo[5] == 30)
                        weaponsAmmo[5] = 30;
                    if(weaponsCharge[5] > 0 && weaponsAmmo[5] != 30)
                    {
                        weaponsAmmo[5] = 30;
						weaponsCharge[5] = weaponsCharge[5] - 1;
                    }
                    PlayerPrefs.SetInt("update_acid", weaponsAmmo[5]);
                    PlayerPrefs.SetInt("charge_acid", weaponsCharge[5]);

                }
                else
                    PlayerPrefs.SetInt("charge_acid", weaponsCharge[5]);
                if(gravy == 1)
                {
                    if(weaponsCharge[6] == 0 && weaponsAmmo[6] != 30)
                        weaponsAmmo[6] = 0;
                    if(weaponsCharge[6] == 0 && weaponsAmmo[6] == 30)
                        weaponsAmmo[6] = 30;
                    if(weaponsCharge[6] > 0 && weaponsAmmo[6] != 30)
                    {
                        weaponsAmmo[6] = 30;
						weaponsCharge[6] = weaponsCharge[6] - 1;
                    }
                    PlayerPrefs.SetInt("update_gravy", weaponsAmmo[6]);
                    PlayerPrefs.SetInt("charge_gravy", weaponsCharge[6]);
                }
                else
                    PlayerPrefs.SetInt("charge_gravy", weaponsCharge[6]);
                if(plasma == 1)
                {
                    if(weaponsCharge[7] == 0 && weaponsAmmo[7] != 1)
                        weaponsAmmo[7] = 0;
                    if(weaponsCharge[7] == 0 && weaponsAmmo[7] == 1)
                        weaponsAmmo[7] = 1;
                    if(weaponsCharge[7] > 0 && weaponsAmmo[7] != 1)
                    {
                        weaponsAmmo[7] = 1;
						weaponsCharge[7] = weaponsCharge[7] - 1;
                    }
                    PlayerPrefs.SetInt("update_plasma", weaponsAmmo[7]);
                    PlayerPrefs.SetInt("charge_plasma", weaponsCharge[7]);
                }
                else
                    PlayerPrefs.SetInt("charge_plasma", weaponsCharge[7]);
            }
		// враг	
        } else {
            // A bot owns only slot 0, and its slots 1 to 7 end with zero rounds.
            haveWeapons = (new bool[8]);
            for (int i = 0; i < haveWeapons.Length; i++)
            {
                // Создаем отсутствующие в игре виды оружия, устанавливаем патроны 
                haveWeapons[i] = false;
                
                // Делаем ружье игрока всегда доступным, остальное недоступным
                haveWeapons[0] = true;
            }
            // Создаем патроны и устанавливаем количество патронов для всех видов оружия
            weaponsAmmo = (new int[8]);
            weaponsAmmo[1] = 10000;

            for (int i = 1; i < weaponsAmmo.Length; i++)
                weaponsAmmo[i] = 0;
        }

        // Arrays are reference types, so this shares the GamePlayOptions array; writing to
        // weaponAmmoMax would change it for every user. The same holds for weaponShootInterval
        // below.
        weaponAmmoMax = GamePlayOptions.WeaponsAmmoMax;

        // Minimum range is zero except for slot 4 and the grenade and acid rings. Example with
        // RadiusForWeapons 4: slot 0 reaches 8, slot 2 reaches 6, slot 4 covers 4 to 12, and slot
        // 7 reaches 400.
        shotMinRadius = (new float[8]);
        for (int i = 0; i < shotMinRadius.Length; i++)
            shotMinRadius[i] = 0;
        shotMinRadius[4] = GamePlayOptions.RadiusForWeapons;
        shotMinRadius[3] = GamePlayOptions.grenadeShotr;
        shotMinRadius[5] = GamePlayOptions.acidShotr;

        shotMaxRadius = (new float[8]);
        shotMaxRadius[0] = GamePlayOptions.RadiusForWeapons * 2;
        shotMaxRadius[1] = GamePlayOptions.RadiusForWeapons * 2;
        shotMaxRadius[2] = GamePlayOptions.RadiusForWeapons * 1.5f;
        shotMaxRadius[3] = GamePlayOptions.grenadeShotR;
        shotMaxRadius[4] = GamePlayOptions.RadiusForWeapons * 3;
        shotMaxRadius[5] = GamePlayOptions.acidShotR;
        shotMaxRadius[6] = GamePlayOptions.RadiusForWeapons * 3;
        shotMaxRadius[7] = GamePlayOptions.RadiusForWeapons * 100;

        currentShotMaxRadius = shotMaxRadius[0];
        currentShotMinRadius = shotMinRadius[0];

        // Fallback preference as 0-based slots: 6, 4, 2, 1, 0, which are types 7, 5, 3, 2 and 1.
        weaponPowerOrder = (new float[5]);
        weaponPowerOrder[0] = 6;
        weaponPowerOrder[1] = 4;
        weaponPowerOrder[2] = 2;
        weaponPowerOrder[3] = 1;
        weaponPowerOrder[4] = 0;

        weaponShootInterval = GamePlayOptions.WeaponsShootDelay;

        tommyIsShooting = false;
    }

    /// <summary>
    /// Empty virtual hook. Initialize calls it for the player after CommonInitialize has filled the
    /// shared tables.
    /// </summary>
    public virtual void InitializePlayer()
    {

    }

    /// <summary>
    /// Empty virtual hook. Initialize calls it for bots after CommonInitialize.
    /// </summary>
    public virtual void InitializeBot()
    {

    }

    /// <summary>
    /// Restores weapons after a respawn. The player branch reloads the counts from PlayerPrefs,
    /// refills stored keys from charges, clears any running quad effect immediately, and re-reads
    /// ownership from the "GUN_*" keys. The bot branch drops its extra weapons and gets 100000
    /// rounds in slot 0.
    /// </summary>
    public virtual void Rebirth()
    {
        if (this.gameObject.tag == "PlayerWeapon")
        {
            weaponsAmmo[1] = PlayerPrefs.GetInt("update_minigun");
            weaponsAmmo[2] = PlayerPrefs.GetInt("update_shotgun");
            weaponsAmmo[3] = PlayerPrefs.GetInt("update_grenade");
            weaponsAmmo[4] = PlayerPrefs.GetInt("update_rocket");
            weaponsAmmo[5] = PlayerPrefs.GetInt("update_acid");
            weaponsAmmo[6] = PlayerPrefs.GetInt("update_gravy");
            weaponsAmmo[7] = PlayerPrefs.GetInt("update_plasma");
            weaponsCharge[0] = 5;
            weaponsCharge[1] = PlayerPrefs.GetInt("charge_minigun");
            weaponsCharge[2] = PlayerPrefs.GetInt("charge_shotgun");
            weaponsCharge[3] = PlayerPrefs.GetInt("charge_grenade");
            weaponsCharge[4] = PlayerPrefs.GetInt("charge_rocket");
            weaponsCharge[5] = PlayerPrefs.GetInt("charge_acid");
            weaponsCharge[6] = PlayerPrefs.GetInt("charge_gravy");
            weaponsCharge[7] = PlayerPrefs.GetInt("charge_plasma");
            // When a slot is not full and has a charge, the stored rounds key is set to full and
            // the in-memory charge goes down by one. With no charge, the stored key becomes 0.
            // In-memory rounds are set later, in the loop below.
            if (weaponsAmmo[1] != 200 && weaponsCharge[1] >= 1)
            {
                weaponsCharge[1] = PlayerPrefs.GetInt("charge_minigun") - 1;
                PlayerPrefs.SetInt("update_minigun", 200);
            }
            else if (weaponsAmmo[1] != 200 && weaponsCharge[1] == 0)
                PlayerPrefs.SetInt("update_minigun", 0);

            if (weaponsAmmo[2] != 30 && weaponsCharge[2] >= 1)
            {
                weaponsCharge[2] = PlayerPrefs.GetInt("charge_shotgun") - 1;
                PlayerPrefs.SetInt("update_shotgun", 30);
            }
            else if (weaponsAmmo[2] != 30 && weaponsCharge[2] == 0)
                PlayerPrefs.SetInt("update_shotgun", 0);

            if (weaponsAmmo[3] != 20 && weaponsCharge[3] >= 1)
            {
                weaponsCharge[3] = PlayerPrefs.GetInt("charge_grenade") - 1;
                PlayerPrefs.SetInt("update_grenade", 20);
            }
            else if(weaponsAmmo[3] != 20 && weaponsCharge[3] == 0)
                PlayerPrefs.SetInt("update_grenade", 0);
            if (weaponsAmmo[4] != 15 && weaponsCharge[4] >= 1)
            {
                weaponsCharge[4] = PlayerPrefs.GetInt("charge_rocket") - 1;
                PlayerPrefs.SetInt("update_rocket", 15);
            }
            else if (weaponsAmmo[4] != 15 && weaponsCharge[4] == 0)
                PlayerPrefs.SetInt("update_rocket", 0);
            if (weaponsAmmo[5] != 30 && weaponsCharge[5] >= 1)
            {
                weaponsCharge[5] = PlayerPrefs.GetInt("charge_acid") - 1;
                PlayerPrefs.SetInt("update_acid", 30);
            }
            else if (weaponsAmmo[5] != 30 && weaponsCharge[5] == 0)
                PlayerPrefs.SetInt("update_acid", 0);
            if (weaponsAmmo[6] != 30 && weaponsCharge[6] >= 1)
            {
                weaponsCharge[6] = PlayerPrefs.GetInt("charge_gravy") - 1;
                PlayerPrefs.SetInt("update_gravy", 30);
            }
            else if (weaponsAmmo[6] != 30 && weaponsCharge[6] == 0)
                PlayerPrefs.SetInt("update_gravy", 0);
            if (weaponsAmmo[7] != 1 && weaponsCharge[7] >= 1)
            {
                weaponsCharge[7] = PlayerPrefs.GetInt("charge_plasma") - 1;
                PlayerPrefs.SetInt("update_plasma", 1);
            }
            else if (weaponsAmmo[7] != 1 && weaponsCharge[7] == 0)
                PlayerPrefs.SetInt("update_plasma", 0);

            // Pending quad timers are cancelled before the effect is turned off, so a scheduled
            // call cannot fire after the respawn.
            CancelInvoke("RealDeactivateQuad");
            CancelInvoke("PlaySoundOfQuadDeactivate");
            RealDeactivateQuad();
			
			int smg = PlayerPrefs.GetInt("GUN_minigun");
			int avto = PlayerPrefs.GetInt("GUN_shotgun");
			int strife = PlayerPrefs.GetInt("GUN_grenade");
			int tesla = PlayerPrefs.GetInt("GUN_rocket");
			int historie = PlayerPrefs.GetInt("GUN_acid");
			int gravy = PlayerPrefs.GetInt("GUN_gravy");
			int plasma = PlayerPrefs.GetInt("GUN_plasma");

            // Owned slots with at least one remaining charge get full rounds in memory, and the
            // charge keys are saved. Example: shotgun with 5 rounds and 2 charges saves
            // update_shotgun 30 above; here it keeps 1 charge and sets 30 rounds in memory. Every
            // pass does the same work, so running it several times changes nothing.
            for (int i = 1; i < weaponsAmmo.Length; i++)
            {
                if (smg == 1)
                {
                    if (weaponsCharge[1] >= 1)
                        weaponsAmmo[1] = 200;
                    haveWeapons[1] = true;
                }
                else
                    haveWeapons[1] = false;
                PlayerPrefs.SetInt("charge_minigun", weaponsCharge[1]);
                if (avto == 1)
                {
                    if (weaponsCharge[2] >= 1)
                        weaponsAmmo[2] = 30;
                    haveWeapons[2] = true;
                }
                else
                    haveWeapons[2] = false;
                PlayerPrefs.SetInt("charge_shotgun", weaponsCharge[2]);
                if (strife == 1)
                {
                    if (weaponsCharge[3] >= 1)
                        weaponsAmmo[3] = 20;
                    haveWeapons[3] = true;
                }
                else
                    haveWeapons[3] = false;
                PlayerPrefs.SetInt("charge_grenade", weaponsCharge[3]);
                if (tesla == 1)
                {
                    if (weaponsCharge[4] >= 1)
                        weaponsAmmo[4] = 15;
                    haveWeapons[4] = true;
                }
                else
                    haveWeapons[4] = false;
                PlayerPrefs.SetInt("charge_rocket", weaponsCharge[4]);
                if (historie == 1)
                {
                    if (weaponsCharge[5] >= 1)
                        weaponsAmmo[5] = 30;
                    haveWeapons[5] = true;
                }
                else
                    haveWeapons[5] = false;
                PlayerPrefs.SetInt("charge_acid", weaponsCharge[5]);
                if (gravy == 1)
                {
                    if (weaponsCharge[6] >= 1)
                        weaponsAmmo[6] = 30;
                    haveWeapons[6] = true;
                }
                else
                    haveWeapons[6] = false;
                PlayerPrefs.SetInt("charge_gravy", weaponsCharge[6]);
                if (plasma == 1)
                {
                    if (weaponsCharge[7] >= 1)
                        weaponsAmmo[7] = 1;
                    haveWeapons[7] = true;
                }
                else
                    haveWeapons[7] = false;
                PlayerPrefs.SetInt("charge_plasma", weaponsCharge[7]);
            }
        }
        else {
            // Clears slots 1 through 6, and empties the last slot's rounds.
            for (int i = 1; i < haveWeapons.Length - 1; i++)
                haveWeapons[i] = false;
            weaponsAmmo[weaponsAmmo.Length - 1] = 0;
            weaponsAmmo[0] = 100000;
        }

        // Only the player has a GUI to reset.
        if (this.gameObject.tag == "PlayerWeapon")
            GameElements.@object.Reset();
        
    }

    public virtual void Update()
    {   
        // A bot's counts are its own.
        if (this.gameObject.tag != "PlayerWeapon")
            return;

        // Each frame, the player's counts are reloaded from PlayerPrefs, so those keys are the
        // stored source for slots 1 to 7 between frames.
        weaponsCharge[1] = PlayerPrefs.GetInt("charge_minigun");
        weaponsCharge[2] = PlayerPrefs.GetInt("charge_shotgun");
        weaponsCharge[3] = PlayerPrefs.GetInt("charge_grenade");
        weaponsCharge[4] = PlayerPrefs.GetInt("charge_rocket");
        weaponsCharge[5] = PlayerPrefs.GetInt("charge_acid");
        weaponsCharge[6] = PlayerPrefs.GetInt("charge_gravy");
        weaponsCharge[7] = PlayerPrefs.GetInt("charge_plasma");
        weaponsAmmo[1] = PlayerPrefs.GetInt("update_minigun");
        weaponsAmmo[2] = PlayerPrefs.GetInt("update_shotgun");
        weaponsAmmo[3] = PlayerPrefs.GetInt("update_grenade");
        weaponsAmmo[4] = PlayerPrefs.GetInt("update_rocket");
        weaponsAmmo[5] = PlayerPrefs.GetInt("update_acid");
        weaponsAmmo[6] = PlayerPrefs.GetInt("update_gravy");
        weaponsAmmo[7] = PlayerPrefs.GetInt("update_plasma");
        // A slot that has a charge and is empty is refilled at once, and both keys are saved.
        // Example: minigun with 0 rounds and 3 charges becomes 200 rounds and 2 charges. In every
        // other case only the in-memory charge is set to 0; the stored key keeps its value and is
        // read again next frame.
        if (weaponsCharge[1] >= 1 && weaponsAmmo[1] == 0)
        {
            weaponsAmmo[1] = 200;
            PlayerPrefs.SetInt("update_minigun", weaponsAmmo[1]);
            weaponsCharge[1] = weaponsCharge[1] - 1;
            PlayerPrefs.SetInt("charge_minigun", weaponsCharge[1]);
        }
        else
            weaponsCharge[1] = 0;

        if (weaponsCharge[2] >= 1 && weaponsAmmo[2] == 0)
        { 
            weaponsAmmo[2] = 30;
            PlayerPrefs.SetInt("update_shotgun", weaponsAmmo[2]);
            weaponsCharge[2] = weaponsCharge[2] - 1;
            PlayerPrefs.SetInt("charge_shotgun", weaponsCharge[2]);
        }
        else
            weaponsCharge[2] = 0;
        
        if (weaponsCharge[3] >= 1 && weaponsAmmo[3] == 0)
        { 
            weaponsAmmo[3] = 20;
            PlayerPrefs.SetInt("update_grenade", weaponsAmmo[3]);
            weaponsCharge[3] = weaponsCharge[3] - 1;
            PlayerPrefs.SetInt("charge_grenade", weaponsCharge[3]);
        }
        else
            weaponsCharge[3] = 0;
        if (weaponsCharge[4] >= 1 && weaponsAmmo[4] == 0)
        { 
            weaponsAmmo[4] = 15;
            PlayerPrefs.SetInt("update_rocket", weaponsAmmo[4]);
            weaponsCharge[4] = weaponsCharge[4] - 1;
            PlayerPrefs.SetInt("charge_rocket", weaponsCharge[4]);
        }
        else
            weaponsCharge[4] = 0;
        
        if (weaponsCharge[5] >= 1 && weaponsAmmo[5] == 0)
        { 
            weaponsAmmo[5] = 30;
            PlayerPrefs.SetInt("update_acid", weaponsAmmo[5]);
            weaponsCharge[5] = weaponsCharge[5] - 1;
            PlayerPrefs.SetInt("charge_acid", weaponsCharge[5]);
        }
        else
            weaponsCharge[5] = 0;
        
        if (weaponsCharge[6] >= 1 && weaponsAmmo[6] == 0)
        { 
            weaponsAmmo[6] = 30;
            PlayerPrefs.SetInt("update_gravy", weaponsAmmo[6]);
            weaponsCharge[6] = weaponsCharge[6] - 1;
            PlayerPrefs.SetInt("charge_gravy", weaponsCharge[6]);
        }
        else
            weaponsCharge[6] = 0;
        
        if (weaponsCharge[7] >= 1 && weaponsAmmo[7] == 0)
        { 
            weaponsAmmo[7] = 1;
            PlayerPrefs.SetInt("update_plasma", weaponsAmmo[7]);
            weaponsCharge[7] = weaponsCharge[7] - 1;
            PlayerPrefs.SetInt("charge_plasma", weaponsCharge[7]);
        }
        else
            weaponsCharge[7] = 0;
    }

    public virtual void OnGUI()
    {
    }

    /// <summary>
    /// CommonInitialize has to run before the role hooks and the switch to type 1, because those
    /// rely on the tables it builds. changeWeaponTo(1) also selects the first weapon in the player
    /// GUI.
    /// </summary>
    public virtual void Initialize()
    {
        CommonInitialize();
        if (this.gameObject.tag == "PlayerWeapon")
            InitializePlayer();
        else
            InitializeBot();
        changeWeaponTo(1); 
    }

    public virtual void Start()
    {
        // Only a networked player uses the rotate joystick, to name its shot target.
        if (NetworkOptions.isNetworkGame && this.gameObject.tag == "PlayerWeapon")
            joystick = GameSingleton.NetPRC.rotateJoystick;

        if (NetworkOptions.isNetworkGame)
        {
            NCD = (NetCommonDatas)GameObject.FindObjectOfType(typeof(NetCommonDatas));
            NM = (NetworkManager)GameObject.FindObjectOfType(typeof(NetworkManager));
            RA = (RigidAssign)transform.parent.gameObject.GetComponent(typeof(RigidAssign));
        }

        // Random.Range(2,5) with ints returns 2, 3 or 4.
        favouriteWeapon = Random.Range(2,5);
        Initialize();
    }

    /// <summary>
    /// Spawns one projectile at the weapon, faces it opposite to shootDirection, then forces its X
    /// Euler angle to 270 while keeping the yaw. Its speed is CleanUp.bulletVelocity times the
    /// length of shootDirection; every caller here passes a unit vector.
    /// </summary>
    public virtual void makeOneSimpleShootInDirection(Vector3 shootDirection,Rigidbody _bullet)
    {
        Rigidbody bullet = (Rigidbody)Instantiate(_bullet, 
                  transform.position, 
                  transform.rotation);
        bullet.name = "Shot";
        bullet.transform.rotation = Quaternion.LookRotation(-shootDirection);
        Vector3 bulletAngles = bullet.transform.eulerAngles;
        bulletAngles.x = 270;
        bullet.transform.eulerAngles = bulletAngles;
        CleanUp cleanUpScript = (CleanUp)bullet.GetComponent("CleanUp");
        cleanUpScript.Emmiter = transform.parent;
        cleanUpScript.emmiterHasQuad = hasQuad;
        bullet.velocity = shootDirection * cleanUpScript.bulletVelocity;
        // Type 3 is left out here because ShootForAccel sends a single record for the whole pellet
        // fan.
        if (NetworkOptions.isNetworkGame && weaponType != 3)
        {
            // An enemy weapon names the AI's target. A player weapon names the joystick's current
            // target. Either uses "unassigned" when there is no target.
            string targetViewID = null;
            if (this.gameObject.tag == "EnemyWeapon")
            {
                if (AIObject.target != null)
                    targetViewID = AIObject.target.gameObject.networkView.viewID.ToString();
                else
                   targetViewID = "unassigned";
            }
            else
                targetViewID = joystick.currentTarget != null ? joystick.currentTarget.networkView.viewID.ToString() : "unassigned";
            if (RA == null)
                Debug.Log("RA is null!!!");
            RA.addNewShoot(new ShootInformation(targetViewID, weaponType - 1));
        }
    }

    /// <summary>
    /// Spawns the muzzle effect, acid for type 6 and grenade otherwise, and gives it the shooter's
    /// CharacterController velocity so it travels along with the shooter. The projectile starts 0.5
    /// above the weapon, yawed toward the target with X forced to 270. No velocity is set here;
    /// CleanUp gets a finish point one unit above the target.
    /// </summary>
    public virtual void makeOneHighShootBy(Rigidbody _bullet,Vector3 targetPosition)
    {
        GameObject shootBoomObject = null;
        Vector3 angles;
        if (weaponType == 6)
            shootBoomObject = acidExplosion;
        else
            shootBoomObject = grenadeExplosion;
        angles = transform.rotation.eulerAngles;
        angles.x = 270;
        GameObject expl = (GameObject)Instantiate(shootBoomObject, 
                                                  transform.position, 
                                                  Quaternion.Euler(angles));

        CharacterController ch = (CharacterController)transform.parent.gameObject.GetComponent(typeof(CharacterController));
       
        expl.rigidbody.velocity = ch.velocity;
        Rigidbody bullet = (Rigidbody)Instantiate(_bullet, 
                                        transform.position + new Vector3(0, 0.5f, 0), 
                                        _bullet.transform.rotation);
        bullet.name = "ShotHigh";
        bullet.transform.rotation = Quaternion.LookRotation(targetPosition - transform.position);
        Vector3 bulletAngles = bullet.transform.eulerAngles;
        bulletAngles.x = 270;
        bullet.transform.eulerAngles = bulletAngles;
        CleanUp cleanUpScript = (CleanUp)bullet.GetComponent("CleanUp");
        cleanUpScript.Emmiter = transform.parent;
        cleanUpScript.finishPosition = targetPosition + new Vector3(0, 1f, 0);
        cleanUpScript.emmiterHasQuad = hasQuad;
        // The record carries the landing point, not a target ID.
        if (NetworkOptions.isNetworkGame)
            RA.addNewShoot(new ShootInformation(targetPosition + new Vector3(0, 1f,0), "unassigned", weaponType - 1));
    }

    public virtual void setAmmoLevelForWeaponOfType(int weapType)
    {
        // The GUI slot index is 0-based, and the level is the fraction from getAmmoPercent.
        GameElements.@object.SetAmmo(weapType - 1, getAmmoPercent(weapType));
    }

    public virtual void addAmmoToWeaponOfType(int ammoAmmount, int weapType)
    {
        // Clamped to the cap: 25 rounds plus 10 with a cap of 30 gives 30.
        weaponsAmmo[weapType - 1] = Mathf.Min(weaponsAmmo[weapType - 1] + ammoAmmount,
                                              weaponAmmoMax[weapType - 1]);
        // Only an owned player weapon updates its GUI gauge and saves all seven rounds keys.
        if (this.gameObject.tag == "PlayerWeapon" && haveWeaponOfType(weapType))
        {
            setAmmoLevelForWeaponOfType(weapType);
            PlayerPrefs.SetInt("update_minigun", weaponsAmmo[1]);
            PlayerPrefs.SetInt("update_shotgun", weaponsAmmo[2]);
            PlayerPrefs.SetInt("update_grenade", weaponsAmmo[3]);
            PlayerPrefs.SetInt("update_rocket", weaponsAmmo[4]);
            PlayerPrefs.SetInt("update_acid", weaponsAmmo[5]);
            PlayerPrefs.SetInt("update_gravy", weaponsAmmo[6]);
            PlayerPrefs.SetInt("update_plasma", weaponsAmmo[7]);
        }
    }

    /// <summary>
    /// Steps down from the current type and stops at the first type that is owned and has rounds,
    /// or at type 1, which is taken as it is. Example: from type 5, owning types 1 and 3 with type
    /// 3 empty, it steps through 4, 3 and 2 and lands on 1.
    /// </summary>
    public virtual void changeToLowerWeapon()
    {
        int previousWeaponType = weaponType;
        weaponType--;
        while (weaponType > 1 && 
              (!haveWeapons[weaponType - 1] || 
               weaponsAmmo[weaponType - 1] == 0))
            weaponType--;
        changeWeaponTo(weaponType);
    }

    /// <summary>
    /// Returns true when the current weapon was empty; the weapon has then dropped to a lower one
    /// and nothing should be fired. Returns false after spending one round. A player also updates
    /// the gauge and saves all rounds keys.
    /// </summary>
    public virtual bool checkForAmmo()
    {
        if (this.gameObject.tag == "PlayerWeapon")
        {
            if (weaponsAmmo[weaponType - 1] == 0)
            {
                changeToLowerWeapon();
                return true;
            }
            else
                weaponsAmmo[weaponType - 1] = weaponsAmmo[weaponType - 1] - 1;
            setAmmoLevelForWeaponOfType(weaponType);

            PlayerPrefs.SetInt("update_minigun", weaponsAmmo[1]);
            PlayerPrefs.SetInt("update_shotgun", weaponsAmmo[2]);
            PlayerPrefs.SetInt("update_grenade", weaponsAmmo[3]);
            PlayerPrefs.SetInt("update_rocket", weaponsAmmo[4]);
            PlayerPrefs.SetInt("update_acid", weaponsAmmo[5]);
            PlayerPrefs.SetInt("update_gravy", weaponsAmmo[6]);
            PlayerPrefs.SetInt("update_plasma", weaponsAmmo[7]);
        }
        else
        {
            if (weaponsAmmo[weaponType - 1] == 0)
            {
                changeToLowerWeapon();
                return true;
            }
            else
                weaponsAmmo[weaponType - 1] = weaponsAmmo[weaponType - 1] - 1;
        }
        return false;
    }

    /// <summary>
    /// Fires the current weapon once. Type 2 fires a timed burst instead, and types 4 and 6 first
    /// work out a landing point.
    /// </summary>
    public virtual IEnumerator ShootForAccel()
    {
        int i;
        Vector3 directionForSimpleShoot = transform.TransformDirection(Vector3.forward);
        Vector3 positionForHighShoot = Vector3.zero;
        Vector3 direction;
        if ((weaponType == 4) || (weaponType == 6))
        {
            float highShotR = weaponType == 4 ? GamePlayOptions.grenadeShotR : GamePlayOptions.acidShotR;
            float highShotr = weaponType == 4 ? GamePlayOptions.grenadeShotr : GamePlayOptions.acidShotr;
            
            // Manual aim for the player: the landing point is 85% of the way from the weapon to
            // the joystick's rotPosition.
            if (!GameSingleton.AutoAIMFlag && this.gameObject.tag == "PlayerWeapon")
            {
                direction = !NetworkOptions.isNetworkGame ? GameSingleton.PRC.rotateJoystick1.rotPosition : GameSingleton.NetPRC.rotateJoystick.rotPosition;
                positionForHighShoot = Vector3.Lerp(transform.position, direction, 0.85f);
            }
            else
            {
                if (targetTransform != null)
				{
                    // A target inside the ring is used as it is. A target outside the ring is
                    // moved along the horizontal direction toward it and clamped to the ring.
                    // Example with a grenade ring of 3 to 10: a target 20 units away along +x
                    // gives cosA 1 and sinA 0, so it lands 10 units along x. A distance of 0 gives
                    // Vector3.zero, which avoids dividing by zero.
                    float distToTarget = Vector3.Distance(transform.position, targetTransform.position);
					if ((distToTarget <= highShotR) && (distToTarget >= highShotr))
						positionForHighShoot = targetTransform.position;
					else if (distToTarget != 0)
					{
						float cosA = (targetTransform.position.x - transform.position.x)/distToTarget;
						float sinA = (targetTransform.position.z - transform.position.z)/distToTarget;
						distToTarget = Mathf.Clamp(distToTarget, highShotr, highShotR);
						positionForHighShoot = transform.position + new Vector3(distToTarget * cosA, 0, distToTarget * sinA);
					}
					else
						positionForHighShoot = Vector3.zero;
				}
				else
				{
                    // With no target, the shot lands along the weapon's forward axis at the middle
                    // of the ring: a ring of 3 to 10 lands 6.5 units ahead.
                    Debug.Log("I'm here, object = " + transform.parent.gameObject.name);
                    direction = transform.TransformDirection(Vector3.forward);
                    float cosA = direction.x/direction.magnitude;
                    float sinA = direction.z/direction.magnitude;
                    float distToTarget = (highShotr + highShotR) / 2;
					positionForHighShoot = transform.position + new Vector3(distToTarget * cosA, 0, distToTarget * sinA);
				}
            }
        }
        switch (weaponType)
        {
            // Type 1 never calls checkForAmmo, so it spends no rounds.
            case 1:

                Instantiate(GameSingleton.SM.shotsSounds[0], transform.position, Quaternion.identity);
                makeOneSimpleShootInDirection(directionForSimpleShoot,
                                              Bullets[0]);
                break;
            case 2:
                // A burst is four shots, each followed by a timeoutForGun wait, and then a fifth
                // shot with no wait. Each shot spends one round through checkForAmmo. The burst
                // stops early if the weapon changes or the slot runs dry, and the flag is cleared
                // on every exit. With a timeout of 0.1, five bullets leave over 0.4 seconds.
                if (!tommyIsShooting)
                {
                    tommyIsShooting = true;
                    Instantiate(GameSingleton.SM.shotsSounds[1], transform.position, Quaternion.identity);
                    for (i = 0; i < 4; i++)
                    {
                        if (weaponType != 2)
                        {
                            tommyIsShooting = false;
                            yield break;
                        }
                        if (checkForAmmo())
                        {
                            tommyIsShooting = false;
                            yield break;
                        }
                        makeOneSimpleShootInDirection(directionForSimpleShoot,
                                                      Bullets[1]);
                        yield return new WaitForSeconds(timeoutForGun);
						
						//To make more accurate shoots from Tommy
						directionForSimpleShoot = transform.TransformDirection(Vector3.forward);
                    }
                    if (weaponType != 2)
                    {
                        tommyIsShooting = false;
                        yield break;
                    }
                    if (checkForAmmo())
                    {
                        tommyIsShooting = false;
                        yield break;
                    }
                    makeOneSimpleShootInDirection(directionForSimpleShoot, Bullets[1]);
                    tommyIsShooting = false;
                }
                break;
            case 3:
                // The whole fan spends one round.
                if (checkForAmmo())
                    yield break;
                Instantiate(GameSingleton.SM.shotsSounds[2], transform.position, Quaternion.identity);
                float currentAngle;
                
                // Angles run from (180 + angle) / 2 down by angle / (count - 1), in the weapon's
                // local XZ plane, where 90 degrees is forward. With 5 pellets and 30 degrees, the
                // angles are 105, 97.5, 90, 82.5 and 75.
                for (i = 0; i < bulletsInHandgun; i++)
                {
                    currentAngle = (180 + angleForHandgun) / 2 - angleForHandgun / (bulletsInHandgun - 1) * i;
                    makeOneSimpleShootInDirection(transform.TransformDirection(new Vector3(Mathf.Cos(currentAngle * Mathf.Deg2Rad), 0, Mathf.Sin(currentAngle * Mathf.Deg2Rad))),
                                                  Bullets[2]);
                }
                if (NetworkOptions.isNetworkGame) 
                {
                    string targetViewID = null;
                    if (this.gameObject.tag == "EnemyWeapon")
                    {
                        if (AIObject.target != null)
                            targetViewID = AIObject.target.gameObject.networkView.viewID.ToString();
                        else
                           targetViewID = "unassigned";
                    }
                    else
                        targetViewID = joystick.currentTarget != null ? joystick.currentTarget.networkView.viewID.ToString() : "unassigned";
                    RA.addNewShoot(new ShootInformation(targetViewID, weaponType - 1));
                }
                break;
            case 4:
                if (checkForAmmo())
                    yield break;
                Instantiate(GameSingleton.SM.shotsSounds[3], transform.position, Quaternion.identity);
                makeOneHighShootBy(Bullets[3], positionForHighShoot);
                break;
            // Type 5 fires with no sound spawned.
            case 5:
                if (checkForAmmo())
                    yield break;
                makeOneSimpleShootInDirection(directionForSimpleShoot,
                                              Bullets[4]);
                break;
            case 6:
                if (checkForAmmo())
                    yield break;
                Instantiate(GameSingleton.SM.shotsSounds[5], transform.position, Quaternion.identity);
                makeOneHighShootBy(Bullets[5], positionForHighShoot);
                break;
            case 7:
                if (checkForAmmo())
                    yield break;
                Instantiate(GameSingleton.SM.shotsSounds[6], transform.position, Quaternion.identity);
                makeOneSimpleShootInDirection(directionForSimpleShoot,
                                              Bullets[6]);
                break;
            // Plasma is single-use: after firing, it is removed from the GUI and ownership is
            // cleared.
            case 8:
                if (checkForAmmo())
                    yield break;
                Instantiate(GameSingleton.SM.shotsSounds[7], transform.position, Quaternion.identity);
                makeOneSimpleShootInDirection(directionForSimpleShoot,
                                              Bullets[7]);
                GameElements.@object.DropWeapon(7);
                haveWeapons[7] = false;
                break;
        }
    }

    /// <summary>
    /// Wraps ShootForAccel so a caller can yield until the shot, including a whole type 2 burst,
    /// has finished.
    /// </summary>
    public virtual IEnumerator Shoot()
    {
        yield return StartCoroutine("ShootForAccel");
    }

    /// <summary>
    /// Maps a 1-based weapon type to its respawn tags: the weapon tag at index 0 and the ammo tag
    /// at index 1. Type 8 has no ammo tag, and types outside 2 to 8 leave both entries null.
    /// </summary>
    public static string[] GetTagNamesForWeapon(int weap)
    {
        string[] result = (new string[2]);
        switch (weap)
        {
            case 2:
                result[0] = "TommyGunRespawnPoint";
                result[1] = "TommyGunAmmoRespawnPoint";
                break;
            case 3:
                result[0] = "ShortgunRespawnPoint";
                result[1] = "ShortgunAmmoRespawnPoint";
                break;
            case 4:
                result[0] = "gGunRespawnPoint";
                result[1] = "gGunAmmoRespawnPoint";
                break;
            case 5:
                result[0] = "RocketRespawnPoint";
                result[1] = "RocketAmmoRespawnPoint";
                break;
            case 6:
                result[0] = "AcidRespawnPoint";
                result[1] = "AcidAmmoRespawnPoint";
                break;
            case 7:
                result[0] = "GraviRespawnPoint";
                result[1] = "GraviAmmoRespawnPoint";
                break;
            case 8:
                result[0] = "PlasmaRespawnPoint";
                break;
        }
        return result;
    }
}
