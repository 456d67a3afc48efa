/*
 * Serializable enum with a single value, OFFLINE, which is zero.
 */
using UnityEngine;
using System;

[Serializable]
public enum PLAYER_PROGRESS_STATE
{
	OFFLINE
}
