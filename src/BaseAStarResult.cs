using UnityEngine;

/// <summary>
/// A path found by BaseAStarAlgorythm: the points to walk through, first one first.
/// </summary>
[System.Serializable]
public class BaseAStarResult
{
	public UnityScript.Lang.Array pathList = new UnityScript.Lang.Array();
}
