/*
 * A blood-splat picture is parented to the manager, placed at a random offset, sized randomly and
 * cut from an atlas cell chosen by itemID. It fades over a set time, and its GameObject is
 * destroyed once that time runs out. SetupValues sets the timer that Render counts down each
 * frame.
 */
using System;
using UnityEngine;

[System.Serializable]
public class amGUIBlood : amGUIPictire
{
	private float _time = 0;
	private float _period = 0;

	public override void Init ( amGUIManager manager , Vector2 leftUpPosition , int layer )
	{
		transform.parent = manager.transform;

		// Random position on screen
		Vector2 pos = new Vector2(Mathf.Pow(UnityEngine.Random.value, 0.5f) * Mathf.Sign(UnityEngine.Random.value -  0.5f) * 0.5f,
								  Mathf.Pow(UnityEngine.Random.value, 0.5f) * Mathf.Sign(UnityEngine.Random.value -  0.5f) * 0.5f);
		
		// Each axis is written back separately. An x of 0.25 puts the splat a quarter of
		// SCREEN_WIDTH * PIXEL_SIZE from the parent's origin.
		Vector3 localPos = transform.localPosition;
		localPos.x = pos.x * amGUIManager.SCREEN_WIDTH * amGUIManager.PIXEL_SIZE;
		transform.localPosition = localPos;
		localPos = transform.localPosition;
		localPos.y = pos.y * amGUIManager.SCREEN_HEIGHT * amGUIManager.PIXEL_SIZE;
		transform.localPosition = localPos;
		localPos = transform.localPosition;
		localPos.z = 0;
		transform.localPosition = localPos;

		base.Init(manager, leftUpPosition, 5f, layer);
	}
	
	public override void SetupValues ( float time , int itemID )
	{
		// The scale runs from 1.125 to 1.875, so the centred square is 144 to 240 units wide.
		float scale = (UnityEngine.Random.value * 0.5f + 0.75f) * 1.5f;
		rect = new Rect(-64 * scale, -64 * scale, 128 * scale, 128 * scale);
		// Four cells per row: itemID 6 gives column 2 (x 256) and row 1 (y 128).
		pictureRect = new Rect(itemID % 4 * 128, Mathf.Floor(itemID / 4) * 128, 128, 128);
		_time = _period = time;

		materialID = 6;
	}

	public override void Render ( float deltaTime )
	{
		base.Render(deltaTime);
		
		_time -= deltaTime;
		
		// Alpha stays above 1 for the first third of the time. With a period of 3, 2 seconds left
		// gives exactly 1.
		if (_time >= 0) SetColor(new Color(1,1,1,_time / _period * 1.5f));
		else Destroy(gameObject);
	}
	
	public static amGUIBlood Create (  )
	{
		print("create");
		var gameObject = new GameObject("blood");
		return ( amGUIBlood )gameObject.AddComponent(typeof(amGUIBlood));
	}
}
