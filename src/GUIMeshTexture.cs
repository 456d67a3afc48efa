/*
 * While update is set and the game runs inside the editor, rebuilds each frame a one-quad mesh
 * that shows the textureRect pixel region of the material's main texture, tinted with color, at
 * PIXEL_SIZE world units per texture pixel.
 */
using UnityEngine;

[RequireComponent (typeof(MeshFilter))]
[RequireComponent (typeof(Renderer))]
[ExecuteInEditMode]
public class GUIMeshTexture : MonoBehaviour {
	
	public GUIMeshTexture() : base() {
	   this.color = Color.white;
	}
	
	public Rect textureRect;
	
	public Color color;
	
	public bool update;
	
	private void UpdateSettings() {
		//if not update - return
		if (! this.update) {
			return;
		}
		
		//prepare for update
		MeshFilter filter;
		filter = (MeshFilter) this.GetComponent(typeof(MeshFilter));
		
		//clear mesh
		var mesh = filter.sharedMesh;
		mesh = new Mesh();
		filter.sharedMesh = mesh;
		
		//prepare texture
		var texture = this.renderer.sharedMaterial.mainTexture;
		
		// Converts the pixel rectangle to 0..1 texture coordinates: a region 64 pixels wide on a
		// 512-pixel texture spans 0.125.
		var rect = new Rect(
			this.textureRect.x / texture.width,
			this.textureRect.y / texture.height,
			this.textureRect.width / texture.width,
			this.textureRect.height / texture.height );
		
		//generate mesh
		mesh.vertices = new Vector3[]{
			new Vector3( -this.textureRect.width, -this.textureRect.height, 0.0f ) * MainMenuCamera.PIXEL_SIZE / 2.0f,
			new Vector3( -this.textureRect.width,  this.textureRect.height, 0.0f ) * MainMenuCamera.PIXEL_SIZE / 2.0f,
			new Vector3(  this.textureRect.width,  this.textureRect.height, 0.0f ) * MainMenuCamera.PIXEL_SIZE / 2.0f,
			new Vector3(  this.textureRect.width, -this.textureRect.height, 0.0f ) * MainMenuCamera.PIXEL_SIZE / 2.0f,
		};
		
		mesh.colors = new Color[]{
			this.color,
			this.color,
			this.color,
			this.color,
		};
		
		// The 1 - y flip treats textureRect.y as counted from the texture's top: y 0 with height
		// 64 on a 512-pixel texture maps to v from 0.875 to 1.
		mesh.uv = new Vector2[]{
			new Vector2( rect.xMin, 1.0f - rect.yMax ),
			new Vector2( rect.xMin, 1.0f - rect.yMin ),
			new Vector2( rect.xMax, 1.0f - rect.yMin ),
			new Vector2( rect.xMax, 1.0f - rect.yMax ),
		};
		
		mesh.triangles = new int[]{
				0, 1, 2,
				2, 3, 0,
		};
	}
	
	public virtual void Start() {
	}
	
	public virtual void Update() {
		// Application.isEditor is also true in play mode inside the editor; in a build this never
		// regenerates the mesh.
		if (Application.isEditor && this.update) {
			this.UpdateSettings();
		}
	}
	
}
