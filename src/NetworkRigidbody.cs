using UnityEngine;

/// <summary>
/// Moves a remote copy of a ball after the states its owner sends on the game's own channel
/// (the UDP managers call SaveNewState): toward the newest position, carried on by its velocity for
/// a short while, with its rotation. The owner's copy has it disabled (RigidAssign).
/// </summary>
[System.Serializable]
public class NetworkRigidbody : MonoBehaviour
{
	// How long past the newest state the position is carried on by its velocity, in seconds.
	private const float ExtrapolationLimit = 0.3f;
	// Farther than this the copy jumps to the state instead of catching up (a respawn, a teleport).
	private const float SnapDistance = 5f;
	// The share of the remaining distance covered in a second.
	private const float Smoothing = 10f;

	private bool hasState;
	private long lastTimestamp;
	private Vector3 statePosition;
	private Quaternion stateRotation;
	private Vector3 stateVelocity;
	private float stateTime;

	// timestamp is the owner's send counter: a state that is not newer than the last one (a late or
	// relayed copy) is dropped.
	public virtual void SaveNewState(Vector3 pos, Quaternion rot, Vector3 velocity, long timestamp)
	{
		if (hasState && timestamp <= lastTimestamp) return;
		hasState = true;
		lastTimestamp = timestamp;
		statePosition = pos;
		stateRotation = rot;
		stateVelocity = velocity;
		stateTime = Time.time;
	}

	public virtual void Update()
	{
		if (!hasState) return;
		Vector3 target = statePosition + stateVelocity * Mathf.Min(Time.time - stateTime, ExtrapolationLimit);
		if (Vector3.Distance(transform.position, target) > SnapDistance) transform.position = target;
		else transform.position = Vector3.Lerp(transform.position, target, Mathf.Clamp01(Smoothing * Time.deltaTime));
		transform.rotation = stateRotation;
	}
}
