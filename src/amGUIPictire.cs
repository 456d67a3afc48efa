/*
 * Draws one textured quad as an element: Init does the base element setup, then builds a sprite
 * mesh from pictureRect, color and rect and hands it to SetMesh. SetUV and SetColor store their
 * value and, once that mesh exists, rewrite its UVs or its four vertex colors in place.
 */
using UnityEngine;

/// <summary>
/// One picture: the texture rect pictureRect drawn over rect.
/// </summary>
[System.Serializable]
public class amGUIPictire : amGUIElement
{
	public Rect pictureRect;
	public Color color = Color.white;

	private Mesh _mesh;

	public virtual void Init(amGUIManager manager, Vector2 leftUpPosition, int layer)
	{
		Init(manager, leftUpPosition, _depth, layer);
	}

	public override void Init(amGUIManager manager, Vector2 leftUpPosition, float depth, int layer)
	{
		base.Init(manager, leftUpPosition, depth, layer);
		_mesh = CreateSpriteMesh(pictureRect, color, _depth, rect);
		SetMesh(_mesh);
	}

	public virtual void SetupValues(float time, int itemID) {}

	public void SetUV(Rect pictureRect)
	{
		this.pictureRect = pictureRect;
		if (_mesh == null) return;
		var uv = new Vector2[4];
		SetUVQuad(uv, 0, pictureRect, _mulUV);
		_mesh.uv = uv;
	}

	public void SetColor(Color color)
	{
		this.color = color;
		if (_mesh != null) _mesh.colors = new Color[] { color, color, color, color };
	}
}
