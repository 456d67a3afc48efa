/*
 * Spawns copies of fadeEffect as loose or attached effects. CreateFadeAndMove is a coroutine, so
 * it must be started with StartCoroutine. It stops the active controller, plays a fade at the
 * start point, waits 0.7 seconds, moves the transform, adds a teleport effect and an attached
 * fade, then lets the controller move again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FadeManager : MonoBehaviour {

	public GameObject fadeEffect;
	
	//Public function for fades
	public virtual void SimpleFade (Vector3 _position)
	{
		Instantiate(fadeEffect, _position, fadeEffect.transform.rotation);
	}
	
	public virtual void CreateFade(Vector3 _position, Transform ballTransform)
	{
		GameObject newFade = (GameObject)Instantiate(fadeEffect, _position, fadeEffect.transform.rotation);
		// A null ballTransform leaves the fade at the scene root.
		newFade.transform.parent = ballTransform;
	}
	
	public virtual IEnumerator CreateFadeAndMove(Vector3 _position, Transform trans, Vector3 nextPos)
	{		
		if (NetworkOptions.isNetworkGame)
			GameSingleton.NetPRC.stopMoving = true;
		else
			GameSingleton.PRC.stopMoving = true;
		
		CreateFade(_position, null);
		yield return new WaitForSeconds(0.7f);
		
		trans.position = nextPos;
		Instantiate(GameSingleton.SM.outTeleport, trans.position, Quaternion.identity);
		// This fade is placed 0.7 units above the new position and is parented to the moved
		// transform, so it follows it.
		CreateFade(trans.position + new Vector3(0, 0.7f, 0), trans);
		
		if (NetworkOptions.isNetworkGame)
			GameSingleton.NetPRC.stopMoving = false;
		else
			GameSingleton.PRC.stopMoving = false;
	}
}
