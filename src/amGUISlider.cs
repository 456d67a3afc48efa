/*
 * Horizontal slider whose thumb quad sits inside rect at a position given by _value in [0, 1]; the
 * value is loaded from and written back to PlayerPrefs under playerPrefsKey. Init reads the stored
 * value, then InitMesh builds a one-quad mesh with a normal and a pressed UV set. UpdateMesh moves
 * the quad's vertices to follow _value. Press latches one finger and shows the pressed UVs, Move
 * and Release map the finger's x to _value through SetValue, and Release restores the normal UVs.
 */
using UnityEngine;

[System.Serializable()]
public class amGUISlider : amGUIElement 
{
	public Rect sliderRect;
	public Rect pressedSliderRect;

	public SLIDER_ORIENTATION orientation = SLIDER_ORIENTATION.HORISONTAL;

	public string playerPrefsKey;
	public float defaultValue;

	private float _value = 1.0f;

	private int _LachedFinger = -1;
	
	Mesh _mesh;
	private Vector2[] _UV;
	private Vector2[] _pressedUV;

	#region Init Functions
	public override void Init (amGUIManager manager, Vector2 leftUpPosition, float depth, int layer)
	{
		base.Init (manager, leftUpPosition, depth, layer);
		
		_value = Mathf.Clamp (PlayerPrefs.GetFloat (playerPrefsKey, defaultValue), 0.0f, 1.0f);		
		InitMesh ();	
		UpdateMesh();
	}
	
	private void InitMesh ()
	{
		var texture = amGUIElement._manager.materialList[materialID].mainTexture;
			
		// Size of one texel in UV units, used to turn the pixel rects sliderRect and
		// pressedSliderRect into 0..1 texture coordinates.
		_mulUV = new Vector2(1.0f / texture.width, 1.0f / texture.height);
			
		_mesh = new Mesh();
			
		// The thumb's left offset in whole pixels; the free travel is rect.width minus the thumb
		// width, so 0 puts the thumb at the left edge and 1 puts it flush with the right edge.
		float x = Mathf.Round ((rect.width - sliderRect.width) * _value);			
		// Pixel y grows downward, so y is negated to get world coordinates; the vertex order
		// bottom-left, top-left, top-right, bottom-right matches the UV arrays and the triangles
		// 0-1-2, 2-3-0.
		_mesh.vertices = new Vector3[] {
			new Vector3((rect.x + x) * amGUIManager.PIXEL_SIZE, -rect.yMax * amGUIManager.PIXEL_SIZE, _depth) + _leftUpPosition,
			new Vector3((rect.x + x) * amGUIManager.PIXEL_SIZE, -rect.yMin * amGUIManager.PIXEL_SIZE, _depth) + _leftUpPosition,
			new Vector3((rect.x + x + sliderRect.width) * amGUIManager.PIXEL_SIZE, -rect.yMin * amGUIManager.PIXEL_SIZE, _depth) + _leftUpPosition,
			new Vector3((rect.x + x + sliderRect.width) * amGUIManager.PIXEL_SIZE, -rect.yMax * amGUIManager.PIXEL_SIZE, _depth) + _leftUpPosition,
		};
			
		_mesh.colors = new Color[] { Color.white, Color.white, Color.white, Color.white };
			
		Rect r = new Rect(sliderRect.x * _mulUV.x, sliderRect.y * _mulUV.y, sliderRect.width * _mulUV.x, sliderRect.height * _mulUV.y);
		// Texture pixel rects are measured from the top and UVs from the bottom, hence the 1 - y
		// flips.
		_UV = new Vector2[] {
			new Vector2(r.xMin, 1.0f - r.yMax),
			new Vector2(r.xMin, 1.0f - r.yMin),
			new Vector2(r.xMax, 1.0f - r.yMin),
			new Vector2(r.xMax, 1.0f - r.yMax),
		};
		
		r = new Rect(pressedSliderRect.x * _mulUV.x, pressedSliderRect.y * _mulUV.y, pressedSliderRect.width * _mulUV.x, pressedSliderRect.height * _mulUV.y);
		_pressedUV = new Vector2[] {
			new Vector2(r.xMin, 1.0f - r.yMax),
			new Vector2(r.xMin, 1.0f - r.yMin),
			new Vector2(r.xMax, 1.0f - r.yMin),
			new Vector2(r.xMax, 1.0f - r.yMax),
		};			
		SetUVUnpressed ();
			
		_mesh.triangles = new int[] { 0, 1, 2, 2, 3, 0 };

		SetMesh(_mesh);
	}

	private void UpdateMesh()
	{
		// Persists on every call, so each Move during a drag writes the value to PlayerPrefs.
		PlayerPrefs.SetFloat (playerPrefsKey, _value);
		float x = Mathf.Round ((rect.width - sliderRect.width) * _value);			
		_mesh.vertices = new Vector3[] {
			new Vector3((rect.x + x) * amGUIManager.PIXEL_SIZE, -rect.yMax * amGUIManager.PIXEL_SIZE, _depth) + _leftUpPosition,
			new Vector3((rect.x + x) * amGUIManager.PIXEL_SIZE, -rect.yMin * amGUIManager.PIXEL_SIZE, _depth) + _leftUpPosition,
			new Vector3((rect.x + x + sliderRect.width) * amGUIManager.PIXEL_SIZE, -rect.yMin * amGUIManager.PIXEL_SIZE, _depth) + _leftUpPosition,
			new Vector3((rect.x + x + sliderRect.width) * amGUIManager.PIXEL_SIZE, -rect.yMax * amGUIManager.PIXEL_SIZE, _depth) + _leftUpPosition,
		};
	}
	#endregion
		
	private void SetUVPressed()
	{
		_mesh.uv = _pressedUV;
	}
		
	private void SetUVUnpressed()
	{
		_mesh.uv = _UV;
	}		

	public override amGUIElement Press (int fingerId, Vector2 startTouchPosition)
	{
		startTouchPosition = ConvertPosition(startTouchPosition);
		
		// A press anywhere in rect jumps the thumb to the finger at once, not only a press on the
		// thumb itself.
		if (_LachedFinger < 0 && rect.Contains (startTouchPosition)) {
			_LachedFinger = fingerId;
			SetValue(startTouchPosition);
			SetUVPressed();
			
			return this;
		}
		
		return null;
	}

	public override bool Move (Vector2 position, Vector2 startPosition)
	{
		position = ConvertPosition(position);
		
		SetValue (position);
		return true;
	}

	public override void Release (Vector2 position, Vector2 startPosition, Vector2 speed)
	{
		_LachedFinger = -1;
		
		// The final finger position is applied once more on release, then the normal UVs come
		// back.
		position = ConvertPosition(position);			
		SetValue (position);
		SetUVUnpressed ();	
	}

	private void SetValue (Vector2 position)
	{
		// Centres the thumb under the finger. For example, rect.x 0, width 200 and a thumb of 40
		// give a travel of 160. A finger at x 100 yields (100 - 0 - 20) / 160 = 0.5, which
		// UpdateMesh turns into offset 80, a thumb centred at 100.
		_value = Mathf.Clamp((position.x - rect.x - sliderRect.width * 0.5f) / (rect.width - sliderRect.width), 0, 1.0f);
		UpdateMesh();
	}

	public override void Main()
	{
	}
	
}
