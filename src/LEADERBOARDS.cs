using UnityEngine;
using System;

[Serializable]
public enum LEADERBOARDS
{
	/// <summary>
	/// Index into PlayerProgressIronWars' leaderboard array.
	/// </summary>
	CAMPAIGN, MULTIPLAYER
}
