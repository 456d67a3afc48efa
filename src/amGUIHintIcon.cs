using UnityEngine;

/// <summary>
/// The campaign hint picture: icon n is cell n of a grid of pictureRect-sized cells, iconColumns
/// to a row.
/// </summary>
[System.Serializable]
public class amGUIHintIcon : amGUIPictire
{
	public int iconColumns = 8;

	public void SetIcon(int iconId)
	{
		SetUV(new Rect(iconId % iconColumns * pictureRect.width, iconId / iconColumns * pictureRect.height, pictureRect.width, pictureRect.height));
	}
}
