/*
 * Spawns a named bullet at this object's position and rotation, then launches it forward.
 */
using UnityEngine;

public class PlayerWeaponScript : MonoBehaviour {
	
	public Rigidbody		bullet; // префаб пули
	public float 			Velocity = 25; // скорость пули
	private float 			nextFire;
	
	public void Shoot () {
		Rigidbody		newBullet = (Rigidbody)Instantiate (bullet, transform.position, transform.rotation);
		newBullet.name = "Shot";
		// TransformDirection turns local forward into world space, so with Velocity 25 the bullet
		// moves 25 units per second where this object faces.
		newBullet.velocity = transform.TransformDirection(Vector3.forward * Velocity);
		Debug.Log("Was Shooten");
	}
}
