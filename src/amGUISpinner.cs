/*
 * Scrolling drum showing visibleElementsCount rows of a vertical texture strip, elementsRect,
 * which is split into elementsCount equal rows. _value is a fractional row index that wraps modulo
 * elementsCount. UpdateMesh draws the window centred on the current row, using one quad when the
 * window fits inside the strip and two quads when it runs past either end. Press stops any
 * coasting and latches a finger, and Move scrolls by the drag distance in rows. Release computes a
 * whole-row target from the fling speed, reports it through Click and animates toward it in
 * Render. SendMsg, which the static SetValue and SetMaxValue address through the manager, sets
 * either the row or the row count.
 */
using UnityEngine;

[System.Serializable()]
public class amGUISpinner : amGUIElement 
{
	public bool isLoop = true;
	
	public Rect elementsRect;
	public int elementsCount;
	
	public float visibleElementsCount;
	
	SPINNER_ORIENTATION orientation = SPINNER_ORIENTATION.VERTICAL;
		
	public string playerPrefsKey;
	public float defaultValue;
	
	private float _value = 0.0f;
	
	private int _LachedFinger = -1;
	
	private float _startValue;
	
	/// <summary>
	/// Deceleration constant: a fling of V rows per second coasts for |V| / 30 seconds, at least
	/// 0.2, and travels V² / 120 rows.
	/// </summary>
	private float _friction = 30.0f;
	/// <summary>
	/// Cubic coefficients from GetCoef3 that drive the release animation in Render.
	/// </summary>
	private float[] _coef;
	/// <summary>
	/// Time left in the release animation; greater than zero only while coasting.
	/// </summary>
	private float _deltaTime;
	
	Mesh _mesh1;
	Mesh _mesh2;
	#region Init Functions
	public override void Init (amGUIManager manager, Vector2 leftUpPosition, float depth, int layer)
	{
		base.Init (manager, leftUpPosition, depth, layer);
		
		InitMesh ();		
		UpdateMesh();	
	}
	
	private void InitMesh ()
	{
		var texture = amGUIElement._manager.materialList[materialID].mainTexture;
			
		_mulUV = new Vector2(1.0f / texture.width, 1.0f / texture.height);
			
		_mesh1 = new Mesh();
		_mesh2 = new Mesh();
	}
		
	private void UpdateMesh()
	{
		float value = Mathf.Repeat (_value, elementsCount);
		// The draw area is a column as wide as the strip, centred horizontally in rect and
		// spanning its full height.
		Rect rect = new Rect (this.rect.x + (this.rect.width - elementsRect.width) * 0.5f, this.rect.y, elementsRect.width, this.rect.height);;
		
		// In rows, the window is [value - h, value - h + visibleElementsCount) with h =
		// (visibleElementsCount - 1) / 2; this branch handles a window that starts before row 0 or
		// ends past the last row.
		if (value < (visibleElementsCount - 1.0f) * 0.5f || !(elementsCount - 1.0f - value >= (visibleElementsCount - 1.0f) * 0.5f))
		{
			if (!(elementsCount - 1.0f - value >=  (visibleElementsCount - 1.0f) * 0.5f))	value -= elementsCount;	
			// value now holds the window start as a negative offset from the strip's beginning.
			// With 10 rows and 3 visible, value 0.5 gives -0.5, and value 9.5 gives 9.5 - 10 - 1 =
			// -1.5.
			value -= (visibleElementsCount - 1.0f) * 0.5f;
			
			// uv[0] takes the last -value rows of the strip and uv[1] the first
			// visibleElementsCount + value rows, so a start of -0.5 gives 0.5 and 2.5 rows.
			Rect[] uv = {
				new Rect(elementsRect.x * _mulUV.x, (elementsRect.y + elementsRect.height + value * elementsRect.height / elementsCount) * _mulUV.y, elementsRect.width * _mulUV.x, -value * elementsRect.height / elementsCount * _mulUV.y),
				new Rect(elementsRect.x * _mulUV.x, elementsRect.y * _mulUV.y, elementsRect.width * _mulUV.x, (visibleElementsCount + value) * elementsRect.height / elementsCount * _mulUV.y)
			};
			
			// The fraction of the drawn height given to the wrapped tail, 0.5 / 3 in that example;
			// the split line lies that fraction of the way down from the top edge.
			float k = -value / visibleElementsCount;
			
			_mesh2.vertices = new Vector3[] {
				new Vector3(rect.xMin * amGUIManager.PIXEL_SIZE, -(k * rect.yMax + (1 - k) * rect.yMin) * amGUIManager.PIXEL_SIZE, _depth),
				new Vector3(rect.xMin * amGUIManager.PIXEL_SIZE, -rect.yMin * amGUIManager.PIXEL_SIZE, _depth),
				new Vector3(rect.xMax * amGUIManager.PIXEL_SIZE, -rect.yMin * amGUIManager.PIXEL_SIZE, _depth),
				new Vector3(rect.xMax * amGUIManager.PIXEL_SIZE, -(k * rect.yMax + (1 - k) * rect.yMin) * amGUIManager.PIXEL_SIZE, _depth),
				new Vector3(rect.xMin * amGUIManager.PIXEL_SIZE, -rect.yMax * amGUIManager.PIXEL_SIZE, _depth),
				new Vector3(rect.xMin * amGUIManager.PIXEL_SIZE, -(k * rect.yMax + (1 - k) * rect.yMin) * amGUIManager.PIXEL_SIZE, _depth),
				new Vector3(rect.xMax * amGUIManager.PIXEL_SIZE, -(k * rect.yMax + (1 - k) * rect.yMin) * amGUIManager.PIXEL_SIZE, _depth),
				new Vector3(rect.xMax * amGUIManager.PIXEL_SIZE, -rect.yMax * amGUIManager.PIXEL_SIZE, _depth)
			};			
			_mesh2.colors = new Color[] { Color.white, Color.white, Color.white, Color.white, Color.white, Color.white, Color.white, Color.white };
			_mesh2.uv = new Vector2[] {
				new Vector2(uv[0].xMin, 1.0f - uv[0].yMax),
				new Vector2(uv[0].xMin, 1.0f - uv[0].yMin),
				new Vector2(uv[0].xMax, 1.0f - uv[0].yMin),
				new Vector2(uv[0].xMax, 1.0f - uv[0].yMax),
				new Vector2(uv[1].xMin, 1.0f - uv[1].yMax),
				new Vector2(uv[1].xMin, 1.0f - uv[1].yMin),
				new Vector2(uv[1].xMax, 1.0f - uv[1].yMin),
				new Vector2(uv[1].xMax, 1.0f - uv[1].yMax)
			};
			_mesh2.triangles = new int[] { 0, 1, 2, 2, 3, 0, 4, 5, 6, 6, 7, 4 };
			
			
			SetMesh(_mesh2);
		}
		else
		{
			// The window fits inside the strip, so one quad samples visibleElementsCount rows
			// starting at row value - h.
			Rect uv = new Rect(elementsRect.x * _mulUV.x, 
				(elementsRect.y + (value - (visibleElementsCount - 1) * 0.5f) * elementsRect.height / elementsCount) * _mulUV.y, 
				elementsRect.width * _mulUV.x, elementsRect.height / elementsCount * visibleElementsCount * _mulUV.y);
			
			
			_mesh1.vertices = new Vector3[] {
				new Vector3(rect.xMin * amGUIManager.PIXEL_SIZE, -rect.yMax * amGUIManager.PIXEL_SIZE, _depth),
				new Vector3(rect.xMin * amGUIManager.PIXEL_SIZE, -rect.yMin * amGUIManager.PIXEL_SIZE, _depth),
				new Vector3(rect.xMax * amGUIManager.PIXEL_SIZE, -rect.yMin * amGUIManager.PIXEL_SIZE, _depth),
				new Vector3(rect.xMax * amGUIManager.PIXEL_SIZE, -rect.yMax * amGUIManager.PIXEL_SIZE, _depth)
			};			
			_mesh1.colors = new Color[] { Color.white, Color.white, Color.white, Color.white };
			_mesh1.uv = new Vector2[] {
				new Vector2(uv.xMin, 1.0f - uv.yMax),
				new Vector2(uv.xMin, 1.0f - uv.yMin),
				new Vector2(uv.xMax, 1.0f - uv.yMin),
				new Vector2(uv.xMax, 1.0f - uv.yMax)
			};
			_mesh1.triangles = new int[] { 0, 1, 2, 2, 3, 0 };
			
			SetMesh(_mesh1);
		}
	}
	#endregion
	
	public override amGUIElement Press (int fingerId, Vector2 startTouchPosition)
	{		
		startTouchPosition = ConvertPosition(startTouchPosition);
		
		if (_LachedFinger < 0 && rect.Contains (startTouchPosition)) {
			// Snaps the value to a whole pixel of the strip rather than a whole row; with rows of
			// 40 pixels, 2.513 becomes 101 / 40 = 2.525. Setting _deltaTime to 0 cancels any
			// coasting.
			_startValue = _value = Mathf.Round (_value * (elementsRect.height / elementsCount)) / (elementsRect.height / elementsCount);
			_LachedFinger = fingerId;
			
			_deltaTime = 0;
			
			UpdateMesh();
			return this;
		}
		
		return null;
	}

	public override bool Move (Vector2 position, Vector2 startPosition)
	{
		position = ConvertPosition(position);
		startPosition = ConvertPosition(startPosition);
		
		// The value is the row offset from the drag start; moving toward smaller y raises it, and
		// it may leave [0, elementsCount) because UpdateMesh wraps it.
		if (orientation == SPINNER_ORIENTATION.VERTICAL)
			_value = _startValue + (startPosition.y - position.y) / (elementsRect.height / elementsCount);
		else
			_value = _startValue + (startPosition.x - position.x) / (elementsRect.height / elementsCount);
		
		UpdateMesh();
		return true;
	}

	public override void Release (Vector2 position, Vector2 startPosition, Vector2 speed)
	{				
		position = ConvertPosition(position);			
		startPosition = ConvertPosition(startPosition);
		
		_LachedFinger = -1;
		
		// Only the vertical orientation sets up a coast; otherwise the value stays where the drag
		// ended.
		if (orientation == SPINNER_ORIENTATION.VERTICAL) {						
			_value = _startValue + (startPosition.y - position.y) / (elementsRect.height / elementsCount);
			
			// Fling speed in rows per second, clamped to ±30 and negated to match the direction
			// Move uses.
			float V = - Mathf.Clamp (speed.y / (elementsRect.height / elementsCount), -30, 30);			
			// The target row is the current value plus the coasting distance V²/(4·30), rounded; V
			// 10 from 3.2 coasts 0.83 rows to round(4.03) = 4.
			_startValue = Mathf.Round (_value + V * V / _friction / 4 * Mathf.Sign(V));
			
			_coef = GetCoef3 (V, _value - _startValue);
						
			// Reports the target, wrapped into [0, elementsCount), before the animation reaches
			// it.
			amGUIElement._manager.Click(elementID, (int)Mathf.Repeat (_startValue, elementsCount));
		}
	}
	
	private float[] GetCoef3(float V, float D)
	{		
		// Duration T = |V| / friction but never under 0.2 s, so slow releases still ease into
		// place; V 10 gives T = 1/3 s.
		_deltaTime = Mathf.Max (Mathf.Abs (V) / _friction, 0.2f);
		// With t the time remaining, Render evaluates target - a·t³ + b·t². At t = T this equals
		// the release value (target + D) moving at V rows per second, and at t = 0 it reaches the
		// target with zero speed.
		return new float[] { (2 * D + V * _deltaTime) / _deltaTime / _deltaTime / _deltaTime, (3 * D + V * _deltaTime) / _deltaTime / _deltaTime };
	}
	
	public override void Render (float deltaTime)
	{
	    if (_deltaTime > 0) {
			_deltaTime -= deltaTime;
			// Uses the time remaining, so t runs from T down to 0.
			_value = _startValue - (_coef[0] * _deltaTime - _coef[1]) *  _deltaTime * _deltaTime;
			
			if (_deltaTime < 0) {
				_deltaTime = 0;
				// Ends exactly on the target row, wrapped into [0, elementsCount).
				_value = Mathf.Repeat (_startValue, elementsCount);
			}
			
			UpdateMesh();
		}
	}
	
	public override void SendMsg (int elementID, int value)
	{
		// Messages for other IDs are dropped here rather than passed to base.SendMsg.
		if (elementID == this.elementID) {
			if (value >= 0) {
				_value = Mathf.Clamp (value, 0, elementsCount - 1);
				_deltaTime = 0;
			} else {
				// A negative value is a new row count. The strip height scales by new count over
				// old count so each row keeps its pixel height, so 10 rows over 400 pixels become
				// 5 rows over 200.
				elementsRect.height *= (0 - value) * 1.0f / elementsCount;
				elementsCount = 0 - value;
				
				_value = Mathf.Clamp (_value, 0, elementsCount - 1);				
			}
			
			UpdateMesh();
		}
	}
	
	public static void SetValue(int elementID, int value) 
	{
		amGUIElement._manager.SendMsg (elementID, value);
	}

	public static void SetMaxValue(int elementID, int maxValue) 
	{
		// Negated so SendMsg reads it as a row count rather than a row index; a maximum of 0 stays
		// 0 and is taken as row 0.
		amGUIElement._manager.SendMsg (elementID, 0 - maxValue);
	}

		
	public override void Main()
	{
	}

}
