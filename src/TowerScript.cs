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
		// Shoot runs first after 1 second and then every 2 seconds. Clearing isShoot pauses firing
		// without cancelling the invoke.
		InvokeRepeating("Shoot", 1, 2);
	}

	public virtual void Shoot () {
	if (isShoot == false) return;
	GameObject currentShot = null;
		CleanUp bc;
		// A high shot spawns at height 100 and is given a finish point 2 up and 10 along world z
		// from the tower. It returns before the low-shot code runs.
		if (isHighShot)
		{
			Vector3 eulerAngles = new Vector3();
			eulerAngles = this.transform.rotation.eulerAngles;
			eulerAngles.x = 270;
			GameObject newExplosion = (GameObject)(Instantiate(shotExplosion, transform.position + Vector3.forward, Quaternion.Euler(eulerAngles)));
			newExplosion.rigidbody.velocity = Vector3.forward;

			currentShot = (GameObject)(Instantiate(bulletPrefab, new Vector3(0, 100, 0), bulletPrefab.transform.rotation));
			currentShot.name = "ShotHigh";
			bc = (CleanUp)currentShot.GetComponent("CleanUp");
			bc.Emmiter = this.transform;
			bc.finishPosition = this.transform.position + new Vector3(0, 2, 10);
			bc.dontDamage = true;
			return;
		}
		//is LOW SHOT
		currentShot = (GameObject)(Instantiate(bulletPrefab, this.transform.position, this.transform.rotation));
		currentShot.name = "Shot";
		// A low shot always travels along world forward at the CleanUp bulletVelocity, whatever
		// the tower's rotation.
		Vector3 rot = Vector3.forward;
		currentShot.transform.rotation = Quaternion.LookRotation(-rot);

		float newY = 270;
		Vector3 oldAngles = currentShot.transform.eulerAngles;
		oldAngles.x = newY;
		currentShot.transform.eulerAngles = oldAngles;
		bc = (CleanUp) currentShot.GetComponent("CleanUp");
		bc.Emmiter = this.transform;
		bc.dontDamage = true;

		float v = bc.bulletVelocity;
		currentShot.rigidbody.velocity = rot * v;
	}

	public virtual void Main()
	{
	}

}
