/*
 * Draws an in-game HUD as one Unity mesh: eight weapon slots with ammo and charge strips along the
 * top, health and armor digit panels, a minutes-and-seconds timer, and two value bars with
 * three-digit counters. Init sets the non-iPad inset, builds every vertex, color, UV and triangle
 * in InitMesh, then Reset loads owned guns and ammo from PlayerPrefs. The setters write into those
 * shared arrays and raise _mustRedraw. Render slides weapon slots in or out and pushes the arrays
 * to the mesh only when that flag is set. Press maps a touch in the top strip to a slot and
 * switches the player's weapon.
 */
using UnityEngine;

[System.Serializable]
public class GameElements : amGUIElement 
{
	/// <summary>
	/// Tint for the selected weapon slot and for the frames; inactiveColor draws unselected slots
	/// at half alpha.
	/// </summary>
	public Color     activeColor   = Color.white;
	public Color     inactiveColor = new Color(1.0f, 1.0f, 1.0f, 0.5f);
	/// <summary>
	/// Raw per-slot counts and charge levels read from PlayerPrefs; SetWeaponAndAmmoPosition turns
	/// the counts into the 0..1 _ammo fractions, and slot 0 has no ammo key.
	/// </summary>
	public int[]	 weaponsAmmo = new int[8];
	public int[]	 weaponsCharge = new int[8];
	private int      _currentWeapon;
	/// <summary>
	/// Cached values start at -1 so the first SetTime, SetHealth, SetArmor or bar call (Init passes
	/// 0) is not skipped by the unchanged-value check.
	/// </summary>
	private int      _time         = -1;
	private bool[]   _isWeapon   = new bool [8];
	/// <summary>
	/// Slide progress per slot: 1 is fully shown, 0 is 64 pixels above that, and Reset sets -1 so
	/// Render snaps unowned slots to 0.
	/// </summary>
	private float[]  _weaponPosition = new float[8];
	private float[]  _ammo = new float[8];
	private int      _health       = -1;
	private int      _armor        = -1;
	private int      _leftValue    = -1;
	private int      _rightValue   = -1;
	/// <summary>
	/// Team 1 keeps left and right bar calls on their own side; any other value swaps them.
	/// </summary>
	private int      _team         =  1;
	private WeaponScript playerWeapon;
	private bool     _mustRedraw   = true;
	public static GameElements @object;
	/// <summary>
	/// Horizontal inset used in the layout when not on iPad; corrUV shifts the weapon icon texture
	/// column for the same case.
	/// </summary>
	public int corr = 0;
	private int corrUV = 0;
	/// <summary>
	/// These four arrays form the single HUD mesh: 248 vertices and 450 indices, where a plain quad
	/// takes 4 vertices and 6 indices and a 1x3 strip takes 8 vertices and 18 indices, so each
	/// element owns a fixed offset.
	/// </summary>
	private Mesh      _mesh;
	private Vector3[] _vertices;
	private Color[]   _colors;
	private Vector2[] _uv;
	private int[]     _triangles;
	
	/// <summary>
	/// Clears all slots, selects slot 0, then selects each gun whose GUN_ flag is 1 in order, so
	/// every such slot is marked owned and the last owned gun ends up current.
	/// </summary>
	public override void Reset()
	{
		var gun1 = PlayerPrefs.GetInt("GUN_minigun");
		var gun2 = PlayerPrefs.GetInt("GUN_shotgun");
		var gun3 = PlayerPrefs.GetInt("GUN_grenade");
		var gun4 = PlayerPrefs.GetInt("GUN_rocket");
		var gun5 = PlayerPrefs.GetInt("GUN_acid");
		var gun6 = PlayerPrefs.GetInt("GUN_gravy");
		var gun7 = PlayerPrefs.GetInt("GUN_plasma");
		
		// Position -1 lets Render snap these slots to 0 instead of sliding them.
		for(var weaponNumber = 0; weaponNumber < 8; weaponNumber++)
		{
			
				_isWeapon[weaponNumber] = false;
				_weaponPosition[weaponNumber] = -1;
				_ammo[weaponNumber] =  0;
		}
		weaponsAmmo[1] =  PlayerPrefs.GetInt("update_minigun");
		weaponsAmmo[2] =  PlayerPrefs.GetInt("update_shotgun");
		weaponsAmmo[3] =  PlayerPrefs.GetInt("update_grenade");
		weaponsAmmo[4] =  PlayerPrefs.GetInt("update_rocket");
		weaponsAmmo[5] =  PlayerPrefs.GetInt("update_acid");
		weaponsAmmo[6] =  PlayerPrefs.GetInt("update_gravy");
		weaponsAmmo[7] =  PlayerPrefs.GetInt("update_plasma");
		
		weaponsCharge[0] = 4;
		
		SelectWeapon(0);
		
		if (gun1 == 1) SelectWeapon(1);
		if (gun2 == 1) SelectWeapon(2);
		if (gun3 == 1) SelectWeapon(3);
		if (gun4 == 1) SelectWeapon(4);
		if (gun5 == 1) SelectWeapon(5);
		if (gun6 == 1) SelectWeapon(6);
		if (gun7 == 1) SelectWeapon(7);
		
		// Counts become fractions by dividing by a per-slot scale; for example 100 in
		// update_minigun gives 100 / 200 = 0.5.
		if(weaponsAmmo[0] > 0)
			_ammo[0] = 1.0f;
		else
			_ammo[0] = 1;
		if(weaponsAmmo[1] > 0) {
			_ammo[1] =  1.0f * weaponsAmmo[1] / 200;

		} else
			_ammo[1] =  0;
		if(weaponsAmmo[2] > 0) {
			_ammo[2] =  1.0f * weaponsAmmo[2] / 30;
		} else
			_ammo[2] =  0;
		if(weaponsAmmo[3]  >0) {
			_ammo[3] =  1.0f * weaponsAmmo[3] / 20;
		} else
			_ammo[3] =  0;
		if(weaponsAmmo[4]  >0) {
			_ammo[4] =  1.0f * weaponsAmmo[4] / 15;
		} else
			_ammo[4] =  0;
		if(weaponsAmmo[5]  >0) {
			_ammo[5] =  1.0f * weaponsAmmo[5] / 30;
		} else
			_ammo[5] =  0;
		if(weaponsAmmo[6]  >0) {
			_ammo[6] =  1.0f * weaponsAmmo[6] / 30;
		} else
			_ammo[6] =  0;
		if(weaponsAmmo[7]  >0) {
			_ammo[7] =  1.0f * weaponsAmmo[7] / 1;
		} else
			_ammo[7] =  0;
	}
	
	/// <summary>
	/// Out-of-range types are ignored; ownership is only ever added here, never cleared.
	/// </summary>
	public override void SelectWeapon(int type )
	{
		if (type < 0 || type > 7)
			return;
		audio.Play();
		
		_currentWeapon = type;
		for(var i = 0; i < 8; i++)
		{
			// Icon quads start at vertex 4 * slot, so only the chosen slot gets activeColor.
			SetColorQuad(0 + (i * 4), i == _currentWeapon? activeColor: inactiveColor);
			_isWeapon[i] |= i == _currentWeapon;
		}
		_mustRedraw = true;
	}
	
	/// <summary>
	/// Marks a slot owned and makes it current; Render then slides it into view.
	/// </summary>
	public override void DropWeapon(int weaponType)
	{
		if (weaponType < 0 || weaponType > 7)
			return;
		
		_isWeapon[weaponType] = true;
		_mustRedraw = true;
		SelectWeapon(weaponType);
	}
	
	/// <summary>
	/// The passed percent is drawn at once because SetWeaponAndAmmoPosition reads _ammo[type]
	/// before recomputing the array from weaponsAmmo.
	/// </summary>
	public override void SetAmmo(int type, float percent)
	{
		if (type < 0 || type > 7) return;
		
		_ammo[type] = percent;
		SetWeaponAndAmmoPosition(type);
		
		_mustRedraw = true;
	}
	
	public override void SetHealth(int value)
	{
		if (value == _health) return;
		_health = value;

		// Digits are written right to left from the ones place: 57 puts 7 in slot 112, 5 in 108
		// and 0 in 104, and only the last three digits show.
		for (var i = 2; i >= 0; i--)
		{
			var digit = value % 10;
			// Digit glyphs are stacked down the texture at x 418, 24 pixels apart.
			SetUVQuad(_uv, 104 + i * 4, new Rect(418, digit * 24, 24, 24), _mulUV);
			value /= 10;
		}
		
		// The overlay at vertex 100 fades from red to green: 25 gives (1, 0.5, 0), 50 gives (1, 1,
		// 0), 100 gives (0, 1, 0).
		Color _col = (_health <= 50)? 
			new Color(1.0f, _health* 0.02f, 0.0f, 1.0f): 
				new Color((2.0f - _health* 0.02f), 1.0f, 0.0f, 1.0f);
		SetColorQuad(100, _col);
		_mustRedraw = true;
	}
	
	public override void SetArmor(int value)
	{
		if (value == _armor) return;
		_armor = value;

		// Same right-to-left digit layout as health, written into slots 120 to 128.
		for (var i = 2; i >= 0; i--)
		{
			var digit = value % 10;
			SetUVQuad(_uv, 120 + i * 4, new Rect(418, digit * 24, 24, 24), _mulUV);
			value /= 10;
		}
		_mustRedraw = true;
	}
	
	/// <summary>
	/// Vertices 132 to 187 cover both bar frames, their digit counters and both thin strips; alpha
	/// 0 hides them without touching geometry.
	/// </summary>
	public override void HideBars()
	{
		for (var i = 132; i < 188; i++)
			_colors[i] = new Color(0, 0, 0, 0);
		_mustRedraw = true;
	}
	
	public override void UnhideBars()
	{
		for (var i = 132; i < 188; i++)
			_colors[i] = Color.white;
		_mustRedraw = true;
	}
	
	public override void SetRealyLeftBar( int value, float percent)
	{
		// Writes three 30-pixel digits into slots 140 to 148, then moves the four vertices from
		// 156 to x = 10 + corr + (360 - corr) * percent; with corr 32 and percent 0.5 that is 206.
		for (var i = 2; i >= 0; i--)
		{
			var digit = value % 10;
			SetUVQuad(_uv, 140 + i * 4, new Rect(388, digit * 30, 30, 30), _mulUV);
			value /= 10;
		}
		SetVerticesQuad(_vertices, 152 + 4, new Rect(10 + corr+ (360 - corr) * percent, 66, 2, 7), _depth - 0.1f);
	}
	
	public override void SetRealyRightBar( int value, float percent)
	{
		// Mirror of the left side: digits go into slots 168 to 176 and the four vertices from 180
		// move to 1012 - corr - (360 - corr) * percent, so a larger percent moves them further
		// left.
		for (var i = 2; i >= 0; i--)
		{
			var digit = value % 10;
			SetUVQuad(_uv, 168 + i * 4, new Rect(388, digit * 30, 30, 30), _mulUV);
			value /= 10;
		}
		SetVerticesQuad(_vertices, 168 + 12, new Rect(1012 - corr -(360 - corr) * percent, 66, 2, 7), _depth - 0.1f);
	}
	
	public override void SetLeftBar( int value, float percent)
	{
		// Only a new value redraws, so a changed percent with the same value is ignored; percent
		// is clamped to 0..1 before placing the vertices.
		if (value == _leftValue) return;
		percent  = Mathf.Clamp(percent, 0.0f, 1.0f);
		_leftValue = value;
		
		// When _team is not 1 the left value is drawn on the right-hand bar.
		if (_team == 1)
			SetRealyLeftBar(value, percent);
		else
			SetRealyRightBar(value, percent);
				
		_mustRedraw = true;
	}
	
	public override void SetRightBar( int value, float percent)
	{
		// Same as SetLeftBar with the sides swapped for a team other than 1.
		if (value == _rightValue) return;
		percent = Mathf.Clamp(percent, 0.0f, 1.0f);
		_rightValue = value;
		if (_team == 1)
			SetRealyRightBar(value, percent);
		else
			SetRealyLeftBar(value, percent);
		
		_mustRedraw = true;
	}
	
	public override void SetTime(float value) { SetTime(value, true); }
	
	public override void SetTime(float value, bool changeColorFlag)
	{
		// Only whole-second changes redraw: 125.7 and 125.2 both floor to 125.
		if (Mathf.Floor(value) == _time) return;
		_time = (int)Mathf.Floor(value);
		// 125 splits into minutes 2, shown as 0 and 2, and seconds 5, shown as 0 and 5; each glyph
		// sits 36 pixels per digit down the column at x 352.
		var i0 = (_time / 60);
		SetUVQuad(_uv, 196 + 0, new Rect(352, 36 * (i0 / 10), 36, 36), _mulUV);
		SetUVQuad(_uv, 196 + 4, new Rect(352, 36 * (i0 % 10), 36, 36), _mulUV);
		var i1 = (_time % 60);
		SetUVQuad(_uv, 204 + 0, new Rect(352, 36 * (i1 / 10), 36, 36), _mulUV);
		SetUVQuad(_uv, 204 + 4, new Rect(352, 36 * (i1 % 10), 36, 36), _mulUV);
		
		_mustRedraw = true;
		
		if (changeColorFlag)
		{
			Color color;
			// The thresholds use the unfloored value and apply only when the second changes: below
			// 15 red, below 60 yellow, otherwise white.
			if (value < 15) 
				color = Color.red;
			else if (value < 60)
				color = Color.yellow;
			else
				color = Color.white;
			for (var i = 0; i < 4; i++)
			{
				// Offsets 196 to 208 are the four digits; 212 is the separator quad.
				SetColorQuad(196 + i * 4, color);
				SetColorQuad(212, color);
			}
		}
	}
	
	public override void ChangeTeam(int team)
	{
		// Reflects the eight vertices of each bar frame so x becomes 10.24 - x; this runs only on
		// an actual team change, since a second reflection restores the original.
		if (team != _team)
		{
			for (var i = 0; i < 8; i++)
			{
				
				_vertices[132 + i].x = 10.24f - _vertices[132 + i].x ;
				_vertices[160 + i].x = 10.24f - _vertices[160 + i].x ;
			}
		}
		_team = team;
		_mustRedraw = true;
	}
	
	public override void Init(amGUIManager manager, Vector2 leftUpPosition, float depth, int layer)
	{
		
		// Non-iPad screens get the 32-pixel inset and the shifted icon column; this must come
		// before InitMesh, which bakes corr into the layout.
		if(!amGUIManager.iPad) {
			corr = 32;	
			corrUV = 442;
		}
		
		// Static handle to the most recently initialized instance.
		@object = this;
		
		base.Init(manager, leftUpPosition, depth, layer);
		
		// InitMesh reads _manager.materialList[materialID] for the texture size, and the setters
		// below write into the arrays it allocates, so they must follow it.
		InitMesh();
		
		SetHealth(0);
		SetArmor(0);
		SetLeftBar(0, 0);
		SetRightBar(0, 0);
		
		// Volume is zeroed before Reset, so the SelectWeapon calls it makes play at volume 0.
		audio.volume = 0;
		
		Reset();
	}
	
	public override amGUIElement Press(int fingerId, Vector2 position) 
	{
		position = ConvertPosition(position);
		position.y += amGUIManager.SCREEN_HEIGHT * amGUIManager.iPhoneMul;
		// The touch strip spans y 0 to 62 and x 110 to 918 on iPad, or 142 to 886 with corr 32.
		Rect min;
		if(amGUIManager.iPad)
			min = new Rect(110, 0,  808, 62);
		else
			min = new Rect(110 +corr, 0,  808-2*corr, 62);
		
		if (min.Contains(position))
		{
			int n;
			// Slots are 101 wide on iPad and 93 otherwise; Rect.Contains excludes the right edge,
			// so n stays within 0..7, e.g. iPad x 320 gives floor(210 / 101) = 2.
			if(amGUIManager.iPad)
				n = (int)Mathf.Floor((position.x - (min.x))/101);
			else
				n = (int)Mathf.Floor((position.x - (min.x))/93);
			// Only owned slots respond; the weapon script is found by tag once and cached, and it
			// receives the slot number plus one.
			if (_isWeapon[n]) 
			{
				SelectWeapon(n);
				if (playerWeapon == null) playerWeapon = (WeaponScript)GameObject.FindWithTag("PlayerWeapon").GetComponent(typeof(WeaponScript));
				if (playerWeapon != null)
					playerWeapon.changeWeaponTo(n+1);
			}
		}
		return null;
	}
	
	public override void Render(float deltaTime)
	{

		// Owned slots slide in and unowned slots slide out at 4 units per second, so a full slide
		// takes 0.25 seconds; an unowned slot at -1 is snapped to 0.
		for (var i = 0; i < 8; i++)
		{
			if (_isWeapon[i] && _weaponPosition[i] < 1.0f)
			{
				_weaponPosition[i] = Mathf.Min(_weaponPosition[i] + deltaTime * 4, 1.0f);
				SetWeaponAndAmmoPosition(i);
				_mustRedraw = true;
			}
			else if (!_isWeapon[i] && _weaponPosition[i] > 0)
			{
				_weaponPosition[i] = Mathf.Max(_weaponPosition[i] - deltaTime * 4, 0.0f);
				SetWeaponAndAmmoPosition(i);
				_mustRedraw = true;
			}
			else if (_weaponPosition[i] < 0)
			{
				_weaponPosition[i] = 0;
				SetWeaponAndAmmoPosition(i);
				_mustRedraw = true;
			}
		}

		// Arrays are pushed to the mesh only when a change raised _mustRedraw, and the flag is
		// then cleared.
		if (_mustRedraw)
		{
			_mustRedraw = false;
			_mesh.vertices = _vertices;
			_mesh.colors = _colors;
			_mesh.uv = _uv;
			_mesh.triangles = _triangles;
			_mesh.RecalculateBounds();
		}
	}
	
	/// <summary>
	/// A quad is four consecutive vertices, so one color fills all four.
	/// </summary>
	private void SetColorQuad(int offset, Color color)
	{
		_colors[offset + 0] = _colors[offset + 1] = _colors[offset + 2] = _colors[offset + 3] = color;
	}
	
	private void InitMesh()
	{
		// _mulUV converts texture pixel rectangles into 0..1 UV coordinates for every later
		// SetUVQuad and CreatePicture call.
		Texture texture = _manager.materialList[materialID].mainTexture;
		_mulUV =  new  Vector2(1.0f / texture.width, 1.0f / texture.height);
		
		_mesh      = new Mesh();
		_vertices  = new Vector3[248];
		_colors    = new Color [248];
		_uv        = new Vector2[248];
		_triangles = new int   [450];
		
		int i = 0;
		// Weapon icons use vertices 0 to 31, ammo strips 32 to 95 and charge marks 216 to 247, all
		// written by SetWeaponAndAmmoPosition.
		for (i = 0; i < 8; i++) SetWeaponAndAmmoPosition(i);
		
		// Health panel: frame at 96, colored overlay at 100 and three digits at 104 to 115; armor
		// follows with its frame at 116 and digits at 120 to 131.
		CreatePicture1x1MeshPart(new Rect(-5+corr, -4, 120, 64), new Rect(232,   0, 120, 64), activeColor, _depth,        _mulUV, _vertices, _colors, _uv,  96, _triangles, 192);
		CreatePicture1x1MeshPart(new Rect(-5+corr, -4, 120, 64), new Rect(232,  64, 120, 64), Color.green, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 100, _triangles, 198);
		for (i = 0; i < 3; i++) CreatePicture1x1MeshPart(new Rect(45 + 18 * i + corr, 16, 24, 24), new Rect(418, 0, 24, 24), Color.white, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 104+4*i, _triangles, 204 + 6 * i);
		
		CreatePicture1x1MeshPart(new Rect(909-corr, -4, 120, 64), new Rect(232, 128, 120, 64), activeColor, _depth,        _mulUV, _vertices, _colors, _uv, 116, _triangles, 222);
		for (i = 0; i < 3; i++) CreatePicture1x1MeshPart(new Rect(917 + 18 * i-corr, 16, 24, 24), new Rect(418, 0, 24, 24), Color.white, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 120+4*i, _triangles, 228 + 6 * i);

		
		// Timer frame at 188, minute digits at 196 and 200, second digits at 204 and 208,
		// separator at 212.
		CreatePicture1x3MeshPart(new Rect(426, 54, 172, 70), new Rect(232, 332, 102, 70), Color.white, _depth, _mulUV, _vertices, _colors, _uv, 188, _triangles, 354);
		for (i = 0; i < 2; i++) 
		{
			CreatePicture1x1MeshPart(new Rect(442 + 30 * i, 70, 36, 36), new Rect(352, 0, 36, 36), Color.white, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 196 + 4 * i, _triangles, 372 + 6 * i);
			CreatePicture1x1MeshPart(new Rect(516 + 30 * i, 70, 36, 36), new Rect(352, 0, 36, 36), Color.white, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 204 + 4 * i, _triangles, 384 + 6 * i);
		}
		CreatePicture1x1MeshPart(new Rect(494, 70, 36, 36), new Rect(352, 360, 36, 36), Color.white, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 212, _triangles, 396);
		
		// Left bar: frame at 132, digits at 140 to 151 and thin strip at 152 to 159; the right bar
		// uses 160, 168 and 180 the same way.
		CreatePicture1x3MeshPart(new Rect(-4+corr, 54, 438-corr, 70), new Rect(232, 192, 102, 70), Color.white, _depth, _mulUV, _vertices, _colors, _uv, 132, _triangles, 246, -26);             // left health bar
		for (i = 0; i < 3; i++) CreatePicture1x1MeshPart(new Rect(298 + 24 * i, 82, 30, 30), new Rect(388, 0, 30, 30), Color.white, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 140 + 4 * i, _triangles, 264 + 6 * i);
		CreatePicture1x3MeshPart(new Rect(8+corr, 66, 364-corr, 7), new Rect(248, 466, 4, 7), Color.white, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 152, _triangles, 300);
		CreatePicture1x3MeshPart(new Rect(590, 54, 438-corr, 70), new Rect(232, 262, 102, 70), Color.white, _depth, _mulUV, _vertices, _colors, _uv, 160, _triangles, 282, 26);            // right health bar
		for (i = 0; i < 3; i++) CreatePicture1x1MeshPart(new Rect(650 + 24 * i, 82, 30, 30), new Rect(388, 0, 30, 30), Color.white, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 168 + 4 * i, _triangles, 318 + 6 * i);
		CreatePicture1x3MeshPart(new Rect(652, 66, 364-corr, 7), new Rect(248, 466, 4, 7), Color.white, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 180, _triangles, 336);  

		SetMesh(_mesh);
		_mustRedraw = true;
	}

	/// <summary>
	/// Re-reads ammo counts on each call and takes a gun's charge from its charge_ key only when
	/// its GUN_ flag is 1, otherwise 0; it does not redraw by itself.
	/// </summary>
	public override void Update(){
		var gun1 = PlayerPrefs.GetInt("GUN_minigun");
		var gun2 = PlayerPrefs.GetInt("GUN_shotgun");
		var gun3 = PlayerPrefs.GetInt("GUN_grenade");
		var gun4 = PlayerPrefs.GetInt("GUN_rocket");
		var gun5 = PlayerPrefs.GetInt("GUN_acid");
		var gun6 = PlayerPrefs.GetInt("GUN_gravy");
		var gun7 = PlayerPrefs.GetInt("GUN_plasma");
		weaponsAmmo[1] =  PlayerPrefs.GetInt("update_minigun");
		weaponsAmmo[2] =  PlayerPrefs.GetInt("update_shotgun");
		weaponsAmmo[3] =  PlayerPrefs.GetInt("update_grenade");
		weaponsAmmo[4] =  PlayerPrefs.GetInt("update_rocket");
		weaponsAmmo[5] =  PlayerPrefs.GetInt("update_acid");
		weaponsAmmo[6] =  PlayerPrefs.GetInt("update_gravy");
		weaponsAmmo[7] =  PlayerPrefs.GetInt("update_plasma");
		weaponsCharge[0] = 5;
		if(gun1 == 1)
			weaponsCharge[1] =  PlayerPrefs.GetInt("charge_minigun");
		else weaponsCharge[1] = 0;
		if(gun2 == 1)
			weaponsCharge[2] =  PlayerPrefs.GetInt("charge_shotgun");
		else weaponsCharge[2] = 0;
		if(gun3 == 1)
			weaponsCharge[3] =  PlayerPrefs.GetInt("charge_grenade");
		else weaponsCharge[3] = 0;
		if(gun4 == 1)
			weaponsCharge[4] =  PlayerPrefs.GetInt("charge_rocket");
		else weaponsCharge[4] = 0;
		if(gun5 == 1)
			weaponsCharge[5] =  PlayerPrefs.GetInt("charge_acid");
		else weaponsCharge[5] = 0;
		if(gun6 == 1)
			weaponsCharge[6] =  PlayerPrefs.GetInt("charge_gravy");
		else weaponsCharge[6] = 0;
		if(gun7 == 1)
			weaponsCharge[7] =  PlayerPrefs.GetInt("charge_plasma");
		else weaponsCharge[7] = 0;
		
	}	
	
	/// <summary>
	/// Rebuilds one slot's icon, ammo strip and charge marks at its slide position; amm and fl are
	/// read before _ammo is recomputed from weaponsAmmo.
	/// </summary>
	private void SetWeaponAndAmmoPosition(int type)
	{
		float amm = _ammo[type];
		float fl = _weaponPosition[type];
		if(weaponsAmmo[0] > 0)
			_ammo[0] = 1.0f;
		else
			_ammo[0] = 1;
		if(weaponsAmmo[1] > 0) {
			_ammo[1] =  1.0f * weaponsAmmo[1] / 200;

		} else
			_ammo[1] =  0;
		if(weaponsAmmo[2] > 0) {
			_ammo[2] =  1.0f * weaponsAmmo[2] / 30;
		} else
			_ammo[2] =  0;
		if(weaponsAmmo[3]  >0) {
			_ammo[3] =  1.0f * weaponsAmmo[3] / 20;
		} else
			_ammo[3] =  0;
		if(weaponsAmmo[4]  >0) {
			_ammo[4] =  1.0f * weaponsAmmo[4] / 15;
		} else
			_ammo[4] =  0;
		if(weaponsAmmo[5]  >0) {
			_ammo[5] =  1.0f * weaponsAmmo[5] / 30;
		} else
			_ammo[5] =  0;
		if(weaponsAmmo[6]  >0) {
			_ammo[6] =  1.0f * weaponsAmmo[6] / 30;
		} else
			_ammo[6] =  0;
		if(weaponsAmmo[7]  >0) {
			_ammo[7] =  1.0f * weaponsAmmo[7] / 1;
		} else
			_ammo[7] =  0;
		
		if(amGUIManager.iPad) {
			// The icon sits 64 * (1 - fl) above its rest position, e.g. 32 pixels at fl 0.5; its
			// texture row is 64 * slot, and its column is 0 when empty and 116 otherwise.
			CreatePicture1x1MeshPart(new Rect(101 + 101 * type, -4 - 64 * (1.0f - fl), 116, 64), new Rect(amm <= 0? 0 : 116, 64 * type, 116, 64), type != _currentWeapon? inactiveColor: activeColor, _depth, _mulUV, _vertices, _colors, _uv, 0 + 4 * type, _triangles, 0 + 6 * type);
			// Ammo strip width is 16 + 60 * amm, so 0.5 gives 46; an empty slot gets a fully
			// transparent color.
			CreatePicture1x3MeshPart(new Rect(101 + 101 * type + 20, 42 - 64 * (1.0f - fl), 16 + 60 * amm, 12), new Rect(232, 466, 16, 12),  amm <= 0? new Color(0.0f,0.0f,0.0f,0.0f) : activeColor, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 32 + 8 * type, _triangles, 48 + 18 * type);
			// Charge marks are 13 pixels wide per charge level and sample 14 texture pixels per
			// level.
			for(var i = 0; i < type; i++) CreatePicture1x1MeshPart(new Rect(106 + 101 * type + 20, -4 + 10 * (2.0f - fl), 13 * weaponsCharge[type], 4), new Rect(23, 10, 14 * weaponsCharge[type], 6), Color.white, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 216+4*type, _triangles, 402 + 6 * type);
			
		}else{
		// Off iPad the slots start at x 128 and are 93 pixels apart, the icon texture column is
		// offset by corrUV, and the ammo strip grows 51 pixels per unit of amm.
		CreatePicture1x1MeshPart(new Rect(128 + 93 * type, -64 * (1.0f - fl), 116, 64), new Rect(corrUV+(amm <= 0? 0 : 116), 64 * type, 116, 64), type != _currentWeapon? inactiveColor: activeColor, _depth, _mulUV, _vertices, _colors, _uv, 0 + 4 * type, _triangles, 0 + 6 * type);
		CreatePicture1x3MeshPart(new Rect(128 + 93 * type + 24, 42 - 64 * (1.0f - fl), 16 + 51 * amm, 12), new Rect(232, 478, 16, 12),  amm <= 0? new Color(0.0f,0.0f,0.0f,0.0f) : activeColor, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 32 + 8 * type, _triangles, 48 + 18 * type);
		weaponsCharge[0] = 5;
		for(var i = 0; i < type; i++) CreatePicture1x1MeshPart(new Rect(132 + 93 * type + 24, -4 + 14 * (2.0f - fl), 12  * weaponsCharge[type], 4), new Rect(23, 10, 14 * weaponsCharge[type], 6), Color.white, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 216+4*type, _triangles, 402 + 6 * type);
		}
		
	}
	public override void Main () {}
}
