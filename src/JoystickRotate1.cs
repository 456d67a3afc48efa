/*
 * Turns touch releases on the joystick texture, and key or gamepad button presses, into shots,
 * weapon cycling and target switching for the player's weapon. Start rescales the texture's pixel
 * inset and caches the joystick geometry. FixedUpdate picks or drops currentTarget by its distance
 * from warBall, and Update counts time since the last shot and routes input. FixedUpdate and
 * ChangeTarget both write the chosen target into playerWeapon.targetTransform. Target lookups go
 * to the network manager in network games and to the AI manager otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class JoystickRotate1 : MonoBehaviour
{
	public float gestureDistance = 20.0f;
	public WeaponScript playerWeapon;
	
	/// <summary>
	/// Seconds since the last shot. Update adds frame time, MakeShoot resets it to zero, and Start
	/// sets it to 1 before any shot.
	/// </summary>
	float timeIntervalBetweenShots;
	
	

	public Vector2 position;
	/// <summary>
	/// -1 means no finger owns the joystick.
	/// </summary>
	int lastFingerId = -1;

	// Joystick graphic
	private GUITexture gui; // used to figure out screen dimensions in getDirection()
	private Rect defaultRect; // joystick rect
	Vector2 guiTouchOffset;  // where we touched joystick relative to joystick center(to account for edges being pressed)
	Vector2 guiCenter;  // center coordinates of our joystick
	
	public bool stopMoving;
	
	Vector2 firstTouch;  // where we have pressed joystick first time
    // Global Managers
    private AIManager AIM;
    private NetworkManager NM;
	
	/// <summary>
	/// Toggles between 0 and 1 each physics step, so the automatic search runs only on every second
	/// FixedUpdate.
	/// </summary>
	int autoAimRate;
	
	public Transform currentTarget;
    /// <summary>
    /// Taking a target needs a distance strictly below this radius, but keeping one allows
    /// equality, so a target exactly at the radius is kept and never newly taken.
    /// </summary>
    private float radiusForTargeting;
	
	
	
	
	public Transform warBall;
	
	public GUITexture crossTexture;
	private float crossWidth_2;
	private float crossHeight_2;
    
	public bool autoAimFlag; // if true - autoaimed mode, otherwise targetting coord sys will be switched on
	
	public Vector3 rotPosition;
    
	
   public virtual void Awake(){
        radiusForTargeting = GamePlayOptions.autoAimRadius;
    }
	
	
	// Use this for initialization
	public virtual void Start()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		Rect inset = gui.pixelInset;
		// Divides each inset value by the combined scale; for example, with a product of 2, a
		// 128-pixel-wide inset becomes 64.
		inset.x = inset.x / (amGUIManager.iPhoneMul * JoystickResize.COEF);
		inset.y = inset.y / (amGUIManager.iPhoneMul * JoystickResize.COEF);
		inset.width = inset.width / (amGUIManager.iPhoneMul * JoystickResize.COEF);
		inset.height = inset.height / (amGUIManager.iPhoneMul * JoystickResize.COEF);
		gui.pixelInset = inset;
		// A viewport x of 1 places the texture at the right screen edge.
		transform.position = new Vector3(1.0f, 0, 0);
		
		
		
		defaultRect = gui.pixelInset;
		
		guiTouchOffset.x = defaultRect.width * 0.5f;
		guiTouchOffset.y = defaultRect.height * 0.5f;
	
		Vector3 guiPosition;
		
		guiPosition = gui.transform.position;
		
		// Converts the viewport position to pixels and shifts it by half the inset; with a screen
		// 960 wide, x = 1 and an inset 128 wide, guiCenter.x = 960 - 64 = 896.
		guiCenter.x = guiPosition.x * Screen.width - guiTouchOffset.x;
		guiCenter.y = guiPosition.y * Screen.height + guiTouchOffset.y;
		
		position = Vector2.zero;		
		
		timeIntervalBetweenShots = 1.0f;
		
		AIM = (AIManager)FindObjectOfType(typeof(AIManager));
        NM = (NetworkManager)FindObjectOfType(typeof(NetworkManager));
		
		
		currentTarget = null; // So far so good
		autoAimRate = 0;
		
		Destroy(crossTexture.gameObject);
		
		
		
		autoAimFlag = true;
		
		Screen.showCursor = true;
		
		if (crossTexture) {
			amGUIManager guiManager = ((amGUIManager)FindObjectOfType(typeof(amGUIManager)));
			crossTexture.gameObject.layer = guiManager.layer;
		}
	}
	
	public virtual void Disable()
	{ 
		gameObject.active = false;
	}
	
	public virtual void ResetJoystick()
	{
		// Release the finger control
		lastFingerId = -1;
	}

	public virtual void FixedUpdate(){
		
		/***************************
		/ TARGET SYSTEM
		/**************************/
        if(warBall==null) return;

        autoAimRate += 1;
        autoAimRate %= 2;
        Transform closestTarget =null;

        BallHealthSystem targetHealth = currentTarget != null ? (BallHealthSystem)currentTarget.gameObject.GetComponent(typeof(BallHealthSystem)) : null;
        GameObject targetBody = targetHealth != null ? targetHealth.bodyObject : null;
        
        
		// Searches again when there is no target or the target's body object is inactive.
		if (currentTarget == null || !targetBody.active ) {
            
            if (autoAimRate == 0){
				// Automatic Targeting
				if (NetworkOptions.isNetworkGame){
                    // The team number is passed only in domination or team deathmatch; otherwise 0
                    // is passed.
                    closestTarget = NM.findClosestPlayerTo(warBall.transform.position,(GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch)?GamePlayOptions.playerTeamNumber:0);
				} else {
                    closestTarget = AIM.findClosestBotTo(warBall.transform.position, (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch) ? GamePlayOptions.playerTeamNumber : 0);
				}
				
                // A nearest candidate outside the radius clears the target instead of keeping the
                // old one.
                if( closestTarget != null && (Vector3.Distance(warBall.transform.position,closestTarget.position) < radiusForTargeting)){
                    currentTarget = closestTarget;
				}
				else{ // If many targets and first found is not valid again
					currentTarget = null;
				}
			}
		} else {
    		// The current target is kept while it stays within the radius, inclusive.
    		if( (Vector3.Distance(warBall.transform.position,currentTarget.position) <= radiusForTargeting)){
                // Target is valid                              
			} else { // If many targets and first found is not valid again
				currentTarget = null;

			}
		}
		// Runs every step, so the weapon is also told when the target becomes null.
		playerWeapon.targetTransform = currentTarget;
		
		

	}
	
	
	
	
	
	void NextWeapon(){
		int currentWeaponType = playerWeapon.weaponType;
			bool foundWeaponOfNextType = false;
			
			
			// Weapon types cycle through 1 to NUM_TYPES-1 and skip 0; with NUM_TYPES of 5, type 4
			// wraps to 1. The loop stops on returning to the current type, so nothing changes when
			// no other type is owned.
			int newWeaponType = (playerWeapon.weaponType==((int)WEAPON_TYPES.NUM_TYPES -1))?1:(playerWeapon.weaponType+1);
			while(!foundWeaponOfNextType ){
				if(newWeaponType == currentWeaponType) break;
				if(playerWeapon.haveWeaponOfType(newWeaponType)){ 
					foundWeaponOfNextType = true; break;
				}else{
					newWeaponType = (newWeaponType==((int)WEAPON_TYPES.NUM_TYPES -1))?1:(newWeaponType+1);
				}
			}
			if(currentWeaponType != newWeaponType){
				playerWeapon.changeWeaponTo(newWeaponType);
			}
	}
	
	
	void PrevWeapon(){
		int currentWeaponType = playerWeapon.weaponType;
			bool foundWeaponOfNextType = false;
			
			
			
			// Mirror of NextWeapon: type 1 wraps to NUM_TYPES-1.
			int newWeaponType = (playerWeapon.weaponType==1)?((int)WEAPON_TYPES.NUM_TYPES-1):(playerWeapon.weaponType-1);
			while(!foundWeaponOfNextType ){
				if(newWeaponType == currentWeaponType) break;
				if(playerWeapon.haveWeaponOfType(newWeaponType)){ 
					foundWeaponOfNextType = true; break;
				}else{
					newWeaponType = (newWeaponType==1)?(((int)WEAPON_TYPES.NUM_TYPES)-1):(newWeaponType-1);
				}
			}
			if(currentWeaponType != newWeaponType){
				playerWeapon.changeWeaponTo(newWeaponType);
			}
	}
	
	/// <summary>
	/// With no target, runs the same nearest search as FixedUpdate, whatever the value of
	/// autoAimRate. Otherwise it asks for the next or previous target within the radius, and a null
	/// answer keeps the current one.
	/// </summary>
	void ChangeTarget(bool next){
		Transform tmpTarget = null;
				
		// FindNextTarget		
		
		if (currentTarget == null ) {
			// Automatic Targeting
			if (NetworkOptions.isNetworkGame){
				tmpTarget = NM.findClosestPlayerTo(warBall.transform.position,(GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch)?GamePlayOptions.playerTeamNumber:0);
			} else {
				tmpTarget = AIM.findClosestBotTo(warBall.transform.position, (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch) ? GamePlayOptions.playerTeamNumber : 0);
			}
			
			if( tmpTarget != null && (Vector3.Distance(warBall.transform.position,tmpTarget.position) < radiusForTargeting)){
				currentTarget = tmpTarget;
			}
		} else {
		// Find Prev-Next Target
						
			if (NetworkOptions.isNetworkGame){
				tmpTarget = NM.findClosestNextPlayer(warBall.transform.position,radiusForTargeting,currentTarget,next,(GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch)?GamePlayOptions.playerTeamNumber:0);
			} else {
				tmpTarget = AIM.findClosestNextBot(warBall.transform.position,radiusForTargeting,currentTarget,next,(GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch)?GamePlayOptions.playerTeamNumber:0);		
			}

			if(tmpTarget != null){
				currentTarget = tmpTarget;

			} 
		}
		playerWeapon.targetTransform = currentTarget;
	}
	
	void MakeShoot(){
		
		// The weapon gets the seconds elapsed since the last shot; the counter is reset only when
		// a shot starts.
		if(playerWeapon.canIShootWithInterval(timeIntervalBetweenShots)){
			timeIntervalBetweenShots = 0;
			playerWeapon.StartCoroutine_Auto(playerWeapon.Shoot());
		}
	}
	
	
	
	/// <summary>
	/// Returns Vector3.zero when the ray hits nothing on that layer; a hit point is raised by 0.6
	/// on y.
	/// </summary>
	public static Vector3 GetTarget()
    {
        Vector3 aim = Vector3.zero;
        // Cast a ray from the mouse position against the body colliders.
        // http://answers.unity3d.com/questions/48006/quaternionlookrotation-has-no-effect-on-weapon.html

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
 
        // 14 - bodyCollider
		
        if (Physics.Raycast(ray, out hit,Mathf.Infinity,1<<14))
        {
            aim = hit.point;
            aim.y = aim.y + 0.6f; // heuristisc parameter
        }
        
        return aim;
    }
	
	
	// Update is called once per frame
	public virtual void Update()
	{
		// While stopMoving is set, the shot timer is frozen too, along with all input.
		if(stopMoving) return;
		
		
		timeIntervalBetweenShots += Time.deltaTime;
		
	
		// Loop over every touch found
		int count = Input.touchCount;
			
		if (count == 0){
			// The finger is released only when no touches remain.
			ResetJoystick();
		}else{
		   for(int i = 0; i < count; ++i) {
            Touch touch = Input.GetTouch(i);
            
            // Should we start controlling the joystick?
            if (gui.HitTest(touch.position)) {
                // A touch on the texture takes ownership only in its Began phase, and it can take
                // over from another finger that still owns the joystick.
                if (lastFingerId == -1 || lastFingerId != touch.fingerId){
                    if (touch.phase == TouchPhase.Began) {
						lastFingerId = touch.fingerId;
										
						firstTouch = touch.position;
					}
                }
            }			
			
			// Ending or cancelling the owning touch fires a shot; lastFingerId stays set until the
			// touch count drops to zero.
			if (lastFingerId == touch.fingerId) {
				
				
				// Should the finger control end?
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					MakeShoot();
				}
			}
		}
			
		
		}
		
		
			// Button and arrow keys are checked every frame, touches or not.
			if (Input.GetKeyDown (KeyCode.JoystickButton0))
				MakeShoot();
			if (Input.GetKeyDown (KeyCode.RightArrow)){
				NextWeapon();
			}
			if (Input.GetKeyDown (KeyCode.LeftArrow)){
				PrevWeapon();
			}
			if (Input.GetKeyDown (KeyCode.UpArrow)) {
				ChangeTarget(true);
			}
			if (Input.GetKeyDown (KeyCode.DownArrow)) {
				ChangeTarget(false);
			}
	}
}
