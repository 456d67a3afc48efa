using UnityEngine;

/// <summary>
/// The network twin of CleanUp, for a shot another peer fired and this one only shows. Bullet
/// prefabs carry it disabled; RigidAssign.RemoteShoot removes the CleanUp of the copy, enables this
/// and sets the weapon, the shooter or, for a high shot, where it lands. It flies and vanishes as
/// CleanUp's shot does but deals no damage: the shooter's own peer does that.
/// </summary>
[System.Serializable]
public class NetCleanUp : MonoBehaviour
{
	public Transform Emmiter;
	public int weaponType = 0;
	public Vector3 finishPosition;

	private float timer = 0.0f;
	private float secondsLeft;
	private bool dontTrigger;

	// The high shot's arc, as in CleanUp: its peak height above the start, its start and t.
	private float heightOfHighShoot;
	private Vector3 startOfHighShoot;
	private float tOfHighShoot;

	// Read by RemoteShoot right after it sets weaponType, before Start.
	public float bulletVelocity
	{
		get { return GamePlayOptions.BulletsVelocitys[weaponType]; }
	}

	public virtual void Start()
	{
		secondsLeft = GamePlayOptions.BulletsLifeTime[weaponType];
		dontTrigger = weaponType == (int)WEAPON_TYPES.GRENADE || weaponType == (int)WEAPON_TYPES.ACID;
		heightOfHighShoot = (weaponType != (int)WEAPON_TYPES.GRENADE) ? GamePlayOptions.acidShotH : GamePlayOptions.grenadeShotH;
		startOfHighShoot = transform.position;
	}

	public virtual void Update()
	{
		timer += Time.deltaTime;
		if (dontTrigger)
		{
			tOfHighShoot += Time.deltaTime / ((weaponType != (int)WEAPON_TYPES.GRENADE) ? GamePlayOptions.acidShotDeltaTime : GamePlayOptions.grenadeShotDeltaTime);
			if (tOfHighShoot < 1)
			{
				// Across to where it lands, 4 h t (1 - t) above the start, the peak h at t = 0.5.
				Vector3 at = Vector3.Lerp(startOfHighShoot, finishPosition, tOfHighShoot);
				transform.position = new Vector3(at.x, startOfHighShoot.y + 4 * heightOfHighShoot * tOfHighShoot * (1 - tOfHighShoot), at.z);
				return;
			}
			// The arc has landed, where the shooter's own shot explodes.
			transform.position = finishPosition;
			Destroy(gameObject);
			return;
		}
		if (timer > secondsLeft) Destroy(gameObject);
	}

	// Trigger messages reach disabled scripts too, so a local shot, whose copy of this is off, is
	// left to its CleanUp.
	public virtual void OnTriggerEnter(Collider hit)
	{
		if (!enabled || dontTrigger || hit.transform == Emmiter || hit.tag == "BulletTag") return;
		bool ball = hit.tag == "Player" || hit.tag == "Enemy";
		// Weapon 6 passes through everything but gravi walls and balls, as in CleanUp.
		if (ball || (weaponType == (int)WEAPON_TYPES.GRAVY ? hit.tag == "WallsForGravi" : hit.tag == "CollidingWall"))
			Destroy(gameObject);
	}
}
