/*
 * Provides a touch button that stretches to any width: Init builds two meshes from the same
 * texture regions, one in upColor and one in downColor, and shows the up mesh. Press latches one
 * finger when its touch starts inside rect, Move swaps meshes as that finger crosses the edge of
 * rect, and Release unlatches it and reports a click to the manager only if the finger lifts
 * inside. Init must run before any touch calls, because the meshes are null until then.
 */
using System;
using UnityEngine;

[System.Serializable]
public class amGUIButtonWide : amGUIElement
{
	public Rect buttonRect = new Rect();	
	public Rect textRect = new Rect();	
	/// <summary>
	/// Pixel shift applied to the inner edges of both end caps, in position and in texture sampling
	/// alike, so a positive value widens the left cap and narrows the right one.
	/// </summary>
	public int centerOffset;
	public Color upColor = Color.white;
	public Color downColor = new Color(0.88235295f, 1f, 0.40784314f, 1f);
	/// <summary>
	/// Records which mesh is showing, so Move calls SetMesh only when the finger crosses the edge
	/// of rect.
	/// </summary>
	[HideInInspector] public bool _downFlag = false;
	/// <summary>
	/// -1 means no finger is latched, and Press accepts a new touch only then, so a second finger
	/// is ignored while the button is held.
	/// </summary>
	[HideInInspector] public int _LachedFinger = -1;
	[HideInInspector] public Mesh upMesh;
	[HideInInspector] public Mesh downMesh ;

	public override void Init (  amGUIManager manager , Vector2 leftUpPosition , float depth , int layer )
	{	
		base.Init(manager, leftUpPosition, depth, layer);
		InitMesh();
		SetMesh(upMesh);
	}
	
	public override amGUIElement Press (  int fingerId , Vector2 startTouchPosition )
	{
		// Returning null tells the caller this element did not take the touch.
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

		// Returns true wherever the finger is, so dragging outside does not end the interaction.
		return true;
	}
	
	public override void Release (  Vector2 position , Vector2 startPosition , Vector2 speed )
	{
		_LachedFinger = -1;
		// Lifting the finger outside rect, or while the object is inactive, cancels the press
		// without a click.
		if (rect.Contains(ConvertPosition(position)) && gameObject.active) _manager.Click(elementID);
		this.SetMesh(upMesh);
	}

	private void InitMesh (  )
	{
		// _mulUV converts pixel coordinates into 0..1 UVs; a 512x256 texture gives (1/512, 1/256).
		Texture tex = _manager.materialList[materialID].mainTexture;
		_mulUV = new Vector2(1f / tex.width,1f / tex.height);

		// Both meshes share geometry and UVs and differ only in vertex colour, so swapping them
		// changes only the tint.
		upMesh = CreateWideButtonMesh(buttonRect,textRect,upColor,_depth ,rect,_mulUV,new Vector2(centerOffset,0));
		downMesh = CreateWideButtonMesh(buttonRect,textRect,downColor,_depth ,rect,_mulUV,new Vector2(centerOffset,0));
	}

	/// <summary>
	/// Builds three strips in quads across the rect: the left half of buttonRect, its centre column
	/// stretched to fill the middle, and its right half, plus a text quad centred in rect and drawn
	/// 0.1 nearer.
	/// </summary>
	public static Mesh CreateWideButtonMesh (  Rect buttonRect , Rect textRect , Color color , float depth , Rect rect , Vector2 _mulUV , Vector2 centerOffset )
	{
		// Example: rect spanning x 0..300 with buttonRect width 100 and offset 0 gives a left cap
		// at 0..50, a middle at 50..250 and a right cap at 250..300. The middle's two UV edges
		// both land on the centre of buttonRect, so it repeats a single texel column.
		var mesh = new Mesh();
		
		// Y is negated because rect grows downward while local space grows upward; vertices 0-7
		// are the button strip and 8-11 the text quad.
		mesh.vertices = new Vector3[] {
						 new Vector3( rect.xMin * amGUIManager.PIXEL_SIZE , -rect.yMax * amGUIManager.PIXEL_SIZE , depth),
						 new Vector3 (rect.xMin * amGUIManager.PIXEL_SIZE, -rect.yMin * amGUIManager.PIXEL_SIZE , depth), 
						 new Vector3 ((rect.xMin + buttonRect.width * 0.5f + centerOffset.x) * amGUIManager.PIXEL_SIZE, -rect.yMax * amGUIManager.PIXEL_SIZE , depth), 
						 new Vector3 ((rect.xMin + buttonRect.width * 0.5f + centerOffset.x) * amGUIManager.PIXEL_SIZE, -rect.yMin * amGUIManager.PIXEL_SIZE , depth), 
						 new Vector3 ((rect.xMax - buttonRect.width * 0.5f + centerOffset.x) * amGUIManager.PIXEL_SIZE, -rect.yMax * amGUIManager.PIXEL_SIZE , depth), 
						 new Vector3 ((rect.xMax - buttonRect.width * 0.5f + centerOffset.x) * amGUIManager.PIXEL_SIZE, -rect.yMin * amGUIManager.PIXEL_SIZE , depth), 
						 new Vector3(rect.xMax * amGUIManager.PIXEL_SIZE , -rect.yMax * amGUIManager.PIXEL_SIZE , depth), 
						 new Vector3 (rect.xMax * amGUIManager.PIXEL_SIZE, -rect.yMin * amGUIManager.PIXEL_SIZE , depth),
						 new Vector3 ((rect.x + (rect.width - textRect.width) * 0.5f) * amGUIManager.PIXEL_SIZE, -(rect.y + (rect.height + textRect.height) * 0.5f + centerOffset.y) * amGUIManager.PIXEL_SIZE, depth - .1f), 
						 new Vector3 ((rect.x + (rect.width - textRect.width) * 0.5f) * amGUIManager.PIXEL_SIZE, -(rect.y + (rect.height - textRect.height) * 0.5f + centerOffset.y) * amGUIManager.PIXEL_SIZE, depth - .1f),
						 new Vector3 ((rect.x + (rect.width + textRect.width) * 0.5f) * amGUIManager.PIXEL_SIZE, -(rect.y + (rect.height - textRect.height) * 0.5f + centerOffset.y) * amGUIManager.PIXEL_SIZE, depth - .1f),
						 new Vector3 ((rect.x + (rect.width + textRect.width) * 0.5f) * amGUIManager.PIXEL_SIZE, -(rect.y + (rect.height + textRect.height) * 0.5f + centerOffset.y) * amGUIManager.PIXEL_SIZE, depth - .1f) };
		
		// Twelve colours, one per vertex; the array lengths must stay equal to the vertex count.
		mesh.colors = new Color[] { color, color, color, color, color, color, color, color, color, color, color, color };
		
		// Example: buttonRect (64, 0, 100, 40) on a 512x256 texture becomes the UV rect (0.125, 0,
		// 0.195, 0.156).
		var buttonUV = new Rect(buttonRect.x * _mulUV.x, buttonRect.y * _mulUV.y, buttonRect.width * _mulUV.x, buttonRect.height * _mulUV.y);
		var textUV = new Rect(textRect.x * _mulUV.x, textRect.y * _mulUV.y, textRect.width * _mulUV.x, textRect.height * _mulUV.y);

		// V is flipped with 1 - y because rect rows are counted from the top of the texture while
		// UVs start at the bottom.
		mesh.uv = new Vector2[] {
					new Vector2(buttonUV.xMin, 1 - buttonUV.yMax), 
				    new Vector2 (buttonUV.xMin, 1 - buttonUV.yMin), 
					new Vector2 (buttonUV.xMin + buttonUV.width * 0.5f + centerOffset.x * _mulUV.x, 1 - buttonUV.yMax), 
					new Vector2 (buttonUV.xMin + buttonUV.width * 0.5f + centerOffset.x * _mulUV.x, 1 - buttonUV.yMin), 
					new Vector2 (buttonUV.xMax - buttonUV.width * 0.5f + centerOffset.x * _mulUV.x, 1 - buttonUV.yMax), 
					new Vector2 (buttonUV.xMax - buttonUV.width * 0.5f + centerOffset.x * _mulUV.x, 1 - buttonUV.yMin), 
					new Vector2(buttonUV.xMax, 1 - buttonUV.yMax), 
					new Vector2 (buttonUV.xMax, 1 - buttonUV.yMin),
			  		new Vector2 (textUV.xMin, 1 - textUV.yMax),
					new Vector2 (textUV.xMin, 1 - textUV.yMin),
					new Vector2 (textUV.xMax, 1 - textUV.yMin),
					new Vector2 (textUV.xMax, 1 - textUV.yMax) };
		
		// Three button quads and one text quad, each split into two triangles.
		mesh.triangles = new int[] { 0,1,3, 3,2,0, 2,3,5, 5,4,2, 4,5,7, 7,6,4, 8,9,10, 10,11,8 };

		mesh.RecalculateBounds();

		return mesh;
	}
}
