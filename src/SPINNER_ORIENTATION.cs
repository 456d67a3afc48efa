/*
 * Serializable enum whose only value, VERTICAL, is zero and the default.
 */
using UnityEngine;
using System;

[Serializable]
public enum SPINNER_ORIENTATION
{
	VERTICAL
}
