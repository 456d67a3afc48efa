using UnityEngine;

/// <summary>
/// Base of the mesh GUI. An element draws one mesh on the GUI camera's layer and takes touches
/// in its rect. rect is in layout pixels (screen pixels times iPhoneMul) with y growing down,
/// and mesh vertices are (x * PIXEL_SIZE, -y * PIXEL_SIZE). A plain element is a container: it
/// hands Init, Press, Render and SendMsg on to the elements below it.
/// </summary>
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
[System.Serializable]
public class amGUIElement : MonoBehaviour
{
	public int elementID;
	public int materialID;
	public Rect rect;

	public static amGUIManager _manager;

	[HideInInspector] public float _depth;
	[HideInInspector] public Vector2 _mulUV;
	[HideInInspector] public Vector3 _leftUpPosition;

	/// <summary>
	/// The nearest elements below a transform: a child holding an element stops the search there.
	/// </summary>
	public static amGUIElement[] ChildElements(Transform parent)
	{
		var found = new System.Collections.Generic.List<amGUIElement>();
		foreach (Transform child in parent)
		{
			var element = (amGUIElement)child.GetComponent(typeof(amGUIElement));
			if (element) found.Add(element);
			else found.AddRange(ChildElements(child));
		}
		return found.ToArray();
	}

	public virtual void Init(amGUIManager manager, Vector2 leftUpPosition, float depth, int layer)
	{
		_depth = depth;
		_leftUpPosition = leftUpPosition;
		gameObject.layer = layer;
		if (manager.materialList != null && materialID < manager.materialList.Length)
		{
			var material = manager.materialList[materialID];
			renderer.sharedMaterial = material;
			// Texture pixels to UV units, for the elements that draw from the texture.
			if (material && material.mainTexture)
				_mulUV = new Vector2(1.0f / material.mainTexture.width, 1.0f / material.mainTexture.height);
		}
		foreach (var child in ChildElements(transform))
			child.Init(manager, leftUpPosition, depth - 0.1f, layer);
	}

	/// <summary>
	/// Returns the element that takes the finger, or null. A container asks its active children.
	/// </summary>
	public virtual amGUIElement Press(int fingerId, Vector2 position)
	{
		return PressChildren(transform, fingerId, position);
	}

	/// <summary>
	/// The first active element below parent that takes the finger, or null.
	/// </summary>
	public static amGUIElement PressChildren(Transform parent, int fingerId, Vector2 position)
	{
		foreach (var child in ChildElements(parent))
		{
			if (!child.gameObject.active) continue;
			var taken = child.Press(fingerId, position);
			if (taken) return taken;
		}
		return null;
	}

	public virtual bool Move(Vector2 position, Vector2 startPosition)
	{
		return false;
	}

	public virtual void Release(Vector2 position, Vector2 startPosition, Vector2 speed)
	{
	}

	public virtual void Render(float deltaTime)
	{
		RenderChildren(transform, deltaTime);
	}

	// Renders the active elements below parent.
	public static void RenderChildren(Transform parent, float deltaTime)
	{
		foreach (var child in ChildElements(parent))
			if (child.gameObject.active) child.Render(deltaTime);
	}

	public virtual void SendMsg(int elementID, int value)
	{
		SendMsgChildren(transform, elementID, value);
	}

	// Hands the message to every element below parent, shown or not.
	public static void SendMsgChildren(Transform parent, int elementID, int value)
	{
		foreach (var child in ChildElements(parent))
			child.SendMsg(elementID, value);
	}

	public virtual void UpdateMesh() {}
	public virtual void UpdateArrows() {}
	public virtual void setWorkingTo(bool working) {}
	public virtual void Bank(int types, int boxbank) {}
	public virtual void Start() {}
	public virtual void OnEnable() {}
	public virtual void Update() {}
	public virtual void Reset() {}
	public virtual void Main() {}

	// The HUD's entries (GameElements); other elements ignore them.
	public virtual void SelectWeapon(int type) {}
	public virtual void DropWeapon(int type) {}
	public virtual void SetAmmo(int type, float value) {}
	public virtual void SetHealth(int value) {}
	public virtual void SetArmor(int value) {}
	public virtual void HideBars() {}
	public virtual void UnhideBars() {}
	public virtual void SetRealyLeftBar(int value, float percent) {}
	public virtual void SetRealyRightBar(int value, float percent) {}
	public virtual void SetLeftBar(int value, float percent) {}
	public virtual void SetRightBar(int value, float percent) {}
	public virtual void SetTime(float time) {}
	public virtual void SetTime(float time, bool isRed) {}
	public virtual void ChangeTeam(int team) {}

	/// <summary>
	/// Turns a screen point (pixels, y down from the top) into layout pixels around the screen
	/// centre, less this element's position on the GUI camera.
	/// </summary>
	public Vector2 ConvertPosition(Vector2 position)
	{
		Vector3 local = _manager.transform.InverseTransformPoint(transform.position) / amGUIManager.PIXEL_SIZE;
		return new Vector2((position.x - amGUIManager.SCREEN_WIDTH * 0.5f) * amGUIManager.iPhoneMul - local.x,
		                   (position.y - amGUIManager.SCREEN_HEIGHT * 0.5f) * amGUIManager.iPhoneMul - local.y);
	}

	public void SetMesh(Mesh mesh)
	{
		((MeshFilter)GetComponent(typeof(MeshFilter))).sharedMesh = mesh;
	}

	/// <summary>
	/// One quad over rect showing the texture rect tex (texture pixels, scaled by _mulUV).
	/// </summary>
	public Mesh CreateSpriteMesh(Rect tex, Color color, float depth, Rect rect)
	{
		var vertices = new Vector3[4];
		var colors = new Color[4];
		var uv = new Vector2[4];
		var triangles = new int[6];
		CreatePicture1x1MeshPart(rect, tex, color, depth, _mulUV, vertices, colors, uv, 0, triangles, 0);
		var mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.colors = colors;
		mesh.uv = uv;
		mesh.triangles = triangles;
		mesh.RecalculateBounds();
		return mesh;
	}

	// Quads keep the order left-bottom, left-top, right-top, right-bottom.
	public static void SetVerticesQuad(Vector3[] vertices, int offset, Rect rect, float depth)
	{
		vertices[offset + 0] = new Vector3(rect.xMin * amGUIManager.PIXEL_SIZE, -rect.yMax * amGUIManager.PIXEL_SIZE, depth);
		vertices[offset + 1] = new Vector3(rect.xMin * amGUIManager.PIXEL_SIZE, -rect.yMin * amGUIManager.PIXEL_SIZE, depth);
		vertices[offset + 2] = new Vector3(rect.xMax * amGUIManager.PIXEL_SIZE, -rect.yMin * amGUIManager.PIXEL_SIZE, depth);
		vertices[offset + 3] = new Vector3(rect.xMax * amGUIManager.PIXEL_SIZE, -rect.yMax * amGUIManager.PIXEL_SIZE, depth);
	}

	public static void SetUVQuad(Vector2[] uv, int offset, Rect tex, Vector2 mulUV)
	{
		float xMin = tex.xMin * mulUV.x, xMax = tex.xMax * mulUV.x;
		float yMin = tex.yMin * mulUV.y, yMax = tex.yMax * mulUV.y;
		uv[offset + 0] = new Vector2(xMin, 1 - yMax);
		uv[offset + 1] = new Vector2(xMin, 1 - yMin);
		uv[offset + 2] = new Vector2(xMax, 1 - yMin);
		uv[offset + 3] = new Vector2(xMax, 1 - yMax);
	}

	static void SetQuadTriangles(int[] triangles, int triangleOffset, int a, int b, int c, int d)
	{
		triangles[triangleOffset + 0] = a;
		triangles[triangleOffset + 1] = b;
		triangles[triangleOffset + 2] = c;
		triangles[triangleOffset + 3] = c;
		triangles[triangleOffset + 4] = d;
		triangles[triangleOffset + 5] = a;
	}

	/// <summary>
	/// One quad: 4 vertices from vertexOffset and 6 indices from triangleOffset.
	/// </summary>
	public static void CreatePicture1x1MeshPart(Rect rect, Rect tex, Color color, float depth, Vector2 mulUV,
		Vector3[] vertices, Color[] colors, Vector2[] uv, int vertexOffset, int[] triangles, int triangleOffset)
	{
		SetVerticesQuad(vertices, vertexOffset, rect, depth);
		SetUVQuad(uv, vertexOffset, tex, mulUV);
		for (int i = 0; i < 4; i++) colors[vertexOffset + i] = color;
		SetQuadTriangles(triangles, triangleOffset, vertexOffset, vertexOffset + 1, vertexOffset + 2, vertexOffset + 3);
	}

	public static void CreatePicture1x3MeshPart(Rect rect, Rect tex, Color color, float depth, Vector2 mulUV,
		Vector3[] vertices, Color[] colors, Vector2[] uv, int vertexOffset, int[] triangles, int triangleOffset)
	{
		CreatePicture1x3MeshPart(rect, tex, color, depth, mulUV, vertices, colors, uv, vertexOffset, triangles, triangleOffset, 0);
	}

	/// <summary>
	/// A strip of three quads: the texture's left and right halves at their own width and its
	/// middle column stretched between them, the seam moved by centerOffset pixels. 8 vertices and
	/// 18 indices.
	/// </summary>
	public static void CreatePicture1x3MeshPart(Rect rect, Rect tex, Color color, float depth, Vector2 mulUV,
		Vector3[] vertices, Color[] colors, Vector2[] uv, int vertexOffset, int[] triangles, int triangleOffset, int centerOffset)
	{
		float[] x = { rect.xMin, rect.xMin + tex.width * 0.5f + centerOffset, rect.xMax - tex.width * 0.5f + centerOffset, rect.xMax };
		float middle = (tex.xMin + tex.width * 0.5f) * mulUV.x;
		float[] u = { tex.xMin * mulUV.x, middle, middle, tex.xMax * mulUV.x };
		for (int i = 0; i < 4; i++)
		{
			vertices[vertexOffset + 2 * i] = new Vector3(x[i] * amGUIManager.PIXEL_SIZE, -rect.yMax * amGUIManager.PIXEL_SIZE, depth);
			vertices[vertexOffset + 2 * i + 1] = new Vector3(x[i] * amGUIManager.PIXEL_SIZE, -rect.yMin * amGUIManager.PIXEL_SIZE, depth);
			uv[vertexOffset + 2 * i] = new Vector2(u[i], 1 - tex.yMax * mulUV.y);
			uv[vertexOffset + 2 * i + 1] = new Vector2(u[i], 1 - tex.yMin * mulUV.y);
			colors[vertexOffset + 2 * i] = colors[vertexOffset + 2 * i + 1] = color;
		}
		for (int i = 0; i < 3; i++)
		{
			int v = vertexOffset + 2 * i;
			SetQuadTriangles(triangles, triangleOffset + 6 * i, v, v + 1, v + 3, v + 2);
		}
	}

	/// <summary>
	/// A panel of nine quads: the texture's corners at their own size, its middle row and column
	/// stretched. 16 vertices and 54 indices.
	/// </summary>
	public static void CreatePicture9x9MeshPart(Rect rect, Rect tex, Color color, float depth, Vector2 mulUV,
		Vector3[] vertices, Color[] colors, Vector2[] uv, int vertexOffset, int[] triangles, int triangleOffset)
	{
		float[] x = { rect.xMin, rect.xMin + tex.width * 0.5f, rect.xMax - tex.width * 0.5f, rect.xMax };
		float[] y = { rect.yMin, rect.yMin + tex.height * 0.5f, rect.yMax - tex.height * 0.5f, rect.yMax };
		float[] u = { tex.xMin * mulUV.x, (tex.xMin + tex.width * 0.5f) * mulUV.x, (tex.xMin + tex.width * 0.5f) * mulUV.x, tex.xMax * mulUV.x };
		float[] v = { tex.yMin * mulUV.y, (tex.yMin + tex.height * 0.5f) * mulUV.y, (tex.yMin + tex.height * 0.5f) * mulUV.y, tex.yMax * mulUV.y };
		for (int row = 0; row < 4; row++)
		{
			for (int column = 0; column < 4; column++)
			{
				int i = vertexOffset + row * 4 + column;
				vertices[i] = new Vector3(x[column] * amGUIManager.PIXEL_SIZE, -y[row] * amGUIManager.PIXEL_SIZE, depth);
				uv[i] = new Vector2(u[column], 1 - v[row]);
				colors[i] = color;
			}
		}
		for (int row = 0; row < 3; row++)
		{
			for (int column = 0; column < 3; column++)
			{
				int i = vertexOffset + row * 4 + column;
				SetQuadTriangles(triangles, triangleOffset + (row * 3 + column) * 6, i + 4, i, i + 1, i + 5);
			}
		}
	}
}
