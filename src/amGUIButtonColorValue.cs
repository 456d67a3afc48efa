/*
 * A colour button that, on an active release inside, passes its value to Click along with its
 * elementID.
 */
using System;
using UnityEngine;

[System.Serializable]
public class amGUIButtonColorValue : amGUIButtonColor
{
	public int value ;
	
	public override void Release ( Vector2 position , Vector2 startPosition , Vector2 speed )
	{
		_LachedFinger = -1;
		if (rect.Contains(ConvertPosition(position)) && gameObject.active) _manager.Click(elementID, value);
		SetMesh(upMesh);
	}
}
