using UnityEngine;

/// <summary>
/// A waypoint of the level; bots note the nearest one when they start.
/// </summary>
[System.Serializable]
public class AutoWayPoint : MonoBehaviour
{
	public static AutoWayPoint FindClosest(Vector3 position)
	{
		AutoWayPoint closest = null;
		float distance = Mathf.Infinity;
		foreach (AutoWayPoint point in FindObjectsOfType(typeof(AutoWayPoint)))
		{
			float d = Vector3.Distance(position, point.transform.position);
			if (d < distance)
			{
				distance = d;
				closest = point;
			}
		}
		return closest;
	}
}
