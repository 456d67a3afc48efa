/*
 * Turret that fires on a fixed timer, first after one second and then every two seconds, for as
 * long as isShoot stays true.
 */
using System;
using UnityEngine;

[Serializable]
public class TowerScript : MonoBehaviour
{
	public GameObject bulletPrefab;
	public GameObject shotExplosion;
	public bool isHighShot;
	public bool isShoot;

	public TowerScript()
	{
		isShoot = true;
	}

	public virtual void Start () 
	{
		InvokeRepeating("Shoot", 1, 2);
	}

	public virtual void Shoot () {
	if (isShoot == false) return;
	GameObject currentShot = null;
		CleanUp cleanUpScript;
		// For a high shot, an effect near the tower drifts along world +z. The bullet appears at
		// (0, 100, 0), and its CleanUp is given a finish point 2 up and 10 along z from the tower.
		if (isHighShot)
		{
			Vector3 eulerAngles = this.transform.rotation.eulerAngles;
			eulerAngles.x = 270;
			GameObject newExplosion = (GameObject)(Instantiate(shotExplosion, transform.position + Vector3.forward, Quaternion.Euler(eulerAngles)));
			newExplosion.rigidbody.velocity = Vector3.forward;

			currentShot = (GameObject)(Instantiate(bulletPrefab, new Vector3(0, 100, 0), bulletPrefab.transform.rotation));
			currentShot.name = "ShotHigh";
			cleanUpScript = (CleanUp)currentShot.GetComponent("CleanUp");
			cleanUpScript.Emmiter = this.transform;
			cleanUpScript.finishPosition = this.transform.position + new Vector3(0, 2, 10);
			cleanUpScript.dontDamage = true;
			return;
		}
		//is LOW SHOT
		currentShot = (GameObject)(Instantiate(bulletPrefab, this.transform.position, this.transform.rotation));
		currentShot.name = "Shot";
		Vector3 rot = Vector3.forward;
		currentShot.transform.rotation = Quaternion.LookRotation(-rot);

		Vector3 oldAngles = currentShot.transform.eulerAngles;
		oldAngles.x = 270;
		currentShot.transform.eulerAngles = oldAngles;
		cleanUpScript = (CleanUp) currentShot.GetComponent("CleanUp");
		cleanUpScript.Emmiter = this.transform;
		// Both shot types set dontDamage on their CleanUp.
		cleanUpScript.dontDamage = true;

		currentShot.rigidbody.velocity = rot * cleanUpScript.bulletVelocity;
	}

	public virtual void Main()
	{
	}

}
