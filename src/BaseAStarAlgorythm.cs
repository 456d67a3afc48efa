using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A* over RoundPointsManager's points, measured on the ground plane.
/// </summary>
[System.Serializable]
public class BaseAStarAlgorythm
{
	public static float DistanceIn2D(Vector3 a, Vector3 b)
	{
		return Vector2.Distance(new Vector2(a.x, a.z), new Vector2(b.x, b.z));
	}

	/// <summary>
	/// The index of the nearest point the bot can see from position, or of the nearest point at
	/// all when it sees none.
	/// </summary>
	public static int FindClosestPointToPosition(Vector3 position, BaseAI bot)
	{
		PointScript[] points = RoundPointsManager.roundPointList;
		int closest = -1, closestSeen = -1;
		float distance = Mathf.Infinity, distanceSeen = Mathf.Infinity;
		int mask = ~(1 << LayerMask.NameToLayer("bullet") | 1 << LayerMask.NameToLayer("oilspot") | 1 << LayerMask.NameToLayer("BallLayer") | 1 << LayerMask.NameToLayer("DieLayer"));
		for (int i = 0; i < points.Length; i++)
		{
			float d = DistanceIn2D(position, points[i].transform.position);
			if (d < distance)
			{
				distance = d;
				closest = i;
			}
			if (d < distanceSeen && !Blocked(position, points[i].transform.position, mask))
			{
				distanceSeen = d;
				closestSeen = i;
			}
		}
		return closestSeen >= 0 ? closestSeen : closest;
	}

	// Whether a solid collider stands between a and b: trigger colliders (the pick-ups on the
	// path points, the domination zones) are seen through, the line going on from inside them.
	static bool Blocked(Vector3 a, Vector3 b, int mask)
	{
		RaycastHit hit;
		while (Physics.Linecast(a, b, out hit, mask))
		{
			if (!hit.collider.isTrigger) return true;
			a = hit.point + (b - a).normalized * 0.01f;
		}
		return false;
	}

	/// <summary>
	/// Fills result with the shortest way from start to goal, both included; empty when goal
	/// can't be reached.
	/// </summary>
	public static void FindPath(PointScript start, PointScript goal, BaseAStarResult result)
	{
		result.pathList.Clear();
		if (!start || !goal) return;
		var cost = new Dictionary<PointScript, float>();
		var cameFrom = new Dictionary<PointScript, PointScript>();
		var open = new List<PointScript>();
		var closed = new HashSet<PointScript>();
		cost[start] = 0;
		open.Add(start);
		while (open.Count > 0)
		{
			PointScript current = open[0];
			foreach (PointScript p in open)
				if (cost[p] + DistanceIn2D(p.transform.position, goal.transform.position) < cost[current] + DistanceIn2D(current.transform.position, goal.transform.position))
					current = p;
			if (current == goal)
			{
				var path = new List<PointScript>();
				for (PointScript p = goal; p != start; p = cameFrom[p]) path.Add(p);
				path.Add(start);
				path.Reverse();
				foreach (PointScript p in path) result.pathList.Add(p);
				return;
			}
			open.Remove(current);
			closed.Add(current);
			foreach (PointScript next in current.connectedPoints)
			{
				if (!next || closed.Contains(next)) continue;
				float c = cost[current] + DistanceIn2D(current.transform.position, next.transform.position);
				float known;
				if (cost.TryGetValue(next, out known) && known <= c) continue;
				cost[next] = c;
				cameFrom[next] = current;
				if (!open.Contains(next)) open.Add(next);
			}
		}
	}
}
