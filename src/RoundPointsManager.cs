using UnityEngine;

/// <summary>
/// Collects the level's path points when the level starts.
/// </summary>
[System.Serializable]
public class RoundPointsManager : MonoBehaviour
{
	public static PointScript[] roundPointList = new PointScript[0];

	public virtual void Awake()
	{
		roundPointList = (PointScript[])FindObjectsOfType(typeof(PointScript));
	}
}
