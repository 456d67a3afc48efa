/*
 * Serializable enum whose only value, HORISONTAL, is zero and the default.
 */
using UnityEngine;
using System;

[Serializable]
public enum SLIDER_ORIENTATION
{
	HORISONTAL
}
