/*
 * Fades a coloured GUI-texture overlay out over 2.5 seconds after Show.
 */
using UnityEngine;
using System;

[Serializable]
public class Blood : MonoBehaviour {

	private float _time;

	void Awake() {
		Destroy(gameObject);
	}

	public static void Show(Color color) {
		Blood blood = (Blood)FindObjectOfType(typeof(Blood));
		blood._time = 2.5F;
		blood.guiTexture.enabled = true;
		blood.enabled = true;
		blood.guiTexture.color = color;
	}

	void Update () {
		_time -= Time.deltaTime;
		
		if (_time <= 0) {
			guiTexture.enabled = false;
			enabled = false;
		}
		
		// sqrt(_time*0.4) gives alpha 1 at 2.5 s and 0.5 at 0.625 s.
		float alpha = Mathf.Sqrt(_time * 0.4F);
		guiTexture.color = new Color() {r = guiTexture.color.r, g = guiTexture.color.g, b = guiTexture.color.b, a = alpha};
	}
}
