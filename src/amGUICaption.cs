/*
 * A static caption draws one white mesh that combines pictureRect and textRect, shifted by
 * centerOffset, and overrides no touch methods. Init builds the mesh after base setup, then shows
 * it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class amGUICaption : amGUIElement
{
	public Rect pictureRect = new Rect();
	public Rect textRect = new Rect();
	public Vector2 centerOffset;

	private Mesh _mesh ;

	public override void Init (  amGUIManager manager , Vector2 leftUpPosition , float depth , int layer )
	{
		base.Init(manager, leftUpPosition, depth, layer);
		InitMesh();
		SetMesh(_mesh);
	}
	
	private void InitMesh (  )
	{
		Texture tex = _manager.materialList[materialID].mainTexture;
		// The reciprocal texture size is set before the mesh is built.
		_mulUV = new Vector2(1f / tex.width,1f / tex.height);

		_mesh = amGUIButtonWide.CreateWideButtonMesh(pictureRect,textRect,Color.white,_depth ,rect,_mulUV,centerOffset);
	}
}
