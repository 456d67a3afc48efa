using System;
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof(GUITexture))]
public class JoystickMove : MonoBehaviour
{
    public virtual int getFingerID() => lastFingerId;
 
    public Vector2 position;
 
    // How far do we have to go from within the Death Circle to reach Max Speed.
    public float deathCirclePercents = 0.3f;
 
    private int lastFingerId = -1; // Finger index which started touching the rect
    private Vector2 fingerDownPos;
    private GUITexture gui;
    private Rect defaultRect; // Default position / extents of the joystick graphic
    private Vector2 guiTouchOffset; // Offset to apply to touch input
    private Vector2 guiCenter; // Center of joystick
    private Rect touchZone;
 
    public virtual void Start() {
        gui = (GUITexture)GetComponent (typeof(GUITexture));
        float leftX = gui.pixelInset.x / (amGUIManager.iPhoneMul * JoystickResize.COEF);
        gui.pixelInset = new Rect(leftX, gui.pixelInset.y, gui.pixelInset.width, gui.pixelInset.height);
        float leftY = gui.pixelInset.y / (amGUIManager.iPhoneMul * JoystickResize.COEF);
        gui.pixelInset = new Rect(gui.pixelInset.x, leftY, gui.pixelInset.width, gui.pixelInset.height);
        float newWidth = gui.pixelInset.width / (amGUIManager.iPhoneMul * JoystickResize.COEF);
        gui.pixelInset = new Rect(gui.pixelInset.x, gui.pixelInset.y, newWidth, gui.pixelInset.height);
        float newHeight = gui.pixelInset.height / (amGUIManager.iPhoneMul * JoystickResize.COEF);
        gui.pixelInset = new Rect(gui.pixelInset.x, gui.pixelInset.y, gui.pixelInset.width, newHeight);
 
		// With the transform at zero, pixelInset and touch positions share screen-pixel
		// coordinates.
		transform.position = Vector3.zero;
        defaultRect = gui.pixelInset;
        // A finger 0.6 of the graphic's size away from the centre gives full deflection. With a
        // width of 100, that is 60 pixels.
        guiTouchOffset.x = defaultRect.width * 0.6f;
        guiTouchOffset.y = defaultRect.height * 0.6f;
		
		// The touch zone starts at the screen corner and reaches twice the graphic's offset plus
		// half its size. For example, inset x = 50 and width = 100 give a zone 150 pixels wide.
		touchZone = new Rect(0, 0, defaultRect.x * 2 + defaultRect.width * 0.5f, defaultRect.y * 2 + defaultRect.height * 0.5f);
        // Offsets are always measured from the graphic's resting centre, not from where the finger
        // landed.
        fingerDownPos = new Vector2(defaultRect.x + defaultRect.width * 0.5f, defaultRect.y + defaultRect.height * 0.5f);
        deathCirclePercents = 0.3f;
    }
	
	public virtual void Disable()
	{
		gameObject.active = false;
	}
 
    public virtual void ResetJoystick() {
        // Release the finger control and set the joystick back to the default position
        lastFingerId = -1;
        position = Vector2.zero;
		
		// The idle joystick is dimmed; an active touch raises alpha to 0.5.
		float alpha = 0.2f;
		Color color = gui.color;
		color.a = alpha;
		gui.color = color;		
		
        gui.pixelInset = defaultRect;
    }
    
    public virtual void Update() {
        // If there is no more finger on the screen, reset the joystick
        if (Input.touchCount == 0)
            ResetJoystick();
        // Go through all the touches and find any finger starting inside the joystick area.
        int count = Input.touchCount;
        for (int i = 0; i < count; ++i)
        {
            Touch touch = Input.GetTouch(i);
            Vector2 guiTouchPos = touch.position;

            if (touch.phase == TouchPhase.Began && touchZone.Contains(guiTouchPos)) {
                // A new finger that begins inside the zone takes control from the previous one.
                if ( lastFingerId == -1 || lastFingerId != touch.fingerId ) {
                    float alpha = 0.5f;
	
					Color color = gui.color;
					color.a = alpha;
					gui.color = color;
				
                    lastFingerId = touch.fingerId;
                }
            }
            if (lastFingerId == touch.fingerId) {
                if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended) {
                    // Damn it, the finger is not in control anymore !
                    ResetJoystick();
                } else {
                    // Calculate the position of the touch, relative to the joystick
                    Vector2 nub = new Vector2((guiTouchPos.x - fingerDownPos.x) / guiTouchOffset.x,
                                              (guiTouchPos.y - fingerDownPos.y) / guiTouchOffset.y);
                    float mag = nub.magnitude;
 
                    if (mag < deathCirclePercents) {
                        position = Vector2.zero; // Within the death circle. So set the position to (0, 0)
                        gui.pixelInset = defaultRect; // Reset to graphic's default position
                    }
                    else {
                        // Clamp to the unit circle so the graphic never moves more than
                        // guiTouchOffset from its default position.
                        if (mag > 1)
                            nub = nub.normalized;
 
                        Rect inset = gui.pixelInset;
                        inset.x = nub.x * guiTouchOffset.x + defaultRect.x; // Move the graphic to its new position
                        inset.y = nub.y * guiTouchOffset.y + defaultRect.y; // Note that we don't move beyond the rect
                        gui.pixelInset = inset;
						
						if (mag < 1.0f)
						{
							// Output ramps from 0 at the dead-zone edge to full at the rim. With a
							// dead zone of 0.3 and mag = 0.65, nub is scaled by (0.65 - 0.3) / 0.7
							// = 0.5.
							position = nub * (mag - deathCirclePercents) / (1 - deathCirclePercents);
						}
						else
						{
							position = nub;
						}
						
                    }
					// Applied to every outcome, so a full deflection has length 1.4.
					position *= 1.4f;
                    // Only the controlling finger is processed each frame.
                    break;
                }
            }
        }
    }
	
	public virtual void Main()
	{}
	
}
