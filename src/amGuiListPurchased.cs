/*
 * Draws a two-column store list that scrolls vertically by touch, eases to whole rows, and dims
 * items or shows charge indicators from saved data. Press latches one finger and stops any running
 * ease, Move turns vertical drag into a fractional row position at 105 units per row, Release
 * picks a resting row from the fling speed, and Render plays the ease each frame. UpdateMesh
 * rebuilds up to nine textured quads from the row position, the elementOffset mode and PlayerPrefs
 * values, and every input path ends by calling it. SendMsg lets other code set the row, or the
 * count and offset, through the manager.
 */
using System;
using UnityEngine;

[Serializable]
public class amGUIListPurchased : amGUIElement
{
	[HideInInspector]
	public STORE store;
	
	public int elementCount;
	public int elementOffset;
	public int frameCount;
	public int[] elementFrame;
	public int offsetAdd;

	/// <summary>
	/// -1 while no finger holds the list; Press accepts a new finger only in that state, and
	/// Release sets it back.
	/// </summary>
	private int LachedFinger = -1;
	/// <summary>
	/// Row position when the drag began; after Release it holds the whole row the ease ends on.
	/// </summary>
	private float startValue;
	/// <summary>
	/// Caps fling speed at 30 rows per second and sets how far and how long a fling coasts.
	/// </summary>
	private float friction = 30f;
	/// <summary>
	/// Cubic coefficients from GetCoef3, used by Render while deltaTime is above zero.
	/// </summary>
	private float[] coef;
	/// <summary>
	/// Seconds left in the snap ease, where zero means no ease runs; Press and SendMsg zero it to
	/// cancel the ease.
	/// </summary>
	private float deltaTime;
	/// <summary>
	/// Set once a drag passes the 6-unit threshold in Move; Release then snaps instead of treating
	/// the touch as a tap.
	/// </summary>
	private bool moveFlag;

	private Mesh mesh;
	/// <summary>
	/// Sized for nine quads of four vertices each; the triangle array holds six indices per quad.
	/// </summary>
	private Vector3[] vertices = new Vector3[12 * 3];
	private Color[] colors = new Color[12 * 3];
	private Vector2[] uv = new Vector2[12 * 3];
	private int[] triangles = new int[9 * 6];
	/// <summary>
	/// Texture region of one list row; other rows are reached by stepping y in multiples of its
	/// height.
	/// </summary>
	public Rect frameRect;
	/// <summary>
	/// Scroll position in rows: the whole part is the top visible row and the fraction is how far
	/// that row has scrolled out.
	/// </summary>
	public float _value;
	public float rest;
	
	public float pressedvalue;
	public amGUILabel[] lables;
	public amGUIPictire[] arrows;
	public GameObject elementpur;

	private int movex;
	private int movex2;
	private float xx;

	public override void Init(amGUIManager manager, Vector2 leftUpPosition, float depth, int layer)
	{
		// Element 164 takes its row count from frameCount; other elements have one row per
		// elementFrame entry.
		if (elementID == 164)
			elementCount = frameCount;
		else
			elementCount = elementFrame.Length;
		base.Init(manager, leftUpPosition, depth, layer);
		// The mesh must exist before SetMesh, and InitMesh also builds the first geometry.
		InitMesh();
		SetMesh(mesh);
	}
	
	public override void Release(Vector2 position, Vector2 startPosition, Vector2 speed)
	{
		position = ConvertPosition(position);
		startPosition = ConvertPosition(startPosition);
		// Frees the list for the next Press whether or not it was dragged.
		LachedFinger = -1;
		if (moveFlag)
		{
			// Dragging up by 105 units advances one row; e.g. start 1 with a 210-unit drag gives
			// 3.
			_value = startValue + (startPosition.y - position.y) / (70 + 35);
			_value = Mathf.Clamp(_value, 0, elementCount);
			// Flick speed in rows per second, sign flipped so an upward flick moves forward,
			// limited to plus or minus friction.
			float V = -Mathf.Clamp(speed.y / (70 + 35), -friction, friction);
			// Adds the coasting distance V²/(4·friction) and rounds to a row; e.g. V 10 adds
			// 100/30/4 ≈ 0.83, so from 2.3 the target is round(3.13) = 3.
			startValue = Mathf.Round(_value + V * V / friction / 4 * Mathf.Sign(V));
			startValue = Mathf.Clamp(startValue, 0, elementCount-1);
			
			// D is the offset from the target, so the ease starts at the current position with
			// speed V.
			coef = GetCoef3(V, _value - startValue);
		}
		else if (rect.Contains(position))
		{
			pressedvalue = 0;
		}
	}

	private void InitMesh()
	{
		Texture texture = amGUIElement._manager.materialList[materialID].mainTexture;
		// Pixel texture rects are turned into UV by multiplying with these inverse sizes.
		_mulUV = new Vector2(1.0f / texture.width, 1.0f / texture.height);
		mesh = new Mesh();
		vertices = new Vector3[12 * 3];
		colors = new Color[12 * 3];
		uv = new Vector2[12 * 3];
		triangles = new int[9 * 6];
		UpdateMesh();
	}

	public override amGUIElement Press(int fingerId, Vector2 startTouchPosition)
	{
		// Only one finger at a time, and only when there are rows to scroll.
		if (LachedFinger < 0 && rect.Contains(ConvertPosition(startTouchPosition)) && elementCount > 0)
		{
			startValue = this._value;
			LachedFinger = fingerId;
			
			// Stops a running ease so the drag starts from where the list is now.
			deltaTime = 0;
			UpdateMesh();
			moveFlag = false;
			return this;
		}
		else
		{
			return null;
		}
	}
	
	public static bool[] _gray = new bool[10*4];
	public override bool Move(Vector2 position, Vector2 startPosition)
	{
		position = ConvertPosition(position);
		startPosition = ConvertPosition(startPosition);
		// Jitter under 6 units does nothing until a drag has begun; after that every move follows
		// the finger.
		if (Mathf.Abs(startPosition.y - position.y) > 6 || moveFlag)
		{
			_value = startValue + (startPosition.y - position.y) / (70 + 35);
			// Clamped to elementCount here; UpdateMesh then narrows it to elementCount - 1.
			_value = Mathf.Clamp(_value, 0, elementCount);
			UpdateMesh();
			moveFlag = true;
		}
		return true;
	}

	private float[] GetCoef3(float V, float D)
	{
		// Ease length is the time friction needs to stop speed V, at least 0.2 s; e.g. V 15 gives
		// 0.5 s.
		deltaTime = Mathf.Max(Mathf.Abs(V) / friction, 0.2f);
		// Coefficients of a cubic in remaining time t that equals startValue + D with speed V at t
		// = deltaTime and reaches startValue with zero speed at t = 0; e.g. V 0, D 0.4 gives
		// deltaTime 0.2, coefficients 100 and 30, and at t = 0.2 the value is start + 0.4.
		return new float[]{
		(2 * D + V * deltaTime) / deltaTime / deltaTime / deltaTime,
		(3 * D + V * deltaTime) / deltaTime / deltaTime
	};
	}

	public override void Render(float deltaTime)
	{
		if (this.deltaTime > 0)
		{
			this.deltaTime -= deltaTime;
			// Evaluates the GetCoef3 cubic at the remaining time, so the list glides into the
			// target row.
			this._value = startValue - (coef[0] * this.deltaTime - coef[1]) * this.deltaTime * this.deltaTime;
			if (this.deltaTime < 0)
			{
				this.deltaTime = 0;
				// Lands exactly on the target row once the time runs out.
				this._value = startValue;
			}
			UpdateMesh();
		}
	}

	public override void Update()
	{
		UpdateMesh();
		// The coin balance is read from saved prefs on every Update.
		int money = PlayerPrefs.GetInt("coinsStore");
		lables[0].SetText("$ "+money.ToString());
	}
	
	public override void UpdateMesh()
	{
		bool dd = true;
		// draw mesh
		if (elementCount <= 0)
		{
			mesh.Clear();
			return;
		}
		// The top visible row can be at most the last row.
		_value = Mathf.Clamp(_value, 0, elementCount-1);
		// Fraction of the top row already scrolled out; e.g. _value 2.25 gives delta 0.25, so the
		// top row shows 75% and the bottom row 25%.
		float delta = _value % 1;
		Rect texRect1 = frameRect;
		Rect texRect2 = frameRect;
		Rect texRect3 = frameRect;
		Rect texRect4 = frameRect;
		Rect texRect5 = frameRect;
		Rect texRect6 = frameRect;
		Rect texRect7 = frameRect;
		
		Rect texRect8 = frameRect;
		Rect texRect9 = frameRect;
		Color color1 = default(Color);
		Color color2 = default(Color);
		Color color3 = default(Color);
		Color color4 = default(Color);
		Color color5 = default(Color);
		Color color6 = default(Color);
		Color color7 = default(Color);
		Color color8 = default(Color);
		Color color9 = default(Color);
		Color arrowColor1 = default(Color);
		Color arrowColor3 = default(Color);
		
		int _pressed;
		
		// Shift into elementFrame per mode: offset 6 starts reading at entry 8 and offset 7 at
		// entry 12.
		if(elementOffset == 0) _pressed = 0;
		else if(elementOffset == 6) _pressed = 8;
		else if(elementOffset == 7) _pressed = 12;
		else _pressed = 0;

		bool[] _buy = new bool[STORE._gray.Length];
		// _buy refers to STORE._gray itself; a true flag draws that item in full color, false in
		// the dim vklg tint.
		_buy = STORE._gray;
		
		float fff1 = (float)_value+_pressed;
		
		float fff3 = (float)_value+1+_pressed;
		
		float fff5 = (float)_value+2+_pressed;
			
		// Row indexes for the charge indicators, one ahead of fff1, fff3 and fff5.
		float fff7 = (float)_value+1;
		float fff8 = (float)_value+2;
		float fff9 = (float)_value+3;
		
		Color vklg = new Color(0.3f,0.3f,0.3f,0.7f);
		
		float gg2 = 0;
		float thirdIndicatorScale = 0;
		
		if (elementOffset == 0)
		{
			bool[] bu = new bool[9];
			
			// Slots 1 to 7 hold saved charges per weapon; slots 0 and 8 stay 0, and their bu flags
			// stay false.
			int[] charges = new int[9];
			int[] charges2 = new int[9];
			
			charges[1] = PlayerPrefs.GetInt("charge_minigun");
			charges[2] = PlayerPrefs.GetInt("charge_shotgun");
			charges[3] = PlayerPrefs.GetInt("charge_grenade");
			charges[4] = PlayerPrefs.GetInt("charge_rocket");
			charges[5] = PlayerPrefs.GetInt("charge_acid");
			charges[6] = PlayerPrefs.GetInt("charge_gravy");
			charges[7] = PlayerPrefs.GetInt("charge_plasma");
			
			if (charges[1] > 0) bu[1] = true;
			else bu[1] = false;
			if (charges[2] > 0) bu[2] = true;
			else bu[2] = false;
			if (charges[3] > 0) bu[3] = true;
			else bu[3] = false;
			if (charges[4] > 0) bu[4] = true;
			else bu[4] = false;
			if (charges[5] > 0) bu[5] = true;
			else bu[5] = false;
			if (charges[6] > 0) bu[6] = true;
			else bu[6] = false;
			if (charges[7] > 0) bu[7] = true;
			else bu[7] = false;
			
			gg2 = 0;
			thirdIndicatorScale = 0;
			
			fff7 = (float)_value+1;
			fff8 = (float)_value+2;
			fff9 = (float)_value+3;
			
			// Only the three rows on screen get their charges copied; fff9 = _value + 3 must stay
			// below 9 for these reads.
			charges2[checked((int)fff7)] = charges[checked((int)fff7)];
			charges2[checked((int)fff8)] = charges[checked((int)fff8)];
			charges2[checked((int)fff9)] = charges[checked((int)fff9)];
			
			texRect1.x = 225.84f;
			// Top row: the first delta of the frame height is skipped, so its upper part appears
			// scrolled away.
			texRect1.y = frameRect.y + frameRect.height * delta + frameRect.height * Mathf.Floor(elementFrame[checked((int)fff1)]);
			texRect1.height = frameRect.height * (1 - delta);
			// Item flags are read one past the row index, matching the charge slots that start at
			// 1.
			if(_buy[checked((int)(fff1+1))] == dd) color1 = Color.white; else color1 = vklg; 
			
			
			texRect2.x = 0f;
			texRect2.y = frameRect.y + frameRect.height * delta + frameRect.height * Mathf.Floor(elementFrame[checked((int)fff1)]);
			texRect2.height = frameRect.height * (1 - delta);
			
			if (bu[checked((int)(fff1+1))]) color2 = Color.white; else color2 = vklg; 
			
			
			texRect3.x = 225.84f;
			// Middle row: the whole frame.
			texRect3.y = frameRect.y + frameRect.height * Mathf.Floor(elementFrame[checked((int)fff3)]);
			texRect3.height = frameRect.height;
			if(_buy[checked((int)(fff3+1))]) color3 = Color.white; else color3 = vklg; 
			
			
			texRect4.x = 0f;
			texRect4.y = frameRect.y + frameRect.height * Mathf.Floor(elementFrame[checked((int)fff3)]);
			texRect4.height = frameRect.height;
			if (bu[checked((int)(fff3+1))]) color4 = Color.white; else color4 = vklg; 
			
			texRect5.x = 225.84f;
			// Bottom row: only the first delta of its height shows.
			texRect5.y = frameRect.y + frameRect.height * Mathf.Floor(elementFrame[checked((int)fff5)]);
			texRect5.height = frameRect.height * delta;
			if (_buy[checked((int)(fff5+1))]) color5 = Color.white; else color5 = vklg; 
			
			texRect6.x = 0f;
			texRect6.y = frameRect.y + frameRect.height * Mathf.Floor(elementFrame[checked((int)fff5)]);
			texRect6.height = frameRect.height * delta;
			if (bu[checked((int)(fff5+1))]) color6 = Color.white; else color6 = vklg; 
			
			texRect7.x = frameRect.x + 455.8989f;
			// The charge count picks a strip 27.8166 texture units tall, so each charge level has
			// its own image row.
			texRect7.y = frameRect.y + 27.8166f * Mathf.Floor(charges2[checked((int)fff7)]);
			texRect7.height = 27.8166f;
			texRect7.width = 54;
			
			
			texRect8.x = frameRect.x + 455.8989f;
			texRect8.y = frameRect.y + 27.8166f * Mathf.Floor(charges2[checked((int)fff8)]);
			texRect8.height = 27.8166f;
			texRect8.width = 54;
			
			texRect9.x = frameRect.x + 455.8989f;
			texRect9.y = frameRect.y + 27.8166f * Mathf.Floor(charges2[checked((int)fff9)]);
			texRect9.height = 27.8166f;
			texRect9.width = 54;
			
			// gg2 ramps from 0 at delta 0.5 to 1 at delta 1; e.g. delta 0.8 gives 0.6, fading in
			// the third indicator and sliding it up by 75·gg2.
			if (delta > 0.5f) gg2 = Mathf.Max(0,(delta-0.5f)/0.5f);
			
			if (delta < 0.3f)
			{
				gg2 = 0;
				thirdIndicatorScale = 0;
			if (bu[checked((int)(fff5+1))]) color9 = new Color (1,1,1,1); else color9 = new Color(0.3f,0.3f,0.3f,0.7f); 
			}
			
			if (delta > 0.7f) 
			{
				// Past 0.7 of a row the third indicator gets full height. Below 0.3 it is hidden.
				// Between those values thirdIndicatorScale stays 0.
				thirdIndicatorScale = 1;
				if (bu[checked((int)(fff5+1))]) color9 = new Color (1,1,1,1 * gg2); else color9 = new Color(0.3f,0.3f,0.3f,0.7f * gg2);
			}
			// The first indicator fades as its row scrolls out; e.g. delta 0.25 gives white at
			// alpha 0.5.
			if (delta < 0.7f)  if (bu[checked((int)(fff1+1))]) color7 = new Color (1,1,1,1 * (1-(delta*2))); else color7 = new Color(0.3f,0.3f,0.3f,0.7f * (1-(delta*2)));
			if (bu[checked((int)(fff3+1))]) color8 = new Color (1,1,1,1); else color8 = new Color(0.3f,0.3f,0.3f,1);
			
			// The calls pass vertex offsets in steps of 4 and triangle offsets in steps of 6:
			// indicators use slots 6 to 8, rows use 0 to 5.
			CreatePicture1x1MeshPart(new Rect(rect.x + 480 - 45 + 85, rect.y + 60 - 135 * delta, 70, 27.8166f - 27.8166f * thirdIndicatorScale), texRect7, color7, _depth-0.1f, _mulUV, vertices, colors, uv, 6 * 4, triangles, 6 * 6);
			CreatePicture1x1MeshPart(new Rect(rect.x + 480 - 45 + 85, rect.y + 60 + 135 * 1 - 135 * delta, 70, 27.8166f), texRect8, color8, _depth-0.1f, _mulUV, vertices, colors, uv, 7 * 4, triangles, 7 * 6);
			CreatePicture1x1MeshPart(new Rect(rect.x + 480 - 45 + 85, rect.y + 270 - 75 * gg2, 70, 27.8166f * thirdIndicatorScale), texRect9, color9, _depth-0.1f, _mulUV, vertices, colors, uv, 8 * 4, triangles, 8 * 6);
			
			// Left column at x + 40, right at x + 360, rows 135 apart; screen heights follow the
			// texture split of 130 times 1 - delta, 1 and delta.
			CreatePicture1x1MeshPart(new Rect(rect.x + 40, rect.y, 300, 130 - 130 * delta), texRect1, color1, _depth-0.1f, _mulUV, vertices, colors, uv, 3 * 4, triangles, 3 * 6);
			CreatePicture1x1MeshPart(new Rect(rect.x + 320 + 40, rect.y, 300, 130 - 130 * delta), texRect2, color2, _depth-0.1f, _mulUV, vertices, colors, uv, 0 * 4, triangles, 0 * 6);
			CreatePicture1x1MeshPart(new Rect(rect.x + 40, rect.y + 135 - 130 * delta, 300, 130), texRect3, color3, _depth-0.1f, _mulUV, vertices, colors, uv, 4 * 4, triangles, 4 * 6);
			CreatePicture1x1MeshPart(new Rect(rect.x + 320 + 40, rect.y + 135 - 130 * delta, 300, 130), texRect4, color4, _depth-0.1f, _mulUV, vertices, colors, uv, 1 * 4, triangles, 1 * 6);
			CreatePicture1x1MeshPart(new Rect(rect.x + 40, rect.y + 270 - 130 * delta, 300, 130 * delta), texRect5, color5, _depth-0.1f, _mulUV, vertices, colors, uv, 5 * 4, triangles, 5 * 6);
			CreatePicture1x1MeshPart(new Rect(rect.x + 320 + 40, rect.y + 270 - 130 * delta, 300, 130 * delta), texRect6, color6, _depth-0.1f, _mulUV, vertices, colors, uv, 2 * 4, triangles, 2 * 6);
			
			// Arrows show only while elementpur is active; the count labels stay hidden in this
			// mode.
			if(elementpur.gameObject.active == dd)
			{
				arrows[0].gameObject.active = true;
				arrows[1].gameObject.active = true;
				lables[1].gameObject.active = false;
				lables[2].gameObject.active = false;
			}
			else
			{
				arrows[0].gameObject.active = false;
				arrows[1].gameObject.active = false;
				lables[1].gameObject.active = false;
				lables[2].gameObject.active = false;
			}
		}
		else if (elementOffset == 6)
		{
			int armor = PlayerPrefs.GetInt("armorStore");
			int health = PlayerPrefs.GetInt("healthStore");
			
			// A zero count dims both the quad and its label.
			if (armor == 0)
			{
				color2 = new Color(0.3f,0.3f,0.3f,0.7f);
				lables[1].renderer.material.color = new Color(0.3f,0.3f,0.3f,0.7f);
			}
			else
			{
				color2 = Color.white;
				lables[1].renderer.material.color = Color.white;
			}
			if (health == 0)
			{
				color1 = new Color(0.3f,0.3f,0.3f,0.7f);
				lables[2].renderer.material.color = new Color(0.3f,0.3f,0.3f,0.7f);
			}
			else
			{
				color1 = Color.white;
				lables[2].renderer.material.color = Color.white;
			}
			
			
			arrowColor3 = new Color(1,1,1,1);
			arrowColor1 = new Color(1,1,1,1);
			
			texRect1.x = 225.94f;
			texRect1.y = frameRect.y + frameRect.height * delta + frameRect.height * Mathf.Floor(elementFrame[checked((int)fff1)]);
			texRect1.height = frameRect.height * (1 - delta);
			
			texRect2.x = 0f;
			texRect2.y = frameRect.y + frameRect.height * delta + frameRect.height * Mathf.Floor(elementFrame[checked((int)fff1)]);
			texRect2.height = frameRect.height * (1 - delta);
			
			
			// Zero-size texture rects for the indicator slots in this mode.
			texRect7.x = 0f;
			texRect7.y = 0f;
			texRect7.height = 0f;
			texRect7.width = 0f;
			
			texRect8.x = 0f;
			texRect8.y = 0f;
			texRect8.height = 0f;
			texRect8.width = 0f;
			
			texRect9.x = 0f;
			texRect9.y = 0f;
			texRect9.height = 0f;
			texRect9.width = 0f;
			
			
			
			// Only the top row is drawn in this mode, at full height.
			CreatePicture1x1MeshPart(new Rect(rect.x + 40, rect.y, 300, 130), texRect1, color1, _depth-0.1f, _mulUV, vertices, colors, uv, 4 * 4, triangles, 3 * 6);
			CreatePicture1x1MeshPart(new Rect(rect.x + 320 + 40, rect.y, 300, 130), texRect2, color2, _depth-0.1f, _mulUV, vertices, colors, uv, 1 * 4, triangles, 0 * 6);
			CreatePicture1x1MeshPart(new Rect(rect.x + 480 - 45 + 85, rect.y + 60 - 135 * delta, 70, 27.8166f - 27.8166f * thirdIndicatorScale), texRect7, arrowColor1, _depth-0.1f, _mulUV, vertices, colors, uv, 6 * 4, triangles, 6 * 6);
			CreatePicture1x1MeshPart(new Rect(rect.x + 480 - 45 + 85, rect.y + 60 + 135 * 1 - 135 * delta, 70, 27.8166f), texRect8, Color.white, _depth-0.1f, _mulUV, vertices, colors, uv, 7 * 4, triangles, 7 * 6);
			CreatePicture1x1MeshPart(new Rect(rect.x + 480 - 45 + 85, rect.y + 270 - 75 * gg2, 70, 27.8166f * thirdIndicatorScale), texRect9, arrowColor3, _depth-0.1f, _mulUV, vertices, colors, uv, 8 * 4, triangles, 8 * 6);
			
			
			if(elementpur.gameObject.active == dd)
			{
				lables[1].gameObject.active = true;
				lables[2].gameObject.active = true;
				// Counts are shown only while elementpur is active.
				lables[1].SetText(armor.ToString());
				lables[2].SetText(health.ToString());
				
				arrows[0].gameObject.active = false;
				arrows[1].gameObject.active = false;
			}
			else
			{
				lables[1].gameObject.active = false;
				lables[2].gameObject.active = false;
				lables[1].SetText(string.Empty);
				lables[2].SetText(string.Empty);
				
				arrows[0].gameObject.active = false;
				arrows[1].gameObject.active = false;
			}
		}
		else if (elementOffset == 7) 
		{
			texRect7.x = 0;
			texRect7.y = 0f;
			texRect7.height = 0f;
			texRect7.width = 0f;
			
			texRect8.x = 0;
			texRect8.y = 0f;
			texRect8.height = 0f;
			texRect8.width = 0f;
			
			texRect9.x = 0;
			texRect9.y = 0f;
			texRect9.height = 0f;
			texRect9.width = 0f;
			
			CreatePicture1x1MeshPart(new Rect(rect.x + 480 - 45 + 85, rect.y + 60 - 135 * delta, 70, 27.8166f - 27.8166f * thirdIndicatorScale), texRect7, arrowColor1, _depth-0.1f, _mulUV, vertices, colors, uv, 6 * 4, triangles, 6 * 6);
			CreatePicture1x1MeshPart(new Rect(rect.x + 480 - 45 + 85, rect.y + 60 + 135 * 1 - 135 * delta, 70, 27.8166f), texRect8, Color.white, _depth-0.1f, _mulUV, vertices, colors, uv, 7 * 4, triangles, 7 * 6);
			CreatePicture1x1MeshPart(new Rect(rect.x + 480 - 45 + 85, rect.y + 270 - 75 * gg2, 70, 27.8166f * thirdIndicatorScale), texRect9, arrowColor3, _depth-0.1f, _mulUV, vertices, colors, uv, 8 * 4, triangles, 8 * 6);
			
			
			
			texRect1.x = 0f;
			texRect1.y = frameRect.y + frameRect.height * delta + frameRect.height * Mathf.Floor(elementFrame[checked((int)fff1)]);
			texRect1.height = frameRect.height * (1 - delta);
			// Fixed flags 13 and 30 set the colors of the two items here, whatever the row
			// position.
			if(_buy[13] == dd) color1 = Color.white; else color1 = vklg; 
			
			
			// The texture columns are swapped compared with offset 0.
			texRect2.x = 225.94f;
			texRect2.y = frameRect.y + frameRect.height * delta + frameRect.height * Mathf.Floor(elementFrame[checked((int)fff1)]);
			texRect2.height = frameRect.height * (1 - delta);
			
			if(_buy[30] == dd) color2 = Color.white; else color2 = vklg; 
			
			CreatePicture1x1MeshPart(new Rect(rect.x + 40, rect.y, 300, 130), texRect1, color1, _depth-0.1f, _mulUV, vertices, colors, uv, 4 * 4, triangles, 3 * 6);
			CreatePicture1x1MeshPart(new Rect(rect.x + 320 + 40, rect.y, 300, 130), texRect2, color2, _depth-0.1f, _mulUV, vertices, colors, uv, 1 * 4, triangles, 0 * 6);
			
			lables[1].gameObject.active = false;
			lables[2].gameObject.active = false;
			
			arrows[0].gameObject.active = false;
			arrows[1].gameObject.active = false;
		}
		
		// create mesh
		mesh.vertices = vertices;
		mesh.colors = colors;
		mesh.uv = uv;
		mesh.triangles = triangles;
	}
	
	public static void SetElementCountAndOffset(int elementID, int count, int offset)
	{
		// Packs count and offset into one negative value; e.g. count 3 and offset 7 give -308,
		// which SendMsg decodes back. The offset must stay below 100.
		amGUIElement._manager.SendMsg(elementID, -(count * 100 + offset) - 1);
	}

	public override void SendMsg(int elementID, int value)
	{
		if (elementID == this.elementID)
		{
			// Any message for this element cancels a running ease.
			deltaTime = 0;
			// A nonnegative value is an item index; subtracting elementOffset turns it into a row,
			// e.g. 9 with offset 6 selects row 3.
			if (value >= 0)
				_value = Mathf.Clamp(value - elementOffset, 0, elementCount - 1);
			else
			{
				// Decodes SetElementCountAndOffset: -(-308) - 1 = 307 gives offset 7 and count 3,
				// and the view goes back to row 0.
				elementOffset = (-value - 1) % 100;
				elementCount = (-value - 1) / 100;
				_value = 0;
			}
			UpdateMesh();
		}
		else
			base.SendMsg(elementID, value);
	}


	public override void Main() {}
}
