using UnityEngine;

/// <summary>
/// A point of the level's path graph. Bots walk from point to point along connectedPoints;
/// a slot may be empty.
/// </summary>
[System.Serializable]
public class PointScript : MonoBehaviour
{
	public PointScript[] connectedPoints = new PointScript[0];
}
