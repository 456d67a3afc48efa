/*
 * Keeps the display in whichever landscape side the device is held, turns off keyboard portrait
 * autorotation at start, and resets the camera field of view to 72 every physics step.
 */
using UnityEngine;
using System;

[Serializable]
public class RotateScreen : MonoBehaviour
{
	public RotateScreen()
	{
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
	}

	public virtual void FixedUpdate()
	{
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
		{
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
		camera.fieldOfView = 72;
	}
}
