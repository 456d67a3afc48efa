using System;
using UnityEngine;

[Serializable]
public class PlayerRelativeControl : MonoBehaviour
{
	public Transform warBall;
	public JoystickMove moveJoystick;
	public JoystickRotate1 rotateJoystick1;
	public JoystickRotate2 rotateJoystick2;
	int framesPerSecond;
	float fpsTimer;
	public bool stopMoving;
	public ShootInformation shoot;
	Vector3 enemyTransformPosition;
	bool enemyWasFind;
	AIManager AIM;
	public Vector2 crossPosition;
	public static bool isAccelerometr;	

	Vector2 oldRotatePosition;

	int FUIteration;
	public bool godMode;
	private BallHealthSystem ballHealthSys;
	private CharacterController character;


	public float additionalYForce;

	/// <summary>
	/// Sets the last rotate position to (0,1) and caches components from warBall, so warBall must
	/// be assigned before Start runs.
	/// </summary>
	public virtual void Start()
	{
		oldRotatePosition = Vector2.zero;
		oldRotatePosition.y = 1;
		crossPosition = Vector2.zero;
		fpsTimer = 0;
		framesPerSecond = 0;
		shoot = null;

		BaseAIManager.SetHalosForBall(warBall, GamePlayOptions.playerTeamNumber);	


		AIM = (AIManager)FindObjectOfType(typeof(AIManager));
		ballHealthSys = (BallHealthSystem)warBall.gameObject.GetComponent(typeof(BallHealthSystem));
		character = (CharacterController) warBall.gameObject.GetComponent(typeof(CharacterController));
	}

	/// <summary>
	/// Compares against oldRotatePosition, which is only set in Start, so any joystick position
	/// other than (0,1) counts as changed.
	/// </summary>
	public virtual bool wasJoystickChanged(Vector2 newRotatePosition)
	{
		return oldRotatePosition != newRotatePosition;
	}


	public virtual void OnEndGame()
	{
		// Disabling the component stops Unity from calling Update and FixedUpdate.
		this.enabled = false;
	}

	public virtual void FixedUpdate()
	{
		if (stopMoving || (warBall == null))
			return;

		var moveMotion = moveJoystick.position;
	    var direction= new Vector3();
	    if (moveMotion.x!=0 || moveMotion.y!=0)
	        direction= new Vector3(x: moveMotion.x, y: 0, z: moveMotion.y);
	    // Gravity is added every step, even with no joystick input, and is then scaled by the same
	    // movement-speed factor as the input.
	    direction += Physics.gravity;	    	      
		direction *= Time.fixedDeltaTime * GamePlayOptions.playerMovementSpeed;
	    character.Move(direction);


	    Transform enemyTarget1 = null;
	    Vector3 target, diffBallTarget;
	    float limitedDiffBallTarget;

        if (rotateJoystick1.autoAimFlag)
		{
		    enemyTarget1 = rotateJoystick1.currentTarget;

			if (enemyTarget1 != null)
				warBall.LookAt(enemyTarget1.position);
			else
				warBall.LookAt(new Vector3(warBall.position.x + moveMotion.x, warBall.position.y, warBall.position.z + moveMotion.y));
		}else{
		    target = JoystickRotate1.GetTarget();
		    diffBallTarget = warBall.position - target;
		    diffBallTarget.y = 0;
		    // Vertical aim is limited to 0.4 of the horizontal distance; a target 10 units away
		    // has its height clamped to within 4 units of the ball.
		    limitedDiffBallTarget = diffBallTarget.magnitude*0.4f;
		    target.y = Mathf.Clamp(target.y, warBall.position.y - limitedDiffBallTarget, warBall.position.y+limitedDiffBallTarget);
			warBall.LookAt(target);
		}
	}


	public virtual void Update()
	{
		// God mode re-adds 100 health every frame.
		if (godMode)
			ballHealthSys.AddHealth(100f);
	}

	public virtual void Main()
	{
	}
}
