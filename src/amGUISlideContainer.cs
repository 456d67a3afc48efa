/*
 * Drags this element's transform sideways between x = 0 and x = -maxValue, a span of 1024 pixel
 * units, and lets it coast to one end after release. Press snaps the transform and records where
 * the drag starts. Move offsets it by the finger's pixel travel. Release sets a direction in
 * _speed, and Render moves the transform that way each frame until it reaches an end. SendMsg can
 * toggle or jump to an end, but only while no finger holds the element and it is not moving.
 */
using UnityEngine;

[System.Serializable()]
public class amGUISlideContainer : amGUIElement 
{
	private int _LachedFinger = -1;

	private float _oldPosition = 0.0f;
	private float _speed = 0.0f;

	private float maxValue;


	public override void Init (amGUIManager manager, Vector2 leftUpPosition, float depth, int layer)
	{
		maxValue = 1024 * amGUIManager.PIXEL_SIZE;
		
		base.Init (manager, leftUpPosition, depth, layer);
	}

	public override amGUIElement Press (int fingerId, Vector2 position)
	{
		// An element returned by the base Press takes priority; the container latches the finger
		// only when none is returned.
		var e = base.Press (fingerId, position);
		if (e) return e;
				
		if (_LachedFinger < 0) {
			_speed = 0;
			Vector3 p = this.transform.position;
			// Snapping to a whole pixel before storing the drag origin makes the drag start from a
			// pixel-aligned position.
			p.x = Mathf.Round(p.x / amGUIManager.PIXEL_SIZE) * amGUIManager.PIXEL_SIZE;
			this.transform.position = p;
			_oldPosition = p.x;
			_LachedFinger = fingerId;
			return this;
		} else
			return null;
	}

	public override bool Move (Vector2 position, Vector2 startPosition)
	{		
		position = ConvertPosition (position);
		startPosition = ConvertPosition (startPosition);
		Vector3 p = this.transform.position;
		// The offset is measured from the drag start, not the previous frame, so repeated calls
		// don't accumulate, and the clamp keeps x inside [-maxValue, 0].
		p.x = Mathf.Clamp (_oldPosition + (position.x - startPosition.x) * amGUIManager.PIXEL_SIZE, -maxValue, 0);
		this.transform.position = p;
		return true;
	}

	public override void Release (Vector2 position, Vector2 startPosition, Vector2 speed)
	{
		_LachedFinger = -1;
		// The element heads left (-1) if released left of the midpoint while not moving right, or
		// right of it while moving left; otherwise it heads right, so a still release exactly at
		// the midpoint returns to 0.
		_speed = ( this.transform.position.x < -maxValue * 0.5f && speed.x <= 0) ||
				    ( this.transform.position.x > -maxValue * 0.5f && speed.x < 0) ?
				-1.0f : 1.0f;
	}
	
	public override void Render (float deltaTime)
	{		
		base.Render (deltaTime);
		
		if (_speed != 0) {
			Vector3 p = this.transform.position;
			// Travels 2·maxValue per second, so a full traverse takes half a second; the overshoot
			// on the last frame is clamped below.
			p.x += _speed * deltaTime * 2.0f * maxValue;
			this.transform.position = p;
			if (this.transform.position.x >= -maxValue && this.transform.position.x <= 0)
				return;
			
			_speed = 0;
			p = this.transform.position;
			p.x = Mathf.Clamp(p.x, -maxValue, 0);
			this.transform.position = p;
		}
	}

	public override void SendMsg (int elementID, int value)
	{
		if (elementID == this.elementID) {
			if (_LachedFinger == -1 && _speed == 0) {
				Vector3 p = this.transform.position;
				switch (value) {
				case 0:
					// Value 0 slides toward the end opposite the half the element is in; values 1
					// and 2 jump straight to x = 0 and x = -maxValue.
					_speed = this.transform.position.x <= -maxValue * 0.5f ? 1.0f : -1.0f;
					break;
					
				case 1:
					p.x = 0;
					this.transform.position = p;
					break;
					
				case 2:
					p.x = -maxValue;
					this.transform.position = p;
					break;
				}
			}
		} else
			base.SendMsg (elementID, value);
	}

	public override void Main()
	{
	}
}
