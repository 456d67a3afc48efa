/*
 * Stepped bar with an arrow quad at each end and elementCount segment quads between them, all in
 * one mesh. A segment is shown or hidden by setting its vertex colours to white or transparent
 * according to _value in [0, 1]. Press picks a mode from where the finger lands: while held, the
 * left arrow lowers the value and the right arrow raises it in Render, and the middle sets it from
 * the finger's x on press and on each Move. Every change made by touch is reported through the
 * manager's Click as a whole percentage, while SendMsg sets the value without reporting it.
 */
using UnityEngine;

[System.Serializable()]
public class amGUISliderDiscret : amGUIElement 
{
	public bool isWorking = true;
	public override void setWorkingTo(bool working) { this.isWorking = working; }

	public Rect arrowRect;
	public Rect elementRect;
	public int elementCount;

	private float _value = 1.0f;
	
	private int _mode = -1;
	private int _LachedFinger = -1;
		
	Mesh _mesh;
	private Color[] _colors;
	
	#region Init Function
	public override void Init (amGUIManager manager, Vector2 leftUpPosition, float depth, int layer)
	{				
		base.Init (manager, leftUpPosition, depth, layer);

		InitMesh ();
		SetMesh (_mesh);
		UpdateMesh ();
	}
		
	private void InitMesh ()
	{
		var texture = amGUIElement._manager.materialList[materialID].mainTexture;
			
		_mulUV = new Vector2(1.0f / texture.width, 1.0f / texture.height);
			
		_mesh = new Mesh();
		
		// Quads 0 and 1 are the arrows and quad 2 + i is segment i, each using four vertices and
		// six triangle indices, which is why segment offsets start at 8 and 12.
		int vertexCount = (2 + elementCount) * 4;
			
		Vector3[] vertices = new Vector3[vertexCount];
		_colors = new Color[vertexCount];
			
		Vector2[] uv = new Vector2[vertexCount];
			
		int[] triangles = new int[(2 + elementCount) * 6];

		CreatePicture1x1MeshPart (new Rect(rect.x, rect.y, arrowRect.width, arrowRect.height), 
									arrowRect, Color.white, _depth, _mulUV, 
									vertices, _colors, uv, 0, 
									triangles, 0);
		
		// The right arrow reuses the left arrow's texture region with its x origin at the region's
		// right edge and a negative width, so it is drawn mirrored.
		CreatePicture1x1MeshPart (new Rect(rect.x + rect.width - arrowRect.width, rect.y, arrowRect.width, arrowRect.height),
									new Rect(arrowRect.x + arrowRect.width, arrowRect.y, -arrowRect.width, arrowRect.height), Color.white, _depth, _mulUV, 
									vertices, _colors, uv, 4, 
									triangles, 6);		
		
		for (int i = 0; i < elementCount; i++){
			// Segments sit in equal slots across the space between the arrows, each centred on its
			// slot. For example, rect.x 0, width 200 and arrows of 20 leave 160, and four segments
			// get centres 40, 80, 120 and 160.
			CreatePicture1x1MeshPart (new Rect(rect.x + arrowRect.width + (i + 0.5f) * (rect.width - 2 * arrowRect.width) / elementCount - elementRect.width * 0.5f, rect.y, elementRect.width, elementRect.height),
										elementRect, Color.white, _depth, _mulUV,
											vertices, _colors, uv, 8 + i * 4,
											triangles, 12 + i * 6);			
		}
			
		_mesh.vertices = vertices;
		_mesh.colors = _colors;
		_mesh.uv = uv;
		_mesh.triangles = triangles;
		_mesh.RecalculateBounds ();
	}

	private void UpdateMesh()
	{
		for (int i = 0; i < elementCount; i++) {
			// A segment lights once the value passes its slot centre. With 4 segments and _value
			// 0.5, 0.5·4 - 0.5 = 1.5, so segments 0 and 1 are white and segments 2 and 3
			// transparent.
			Color c = _value * elementCount - 0.5f <= i ? new Color(0,0,0,0) : Color.white;
			
			for (int j = 0; j < 4; j++)
			{				
				_colors[8 + i * 4 + 0] = c;
				_colors[8 + i * 4 + 1] = c;
				_colors[8 + i * 4 + 2] = c;
				_colors[8 + i * 4 + 3] = c;
			}
		}		
		
		// Edits to _colors reach the mesh only when the array is assigned again.
		_mesh.colors = _colors;		
	}
	#endregion
	
	public override amGUIElement Press (int fingerId, Vector2 startTouchPosition)
	{
		// Once disabled through setWorkingTo, the bar ignores new presses; a drag or held arrow
		// already in progress keeps running.
		if (!isWorking) 
		{ 
			return null; 
		}

		startTouchPosition = ConvertPosition(startTouchPosition);
		
		if (_LachedFinger < 0 && rect.Contains (startTouchPosition)) {
			_LachedFinger = fingerId;
			
			// Arrow hit areas span the full rect height, not just the arrow's drawn height.
			if (new Rect (rect.x, rect.y, arrowRect.width, rect.height).Contains(startTouchPosition))
				_mode = 0;
			else if (new Rect (rect.x + rect.width - arrowRect.width, rect.y, arrowRect.width, rect.height).Contains(startTouchPosition))
				_mode = 1;
			else
			{
				_mode = 2;
				SetValue(startTouchPosition);				
			}
			return this;
		}
		
		return null;
	}

	public override bool Move (Vector2 position, Vector2 startPosition)
	{
		position = ConvertPosition(position);
		
		if (_mode == 2)
			SetValue (position);
		
		return true;
	}

	public override void Release (Vector2 position, Vector2 startPosition, Vector2 speed)
	{
		_LachedFinger = -1;	
		
		position = ConvertPosition(position);	
		_mode = -1;
	}
	
	private void SetValue (Vector2 position)
	{
		// Maps x across the space between the arrows only, so the arrow widths act as dead zones
		// at 0 and 1.
		_value = Mathf.Clamp((position.x - (rect.x + arrowRect.width)) / (rect.width - 2 * arrowRect.width), 0, 1.0f);
		UpdateMesh();
		// The reported percentage is truncated, so 0.996 becomes 99.
		amGUIElement._manager.Click(elementID, (int)(_value * 100));
	}
	
	public override void Render (float deltaTime)
	{
		if (_mode == 0)	{
			// A held arrow moves the value by half the range per second, taking two seconds end to
			// end, and reports every frame, even while the value is already pinned at 0 or 1.
			_value = Mathf.Clamp (_value - deltaTime * 0.5f, 0, 1.0f);
			UpdateMesh();				
			amGUIElement._manager.Click(elementID, (int)(_value * 100));
		}
		else if (_mode == 1) {
			_value = Mathf.Clamp (_value + deltaTime * 0.5f, 0, 1.0f);
 			UpdateMesh();
			amGUIElement._manager.Click(elementID, (int)(_value * 100));
		}				
	}

	public override void SendMsg (int elementID, int value)
	{	
		if (elementID == this.elementID) {
			// Takes a percentage, so 40 gives 0.4; Click is not called, so setting a value from
			// code raises no click back.
			_value = Mathf.Clamp(value * 0.01f, 0, 1.0f);
			UpdateMesh();
		} else
			base.SendMsg (elementID, value);
	}
	
	public override void Main()
	{
	}
	
}
