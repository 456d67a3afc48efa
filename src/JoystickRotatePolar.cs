using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class JoystickRotatePolar : MonoBehaviour
{
	public float tapTimeDelta = 0.15f;
	public WeaponScript playerWeapon;
	
	public Rect touchZone;
	public Vector2 deadZone = Vector2.zero;
	public bool normalize = false;	// Normalize output after the dead-zone?
	
	public Vector2 position;
	public int tapCount;
	
	
	
	int lastFingerId = -1;
	float tapTimeWindow;

	
	// Joystick graphic
	private GUITexture gui; // used to figure out screen dimensions in getDirection()
	private Rect defaultRect; // joystick rect
	private Boundary guiBoundary = new Boundary(); // screen dimensions
	Vector2 guiTouchOffset;  // where we touched joystick relative to joystick center(to account for edges being pressed)
	Vector2 guiCenter;  // center coordinates of our joystick
	
	
	Vector2 firstInterpolatePoint;
	Vector2 secondInterpolatePoint;
	
	// Use this for initialization
	public virtual void Start()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		defaultRect = gui.pixelInset;ResetJoystick();
		
		position.x = 0;
		// position (0, 1) matches lastAngle = PI/2 below, so aim starts pointing up.
		position.y = 1.0f;
		
		lastAngle = Mathf.PI/2;
		
		
		
	}
	
	public virtual void Disable()
	{
		gameObject.active = false;
	}
	
	public virtual void ResetJoystick()
	{
		// Release the finger control and set the joystick back to the default position
		gui.pixelInset = defaultRect;
		lastFingerId = -1;
	}

	
	bool lastAngleModified = false;
	
	float lastAngle;
	/// <summary>
	/// Behaves like Atan2 with results in (-PI, PI]; (-1, -1) gives PI/4 - PI = -3PI/4, and the
	/// zero vector gives -PI/2.
	/// </summary>
	public virtual float GetPolarAngle(Vector2 vector){
		float retAngle;
		
		
		if (vector.x == 0){
			if (vector.y <= 0) retAngle = - Mathf.PI/2; else retAngle = (Mathf.PI)/2;
		}else if (vector.y ==0){
			if (vector.x <= 0) retAngle = Mathf.PI; else retAngle =0;
		}else{
			float correction = 0;
			if (vector.x < 0){
				if (vector.y > 0) correction = Mathf.PI; else correction = -Mathf.PI;			
			}
			retAngle = Mathf.Atan(vector.y/vector.x) + correction;
		}
		
		return retAngle;
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		// Loop over every touch found
		int count = Input.touchCount;
			
		if (count == 0){
			// With no touches the tap window closes so no later release can fire.
			tapTimeWindow = -1;
			ResetJoystick();
		}else{
			for(int i = 0; i < count; ++i) {
				Touch touch = Input.GetTouch(i);
				
				// Should we start controlling the joystick?
				if (gui.HitTest(touch.position)) {
				    if (lastFingerId == -1 || lastFingerId != touch.fingerId){
						lastFingerId = touch.fingerId;
						firstInterpolatePoint = touch.position;
						lastAngleModified = false;
						// Any touch on the graphic re-claims it, reseeds the interpolation and
						// reopens the tap window.
						tapTimeWindow = tapTimeDelta;
					}
				}			
				
				if (lastFingerId == touch.fingerId) {
					
					
					// Should the finger control end?
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						lastFingerId = -1;
						// A release while the tap window is still open counts as a tap and fires.
						if (tapTimeWindow > 0) playerWeapon.StartCoroutine_Auto(playerWeapon.Shoot());
						ResetJoystick();
					}else{
						// Two distinct earlier points are needed before the angle can change.
						if(lastAngleModified == false){
							if( touch.position != firstInterpolatePoint){
								secondInterpolatePoint = touch.position;
								lastAngleModified = true;
							}
						}else if( (touch.position != firstInterpolatePoint) && (touch.position != secondInterpolatePoint) ){
						
							Vector2 v1 = secondInterpolatePoint - touch.position ;
							Vector2 v2 = firstInterpolatePoint - touch.position;
							Vector2 v3 = v2 - v1;
							
							float alpha1 = GetPolarAngle(v1);
							float alpha2 = GetPolarAngle(v2);
							
							float decartCos = 0;
							
							
							
							// v1 * v3 = |v1||v3| cos(alpha)
							// decartCos = dot(v1, v3)/ |v1|/|v3|
							if(v1.magnitude * v3.magnitude != 0) decartCos = Vector2.Dot(v1,v3)/v1.magnitude / v3.magnitude;
							Debug.Log("cosDeltaAlpha="+decartCos);
							float sinSqrt = 1 - decartCos*decartCos;
							// When v1 and v3 are collinear the sine is zero and the angle is left
							// as is.
							if(sinSqrt > 0){
								// The sine takes the turn's side from the cross product of v3 and v1.
								float decartSin = Mathf.Sign(v3.x * v1.y - v3.y * v1.x) * Mathf.Sqrt(sinSqrt);
								
								Debug.Log("sinDeltaAlpha="+decartSin);
								
								lastAngle += Mathf.Asin(decartSin);
								
								// position stays unit length because it is the cosine and sine of
								// lastAngle.
								position.x = Mathf.Cos(lastAngle);
								position.y = Mathf.Sin(lastAngle);
							}
							// Slides the three-point window forward by one sample.
							firstInterpolatePoint = secondInterpolatePoint;
							secondInterpolatePoint = touch.position;
						}
						
						// The tap window only runs down while the finger is held.
						if(tapTimeWindow > 0)tapTimeWindow -= Time.deltaTime;
					}
				}
			}
		}
	}
}
