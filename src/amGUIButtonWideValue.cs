/*
 * A cycling wide button keeps one up/down mesh pair per textRect entry, each built from the shared
 * buttonRect and that entry's text rect. _value selects which pair is shown. An active release
 * inside advances _value, wrapping to 0, and reports it to the manager. SendMsg addressed to this
 * elementID sets the value directly, clamped to the valid range.
 */
using System;
using UnityEngine;

[System.Serializable]
public class amGUIButtonWideValue : amGUIElement
{
	public Rect buttonRect = new Rect();	
	public Rect[] textRect;
	public int centerOffset;
	public Color upColor;
	public Color downColor;
	public int _value ;
	[HideInInspector] public bool _downFlag = false;
	[HideInInspector] public int _LachedFinger = -1;
	[HideInInspector] public Mesh[] upMesh;
	[HideInInspector] public Mesh[] downMesh ;

	
	public override void Init (  amGUIManager manager , Vector2 leftUpPosition , float depth , int layer )
	{
		base.Init(manager, leftUpPosition, depth ,layer);
		InitMesh();
		// _value indexes the mesh arrays, so it must lie in 0..textRect.Length-1 when Init runs.
		SetMesh(upMesh[_value]);
	}
	
	public override amGUIElement Press (  int fingerId , Vector2 startTouchPosition )
	{
		if (_LachedFinger < 0 && rect.Contains(ConvertPosition(startTouchPosition)))
		{
			_LachedFinger = fingerId;
			SetMesh(downMesh[_value]);
			_downFlag = true;
			return this;
		}
		return null;
	}
	
	public override bool Move (  Vector2 position , Vector2 startPosition )
	{
		if (rect.Contains(ConvertPosition(position)))
		{
			if (!_downFlag)
			{
				SetMesh(downMesh[_value]);
				_downFlag = true;
			}
		}
		else if (_downFlag)
		{
			SetMesh(upMesh[_value]);
			_downFlag = false;
		}

		return true;
	}
	
	public override void Release (  Vector2 position , Vector2 startPosition , Vector2 speed )
	{
		_LachedFinger = -1;
		if (rect.Contains(ConvertPosition(position)) && gameObject.active)
		{
			// Wraps around the entry count: with 3 entries, a _value of 2 becomes Repeat(3, 3) =
			// 0.
			_value = (int)Mathf.Repeat(_value + 1, textRect.Length);
			_manager.Click(elementID, _value);	
		}
		// Runs after the increment, so the up mesh shows the new value.
		SetMesh(upMesh[_value]);
	}

	private void InitMesh (  )
	{
		Texture tex = _manager.materialList[materialID].mainTexture;
		_mulUV = new Vector2(1f / tex.width,1f / tex.height);

		var len = textRect.Length;
		upMesh = new Mesh[len];
		downMesh = new Mesh[len];

		for (var i = 0; i < len; i ++)
		{
			upMesh[i] = amGUIButtonWide.CreateWideButtonMesh(buttonRect,textRect[i],upColor,_depth ,rect,_mulUV,new Vector2(centerOffset,0));
			// centerOffset shifts only along x; the y offset is always 0.
			downMesh[i] = amGUIButtonWide.CreateWideButtonMesh(buttonRect,textRect[i],downColor,_depth ,rect,_mulUV,new Vector2(centerOffset,0));
		}
	}

	public override void SendMsg (  int elementID , int value )
	{
		if ( elementID == this.elementID)
		{
			// Out-of-range values are clamped, not wrapped: with 3 entries, 7 becomes 2 and -1
			// becomes 0.
			_value = (Mathf.Clamp(value, 0, textRect.Length - 1));
			SetMesh(upMesh[_value]);
		}
	}
}
