/*
 * Teleport pad trigger that moves objects to connectedPoint through FadeManager: a player is moved
 * after a countdown, an enemy bot at once, and the AI manager is notified in both cases.
 */
using System;
using UnityEngine;

[Serializable]
public class TeleportScript : MonoBehaviour
{
	public float timeOfTransfer;
	public float currentTimeInterval;
	public PointScript associatedRoundPoint;
	public PointScript connectedPoint;
	private BaseAI AICompForBotTurningMovement;
	private FadeManager fadeManager;

	public virtual void Start () 
	{
		fadeManager = (FadeManager)FindObjectOfType(typeof (FadeManager));
	}

	public virtual void OnTriggerEnter ( Collider hit  )
	{
		// Runs for every Player or Enemy that enters, local or remote, playing the entry effect
		// and restarting the countdown.
		if (hit.tag == "Player" || hit.tag == "Enemy")
		{
			Instantiate(GameSingleton.SM.inTeleport, transform.position, Quaternion.identity);
			currentTimeInterval = timeOfTransfer;
		}
	}

	public virtual void OnTriggerStay ( Collider hit  )
	{
		if (hit.tag == "Player" || hit.tag == "Enemy")
		{
			// Offline, every object is moved; online, only the instance that owns the object moves
			// it.
			if (!NetworkOptions.isNetworkGame || hit.gameObject.networkView.isMine)
			{
				if (hit.tag == "Player")
				{
					currentTimeInterval -= Time.deltaTime;
					if (currentTimeInterval < 0)
					{
						fadeManager.StartCoroutine(fadeManager.CreateFadeAndMove(transform.position + new Vector3(0, 1.5f, 0), hit.transform, new Vector3(connectedPoint.transform.position.x, connectedPoint.transform.position.y + 0.4f, connectedPoint.transform.position.z)));
						// The AI manager is told in every case except during a networked warm-up.
						if (!NetworkOptions.isNetworkGame || !NetworkOptions.inWarmUp)
							GameSingleton.AIM.TargetWasTeleported(hit.transform, transform.position);
						// A player who stays on the pad waits 2 seconds, not timeOfTransfer,
						// before the next transfer.
						currentTimeInterval = 2; 
					}
				}
				else if (hit.tag == "Enemy")
				{
					BaseAI AICompForBotTurningMovement = (BaseAI)hit.transform.gameObject.GetComponent(typeof (BaseAI));;
					Instantiate(GameSingleton.SM.inTeleport, hit.transform.position, Quaternion.identity);
					// Bots get no countdown: they land 0.4 units above connectedPoint on the same
					// physics step, and then their movement is stopped.
					hit.transform.position = new Vector3(connectedPoint.transform.position.x, connectedPoint.transform.position.y + 0.4f, connectedPoint.transform.position.z);
					Instantiate(GameSingleton.SM.outTeleport, hit.transform.position, Quaternion.identity);
					fadeManager.CreateFade(hit.transform.position + new Vector3(0, 1.5f, 0), hit.transform);
					fadeManager.SimpleFade(transform.position);
					AICompForBotTurningMovement.StopTranslationForTeleport();
					if (!NetworkOptions.isNetworkGame || !NetworkOptions.inWarmUp)
						GameSingleton.AIM.TargetWasTeleported(hit.transform, transform.position);
				}
			}
		}
	}
	
	public virtual void Main()
	{
	}

}
