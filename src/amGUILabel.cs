using UnityEngine;

/// <summary>
/// A line or block of text from a fixed-width bitmap font: 16 by 16 glyph cells of the material
/// texture, one cell per character code. The text starts at rect's top left; it is kept so the
/// screen can be read back.
/// </summary>
[System.Serializable]
public class amGUILabel : amGUIElement
{
	public int height = 24;
	public Color color = Color.white;
	public string text = string.Empty;
	[HideInInspector] public bool alignRight;

	private Mesh _mesh;

	public override void Init(amGUIManager manager, Vector2 leftUpPosition, float depth, int layer)
	{
		base.Init(manager, leftUpPosition, depth, layer);
		_mesh = new Mesh();
		SetMesh(_mesh);
		UpdateMesh();
	}

	public void SetText(string text)
	{
		SetText(text, color, true);
	}

	/// <summary>
	/// multiline false shows line breaks as spaces.
	/// </summary>
	public void SetText(string text, Color color, bool multiline)
	{
		this.text = multiline ? text : text.Replace('\n', ' ');
		this.color = color;
		alignRight = false;
		UpdateMesh();
	}

	public void SetTextRight(string text, Color color)
	{
		this.text = text;
		this.color = color;
		alignRight = true;
		UpdateMesh();
	}

	/// <summary>
	/// Every vertex has the label's colour, so only the colours change.
	/// </summary>
	public void SetColor(Color color)
	{
		this.color = color;
		if (_mesh == null) return;
		var colors = _mesh.colors;
		for (int i = 0; i < colors.Length; i++) colors[i] = color;
		_mesh.colors = colors;
	}

	float CharWidth { get { return height * 0.5f; } }

	/// <summary>
	/// Half the width of the widest line, in layout pixels.
	/// </summary>
	public float GetCenterX()
	{
		int longest = 0;
		foreach (var line in text.Split('\n')) longest = Mathf.Max(longest, line.Length);
		return longest * CharWidth * 0.5f;
	}

	public override void UpdateMesh()
	{
		if (_mesh == null) return;
		int count = text.Replace("\n", string.Empty).Length;
		var vertices = new Vector3[count * 4];
		var colors = new Color[count * 4];
		var uv = new Vector2[count * 4];
		var triangles = new int[count * 6];
		var cell = new Vector2(1.0f / _mulUV.x / 16, 1.0f / _mulUV.y / 16);
		var lines = text.Split('\n');
		int n = 0;
		for (int row = 0; row < lines.Length; row++)
		{
			float left = alignRight ? rect.x - lines[row].Length * CharWidth : rect.x;
			for (int i = 0; i < lines[row].Length; i++, n++)
			{
				int code = lines[row][i] & 255;
				CreatePicture1x1MeshPart(new Rect(left + i * CharWidth, rect.y + row * height, CharWidth, height),
					new Rect(code % 16 * cell.x, code / 16 * cell.y, cell.x, cell.y), color, _depth, _mulUV,
					vertices, colors, uv, n * 4, triangles, n * 6);
			}
		}
		_mesh.Clear();
		_mesh.vertices = vertices;
		_mesh.colors = colors;
		_mesh.uv = uv;
		_mesh.triangles = triangles;
	}
}
