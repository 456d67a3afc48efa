/*
 * Plays a sequence of splash textures, each centred and scaled to fit the screen, with a fade-in,
 * a hold and a fade-out. After the last texture it destroys itself and loads sceneName. A touch
 * skips ahead within the current texture.
 */
using UnityEngine;
using System;


[Serializable]
public class AndroidLoader : MonoBehaviour {
	public float displayTime = 2.0F;
	public float fadeTime = 1.0F;
	public float minFadeTime = 0.5F;
	public string sceneName;

	public Texture2D[] _splashTextures = new Texture2D[3];

	float _time = 1.0F;
	int _currentTexture = -1;
	float _aspect;
	private bool _canShow = true;
	private bool _clickFlag;

	void Awake() {
		// With _time starting at fadeTime, the first texture set by Start shows only the fade-out
		// phase.
		_time = fadeTime;
		_aspect = 1.0F * Screen.width / Screen.height;
		SwitchToFullScreen();
	}
	protected virtual void SwitchToFullScreen() {}
	void Start() {
		PlayerPrefs.SetInt("ConnectAppstore", 0);
		SetNextTexture();
	}

	void Update() {
		if (!_canShow) return;

		if (_clickFlag) Click();

		_time -= Time.deltaTime;
		InputUpdate(Time.deltaTime);
		
		if (_time <= 0) {
			// Each texture then gets a full cycle of 2*fadeTime+displayTime. Alpha ramps from 0 to
			// 0.5, holds, then falls to 0. With fade 1 and display 2 the cycle lasts 4 s, and at
			// _time 3.5 alpha is 0.25.
			_time = fadeTime * 2 + displayTime;
			SetNextTexture();
		}
		if (_time > fadeTime + displayTime) guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5F * (fadeTime * 2 + displayTime - _time) / fadeTime);
		else if (_time > fadeTime) guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		else guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5F * _time / fadeTime);
	}

	#region Working with texture and click

	private void SetNextTexture() {
		++_currentTexture;
		if (_currentTexture >= _splashTextures.Length) {
			LoadApplication();
		} else {
			Texture2D texture = _splashTextures[_currentTexture];
			// Null entries are skipped recursively. Running past the end of the array loads the
			// scene instead.
			if (!texture) {
				SetNextTexture();
				return;
			}
			guiTexture.texture = texture;
			float textureAspect = 1.0F * texture.width/texture.height;
			float width = 0, height = 0;
			// A texture wider than the screen's aspect is fitted by width, and a narrower one by
			// height; neither is scaled above its native size. On an 800x480 screen a 1024x512
			// texture becomes 800x400.
			if (textureAspect >= _aspect) {
				width = Mathf.Min(Screen.width, texture.width);
				height = 1.0F * width/texture.width * texture.height;
			} else {
				height = Mathf.Min(Screen.height, texture.height);
				width = 1.0F * height / texture.height * texture.width;
			}

			guiTexture.pixelInset = new Rect(-width * 0.5F, -height * 0.5F, width, height);
			guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.0f);
		}
		_clickFlag = false;
	}

	private void LoadApplication() {
		for ( int i = 0; i < _splashTextures.Length; i++) _splashTextures[i] = null;
		_splashTextures = null;
    // Clearing _canShow makes Update return early for any frame that runs before the destroy takes
    // effect.
    gameObject.active = _canShow = false;
		Destroy(gameObject);
		Application.LoadLevel(sceneName);
	}

	#endregion

	private void Click() {
		// Clicks are ignored for the first minFadeTime of each cycle. During fade-in, _time jumps
		// to the mirrored point in the fade-out with the same alpha: with fade 1 and display 2,
		// 3.7 becomes 0.3. During the hold it jumps to the start of the fade-out. During the
		// fade-out the flag stays set.
		if (_time <= fadeTime * 2 + displayTime - minFadeTime) {
			if (_time > fadeTime + displayTime) {
				_time = fadeTime * 2 + displayTime - _time;
				_clickFlag = false;
			} else
			if (_time > fadeTime) {
				_time = fadeTime;
				_clickFlag = false;
			}
		}
	}

	private void InputUpdate(float deltaTime) {
		int touchCount = Input.touchCount;
		for (int i = 0; i < touchCount; ++i) if (Input.GetTouch(i).phase == TouchPhase.Began) _clickFlag = true;
	}
}
