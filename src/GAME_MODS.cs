using UnityEngine;
using System;

[Serializable]
public enum GAME_MODS
{
	/// <summary>
	/// Sent over the network as plain ints (DM=0, CAMPAIGN=3).
	/// </summary>
	DM, TDM, DOM, CAMPAIGN
}
