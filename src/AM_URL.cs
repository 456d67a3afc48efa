using UnityEngine;

/// <summary>
/// Opens a web address outside the game.
/// </summary>
[System.Serializable]
public static class AM_URL
{
	public static void OpenURL(string url)
	{
		Application.OpenURL(url);
	}
}
