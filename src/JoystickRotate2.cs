using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class JoystickRotate2 : MonoBehaviour
{

	public WeaponScript playerWeapon;
	
	float timeIntervalBetweenShots;
	
	

	public Vector2 position;
	public float centerSquarePercent = 0.4f;
	int lastFingerId = -1;

	// Joystick graphic
	private GUITexture gui; // used to figure out screen dimensions in getDirection()
	private Rect defaultRect; // joystick rect
	Vector2 guiTouchOffset;  // where we touched joystick relative to joystick center(to account for edges being pressed)
	Vector2 guiCenter;  // center coordinates of our joystick
	
	public bool stopMoving;
	
	
	// Use this for initialization
	public virtual void Start()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		// Cache the default rect that the GUITexture is set to as this is where we will center the joystick graphic when it is not in use
		float leftX = -1 * gui.pixelInset.width;
		Rect inset = gui.pixelInset;
		inset.x = leftX;
		gui.pixelInset = inset;
		defaultRect = gui.pixelInset;
		
		guiTouchOffset.x = defaultRect.width * 0.5f;
		guiTouchOffset.y = defaultRect.height * 0.5f;
	
		Vector3 guiPosition;
		
		guiPosition = gui.transform.position;
		
		guiCenter.x = guiPosition.x * Screen.width - guiTouchOffset.x;
		guiCenter.y = guiPosition.y * Screen.height + guiTouchOffset.y;
		
		position = Vector2.zero;		
		
		timeIntervalBetweenShots = 1.0f;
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
		position = Vector2.zero;	
	}

	public virtual void setJoystickPosition(Vector2 TouchPosition)
	{
		// calculate finger vector relative to joystick center
		position.x = (TouchPosition.x - guiCenter.x)  / guiTouchOffset.x;
    	position.y = (TouchPosition.y - guiCenter.y) / guiTouchOffset.y;

		
	}
	
	
	public virtual void Shoot(){
		
		
		if(playerWeapon.canIShootWithInterval(timeIntervalBetweenShots)){
			// The timer is reset only when the weapon accepts the shot.
			timeIntervalBetweenShots = 0;
			playerWeapon.StartCoroutine_Auto(playerWeapon.Shoot());
		}
	}
	
	
	// Update is called once per frame
	public virtual void Update()
	{
		if(stopMoving) return;
		
		
		
		// Loop over every touch found
		int count = Input.touchCount;
			
		
		timeIntervalBetweenShots += Time.deltaTime;
		
		
		
		
		
		
		
		if (count == 0)
			ResetJoystick();
		else
		{
			for(int i = 0; i < count; ++i)
			{
				Touch touch = Input.GetTouch(i);
				
				// Should we start controlling the joystick?
				if (gui.HitTest(touch.position))
				{
					if (lastFingerId == -1 || lastFingerId != touch.fingerId){
						// Touches near the center do not claim the joystick; with width 100 and
						// 0.4 that radius is 20 px.
						if (Vector2.Distance(touch.position, guiCenter) <= guiTouchOffset.x * centerSquarePercent) continue;
						
						lastFingerId = touch.fingerId;
					}
				}
				
				
				if (lastFingerId == touch.fingerId)
				{
					
					if( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
          {
						// Releasing the finger also zeroes position, so aiming stops.
						ResetJoystick();
					}else{
						setJoystickPosition(touch.position);
					}
				}
			}
		}
	}
}
