/*
 * Drives a player's ball each physics step. The move joystick's x/y become horizontal motion plus
 * gravity, which is scaled by the fixed step and GamePlayOptions.playerMovementSpeed and passed to
 * the CharacterController. Then warBall turns toward the auto-aim target, the movement heading, or
 * the rotate joystick's focus point. Setting stopMoving, or OnEndGame disabling the component,
 * halts all of this.
 */
using UnityEngine;

public class NetPlayerRelativeControl : MonoBehaviour
{
	public Transform warBall;
	public CharacterController character;
	public JoystickMove moveJoystick;
	public JoystickRotate1 rotateJoystick;
	public bool stopMoving;
	public ShootInformation shoot;
	private Vector3 enemyTransformPosition;
	private bool enemyWasFind;
        public Vector2 crossPosition;
        public static bool isAccelerometr = false;
   	private Vector2 oldRotatePosition;
    	private int FUIteration;
    	public float additionalYForce;
	
	public virtual void Start()
	{
			oldRotatePosition = Vector2.zero;
			oldRotatePosition.y = 1;
			crossPosition = Vector2.zero;
			shoot = null;
	}
	
	public virtual void changeCrossPosition()
	{
			crossPosition = new Vector2(warBall.forward.x,warBall.forward.z);
	}
	
        public virtual bool wasJoystickChanged(Vector2 newRotatePosition)
        {
            	return oldRotatePosition != newRotatePosition;
        }

        public virtual void OnEndGame()
        {
           this.enabled = false;
        }
	
	public virtual void FixedUpdate()
	{
				if (stopMoving || warBall == null) return;

				Vector2 joyMovement = moveJoystick.position;
				Vector3 movement = new Vector3();
				if ((joyMovement.x != 0 || joyMovement.y != 0))
					movement = new Vector3(joyMovement.x, 0, joyMovement.y); 

				// Gravity is added on every step, even with the joystick at rest, and is scaled by
				// the same speed factor as the movement.
				movement += Physics.gravity;
				movement *= Time.fixedDeltaTime*GamePlayOptions.playerMovementSpeed; 

				character.Move(movement); 
				Transform target = null;


				if (rotateJoystick.autoAimFlag)
				{
					target = rotateJoystick.currentTarget;
				        if (target != null) warBall.LookAt(target.position); 
                                        else warBall.LookAt(new Vector3(warBall.position.x + joyMovement.x, 
                                                                                                warBall.position.y, 
                                                                                                warBall.position.z + joyMovement.y) );
				} 
				else
				{
				        Vector3 focusTargetPos = JoystickRotate1.GetTarget();
				        Vector3 focusMoveVec = warBall.position - focusTargetPos;
				        focusMoveVec.y = 0;
				        // The focus height is clamped to within 40% of its horizontal distance
				        // from the ball, which keeps the pitch under about 22 degrees. For
				        // example, a point 10 units away allows ±4 units of height.
				        float distance = focusMoveVec.magnitude * 0.4f;
				        focusTargetPos.y = Mathf.Clamp(focusTargetPos.y, warBall.position.y - distance, warBall.position.y + distance);
						warBall.LookAt(focusTargetPos);
				}
	}


    public virtual void Main()
    {
    }
}
