/*
 * Each frame after all Update calls, moves this layer against its parent by one eighth of the
 * parent's offset from (9.6, -3.2), and scales it with the parent camera's zoom.
 */
using UnityEngine;

public class Back : MonoBehaviour {
	
	public Back() : base() {
	}
	
	public virtual void LateUpdate() {
		Vector3 position = this.transform.localPosition;
		position.x = ( 9.6f - this.transform.parent.position.x ) * 0.125f;
		this.transform.localPosition = position;
		position = this.transform.localPosition;
		position.y = ( -3.2f - this.transform.parent.position.y ) * 0.125f;
		this.transform.localPosition = position;
		
		this.transform.localScale = this.transform.parent.camera.orthographicSize / MainMenuCamera.MIN_CAMERA_SIZE * Vector3.one;
		// This division leaves s^0.57 overall, where s is the camera size over the minimum: at
		// twice the minimum the layer grows about 1.48 times.
		this.transform.localScale /= Mathf.Pow( this.transform.parent.camera.orthographicSize / MainMenuCamera.MIN_CAMERA_SIZE, Mathf.Log(2) / Mathf.Log(5) );
	}
	
}
