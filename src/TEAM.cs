using UnityEngine;
using System;

[Serializable]
public enum TEAM
{
	/// <summary>
	/// Team 0: getTargetsObjectsForTeam returns every ball, not just the opposing team.
	/// </summary>
	FOR_WIN = 0
}
