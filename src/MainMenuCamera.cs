using UnityEngine;

/// <summary>
/// The measures of the 2D menu art: world units per texture pixel, and the smallest
/// orthographic size of its camera (half of the 640 pixel layout height).
/// </summary>
[System.Serializable]
public static class MainMenuCamera
{
	public static float PIXEL_SIZE = 0.01f;
	public static float MIN_CAMERA_SIZE = 3.2f;
}
