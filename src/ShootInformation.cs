using UnityEngine;

/// <summary>
/// One shot, queued by RigidAssign until its next send. A plain shot names the target's view id
/// ("unassigned" when there is none); a high shot (grenade, acid) also carries where it lands; a
/// shot replayed from the network carries where it starts and its direction.
/// </summary>
[System.Serializable]
public class ShootInformation
{
	public bool isHighShoot;
	public Vector3 position;
	public Vector3 rotation;
	public string targetViewID;
	public int weaponType;

	public ShootInformation(string targetViewID, int weaponType)
	{
		this.targetViewID = targetViewID;
		this.weaponType = weaponType;
	}

	public ShootInformation(Vector3 pos, string targetViewID, int weaponType)
	{
		isHighShoot = true;
		position = pos;
		this.targetViewID = targetViewID;
		this.weaponType = weaponType;
	}

	public ShootInformation(Vector3 pos, Vector3 rot, int weaponType)
	{
		position = pos;
		rotation = rot;
		targetViewID = "unassigned";
		this.weaponType = weaponType;
	}
}
