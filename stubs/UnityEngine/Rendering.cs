// Stand-in for the Unity engine: cameras, renderers, meshes, materials, textures and sound. Nothing
// is drawn or played; the camera's projection is real so screen and world points agree.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float depth;
		public Color backgroundColor;

		public static Camera main {
			get {
				foreach (Object o in Engine.FindAll(typeof(Camera))) {
					Camera c = (Camera)o;
					if (c.enabled && c.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		float Aspect { get { return (float)Screen.width / Screen.height; } }
		// Half the view's height at distance z from the camera.
		float HalfHeight(float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(local.z);
			if (Mathf.Abs(h) < 1e-9f) h = 1e-9f;
			return new Vector3(Screen.width * 0.5f * (1 + local.x / (h * Aspect)), Screen.height * 0.5f * (1 + local.y / h), local.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float h = HalfHeight(position.z);
			Vector3 local = new Vector3((position.x / (Screen.width * 0.5f) - 1) * h * Aspect, (position.y / (Screen.height * 0.5f) - 1) * h, position.z);
			return transform.position + transform.rotation * local;
		}
		public Ray ScreenPointToRay(Vector3 position) {
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
			Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
			return new Ray(transform.position, far - transform.position);
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material[] materials = new Material[] { new Material((Shader)null) };
		bool ownMaterial;
		// The first read gives this renderer its own copy of the shared material, as the engine does.
		public Material material {
			get {
				if (!ownMaterial && materials[0] != null) materials[0] = new Material(materials[0]);
				ownMaterial = true;
				return materials[0];
			}
			set { materials[0] = value; ownMaterial = true; }
		}
		public Material sharedMaterial { get { return materials[0]; } set { materials[0] = value; ownMaterial = false; } }
	}

	public class MeshRenderer : Renderer {}

	public class MeshFilter : Component {
		public Mesh sharedMesh;
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public void Clear() {
			vertices = new Vector3[0];
			colors = new Color[0];
			uv = new Vector2[0];
			triangles = new int[0];
		}
		public void RecalculateBounds() {}
	}

	public class Shader : Object {
		public bool isSupported { get { return false; } }
		/// <summary>
		/// Any name gives a new shader in this stub, unlike Unity, which returns null for a shader
		/// it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Material(Shader shader) { this.shader = shader; }
		/// <summary>
		/// The copy leaves mainTextureOffset at zero, unlike Unity, which copies every property of
		/// the source.
		/// </summary>
		public Material(Material source) {
			shader = source.shader;
			mainTexture = source.mainTexture;
			color = source.color;
			name = source.name;
		}
		/// <summary>
		/// Ignores the property name and always sets the main offset, unlike Unity, which sets the
		/// offset of the named texture.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
		public void SetFloat(string propertyName, float value) {}
	}

	public class RenderTexture : Texture {}

	public static class Graphics {
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat) {}
	}

	public class TextAsset : Object {
		public string text = "";
	}

	public class AudioSource : Behaviour {
		public float volume = 1f;
		public void Play() {}
	}

	public static class Gizmos {
		public static Color color;
	}
}
