/*
 * A colour-tinted button uses one atlas rect for both states and tints it upColor when up and
 * downColor when down. Press, Move and Release latch one finger, swap the tint as the touch enters
 * or leaves rect, and click the manager on an active release inside. Its state fields are
 * protected so subclasses can override Release and keep the same latch.
 */
using System;
using UnityEngine;

[System.Serializable]
public class amGUIButtonColor : amGUIElement
{
	public Rect textureRect = new Rect();
	
	public Color upColor;
	public Color downColor;

	protected bool _downFlag = false;
	/// <summary>
	/// -1 means no finger is latched; Press takes a finger only in that state.
	/// </summary>
	protected int _LachedFinger = -1;
	protected Mesh upMesh ;
	protected Mesh downMesh ;

	public override void Init (  amGUIManager manager , Vector2 leftUpPosition , float depth , int layer )
	{
		base.Init(manager, leftUpPosition, depth, layer);
		InitMesh();
		SetMesh(upMesh);
	}
	
	public override amGUIElement Press (  int fingerId , Vector2 startTouchPosition )
	{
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

		// The result is true even when the touch has moved off the button.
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
		// The reciprocal texture size is set before either mesh is built.
		_mulUV = new Vector2(1f / tex.width,1f / tex.height);

		upMesh = CreateSpriteMesh(textureRect,upColor,_depth ,rect);
		downMesh = CreateSpriteMesh(textureRect,downColor,_depth ,rect);
	}
}
