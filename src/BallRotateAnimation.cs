/*
 * Makes an object look like a rolling ball. Once it has moved more than 0.1 units since the last
 * recorded position, it turns its right axis across the horizontal direction of travel and
 * advances a spin angle about that axis.
 */
using UnityEngine;

public class BallRotateAnimation : MonoBehaviour {

        private Vector3 lastPosition;
        public float rotSpeed;
        private float currentAngle;
        private Vector3 Diff;
        private float DiffLength;
        private Vector3 newRightVector;

	public virtual void Start()
        { 
          lastPosition = transform.position;
          currentAngle = 0;
          // This overrides any inspector value. The spin then grows by rotSpeed degrees per
          // second, but only on frames past the distance threshold.
          rotSpeed = 400;
        }
	
	public virtual void Update () 
	{
	    if (Vector3.Distance(lastPosition, transform.position) > 0.1f) 
	    {
	      Diff = transform.position - lastPosition;
	      DiffLength = Diff.magnitude;
	      lastPosition = transform.position;
	      Diff.y = 0;
	      Diff.Normalize();
	      newRightVector = new Vector3();
	      // Turning the heading (x, z) a quarter turn gives right = (z, -x); heading +x gives
	      // right (0,0,-1).
	      newRightVector.z = -Diff.x;
	      newRightVector.x = Diff.z;
	      transform.right = newRightVector;
	      currentAngle += rotSpeed*Time.deltaTime;
	      if (currentAngle > 360) currentAngle -= 360;
	      Quaternion rotation = transform.rotation;
	      Vector3 euler = rotation.eulerAngles;
	      euler.x = currentAngle;
	      rotation.eulerAngles = euler;
	      transform.rotation = rotation;
	    }
	}

    public virtual void Main()
    {
    }
}
