using UnityEngine;

/// <summary>
/// A pick-up. A ball that touches it takes it: health, armour, a weapon with its ammo, ammo for
/// a weapon it has, or a power-up for effectTime seconds (the ram, the doubled damage, the
/// shield). Then it is gone for respawnTime seconds. In a network game the other copies are
/// told to take it away too.
/// </summary>
[System.Serializable]
public class BonusLogic : MonoBehaviour
{
	public enum BonusKind { Health, Armor, Weapon, Ammo, Taran, Quad, Invul }

	public BonusKind kind;
	// Counts from 1 (pistol), as WeaponScript.weaponType does.
	public int weaponType;
	public float amount = 50;
	public float respawnTime = 20;
	public float effectTime = 15;
	public bool isAvailable = true;

	public virtual void OnTriggerEnter(Collider hit)
	{
		if (!isAvailable || (hit.tag != "Player" && hit.tag != "Enemy")) return;
		if (NetworkOptions.isNetworkGame && !hit.gameObject.networkView.isMine) return;
		BallHealthSystem ball = (BallHealthSystem)hit.GetComponent(typeof(BallHealthSystem));
		if (!ball.bodyObject.active) return;
		WeaponScript weapon = ball.playerWeapon;
		switch (kind)
		{
			case BonusKind.Health:
				ball.AddHealth(amount);
				break;
			case BonusKind.Armor:
				ball.AddAmmo(amount);
				break;
			case BonusKind.Weapon:
				if (!weapon.haveWeaponOfType(weaponType)) weapon.setHavingWeaponOfType(weaponType);
				weapon.addAmmoToWeaponOfType((int)amount, weaponType);
				break;
			case BonusKind.Ammo:
				weapon.addAmmoToWeaponOfType((int)amount, weaponType);
				break;
			case BonusKind.Taran:
				ball.hasTaran = true;
				PowerUp(ball, "fx_shuriken");
				ball.DeactivateTaranIn(effectTime);
				break;
			case BonusKind.Quad:
				weapon.hasQuad = true;
				PowerUp(ball, "fx_devil");
				weapon.DeactivateQuadIn(effectTime);
				break;
			case BonusKind.Invul:
				ball.hasInvul = true;
				PowerUp(ball, "fx_god");
				ball.DeactivateInvulIn(effectTime);
				break;
		}
		if (hit.tag == "Player")
		{
			GameAchievments.IncreaseBonusAmount();
			if (kind == BonusKind.Weapon) GameAchievments.GunPickUp();
		}
		if (NetworkOptions.isNetworkGame) GameSingleton.NM.DestructBonus(gameObject.tag, transform.position);
		SimpleDestroyBonus();
	}

	static void PowerUp(BallHealthSystem ball, string effect)
	{
		if (NetworkOptions.isNetworkGame) ball.SetFitchEffect(effect, true);
		else ball.transform.Find("Body").Find(effect).gameObject.active = true;
	}

	/// <summary>
	/// Takes the bonus away until it respawns, with no effect on anyone.
	/// </summary>
	public virtual void SimpleDestroyBonus()
	{
		isAvailable = false;
		Show(false);
		CancelInvoke("Respawn");
		Invoke("Respawn", respawnTime);
	}

	public virtual void Respawn()
	{
		isAvailable = true;
		Show(true);
	}

	// A taken pick-up is gone, its collider too, so nobody's line of sight stops at it.
	void Show(bool visible)
	{
		if (renderer) renderer.enabled = visible;
		if (collider) collider.enabled = visible;
		foreach (Transform child in transform) child.gameObject.SetActiveRecursively(visible);
	}
}
