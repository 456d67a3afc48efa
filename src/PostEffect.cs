/*
 * A camera image effect that blits through the "Hidden/Desaturate" shader and passes intensity as
 * _k. The effect removes itself when image effects or the shader are unsupported, and it also
 * removes itself once its timed curve ends.
 */
using UnityEngine;
using System;

[Serializable]
public class PostEffect : MonoBehaviour {

	#region Public stuff

	public float intensity = 1;
	public float period = 2;

	#endregion

	#region Internal stuff

	float 		_time;
	protected Shader shader;
	protected Material m_Material;

	#endregion

	#region MonoBehaviour misc.

	void Start() {		
  		shader = Shader.Find("Hidden/Desaturate");
		_time = period;

		if (!SystemInfo.supportsImageEffects) Destroy(this);
		else if (!shader || !shader.isSupported) Destroy(this);
		else
		if (m_Material == null) {
			m_Material = new Material(shader);
			// HideAndDontSave keeps the material out of the scene, so OnDestroy has to destroy it.
			m_Material.hideFlags = HideFlags.HideAndDontSave;
		}
	}

	void OnDestroy() {
		if (m_Material) Destroy(m_Material);
	}

	void Update() {
		_time -= Time.deltaTime;
		
		// intensity falls as the cube of the remaining fraction over period; with period 2 it is
		// 0.125 at _time 1. After that it rises linearly from 0 to 1 over 0.5 s, and then the
		// component destroys itself.
		if (_time <= -0.5F) Destroy(this);
		else
		if (_time <= 0) intensity = -_time * 2;
		else intensity = Mathf.Pow(_time / period, 3);
	}

	#endregion

	#region Render code and other functions

	// Called by camera to apply image effect
	
	void OnRenderImage(RenderTexture source, RenderTexture destination) {
		m_Material.SetFloat("_k", intensity);
		Graphics.Blit(source, destination, m_Material);
	}

	public static void AddToAllCameras() {
		// The effect is attached only to the camera returned by Camera.main.
		Camera.main.gameObject.AddComponent(typeof(PostEffect));
	}

	#endregion

}
