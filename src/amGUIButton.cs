/*
 * A two-state sprite button shows an up mesh and a down mesh, each cut from its own atlas rect.
 * Press latches the first finger that lands inside rect, and Move swaps meshes as that touch
 * leaves or re-enters. Release clears the latch and reports a click to the manager only when the
 * touch ends inside while the object is active.
 */
using System;
using UnityEngine;

[System.Serializable]
public class amGUIButton : amGUIElement
{
	public Rect upRect = new Rect();
	public Rect downRect = new Rect();
	private bool _downFlag = false;
	/// <summary>
	/// -1 means no finger is latched; any other value is the finger ID that owns the button.
	/// </summary>
	private int _LachedFinger = -1;
	private Mesh upMesh ;
	private Mesh downMesh ;

	public override void Init (  amGUIManager manager , Vector2 leftUpPosition , float depth , int layer )
	{
		base.Init(manager, leftUpPosition, depth, layer);
		InitMesh();
		SetMesh(upMesh);
	}
	
	public override amGUIElement Press (  int fingerId , Vector2 startTouchPosition )
	{
		// A touch that starts outside, or any touch while a finger is latched, is refused with
		// null until Release resets the latch.
		if (_LachedFinger < 0 && rect.Contains(ConvertPosition(startTouchPosition)))
		{
			_LachedFinger = fingerId;
			SetMesh(downMesh);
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
				SetMesh(downMesh);
				_downFlag = true;
			}
		}
		else if (_downFlag)
		{
			SetMesh(upMesh);
			_downFlag = false;
		}

		// The result is true whether the touch is inside or outside.
		return true;
	}
	
	public override void Release (  Vector2 position , Vector2 startPosition , Vector2 speed )
	{
		_LachedFinger = -1;
		if (rect.Contains(ConvertPosition(position)) && gameObject.active) _manager.Click(elementID);
		SetMesh(upMesh);
	}

	private void InitMesh (  )
	{
		Texture tex = _manager.materialList[materialID].mainTexture;
		// Holds the reciprocal texture size (1/512 per pixel on a 512-pixel texture) and is set
		// before the meshes are built.
		_mulUV = new Vector2(1f / tex.width,1f / tex.height);

		upMesh = CreateSpriteMesh(upRect,Color.white,_depth ,rect);
		downMesh = CreateSpriteMesh(downRect,Color.white,_depth ,rect);
	}
}
