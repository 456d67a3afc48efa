using UnityEngine;

/// <summary>
/// The joystick size chosen with the options slider ("JoystickResize", 0 to 1, default 0.5).
/// Joysticks divide their graphic by COEF, so a larger setting gives larger joysticks.
/// </summary>
[System.Serializable]
public static class JoystickResize
{
	public static float COEF
	{
		get { return 1.5f - PlayerPrefs.GetFloat("JoystickResize", 0.5f); }
	}
}
