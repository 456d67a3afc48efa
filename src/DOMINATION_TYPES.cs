/*
 * Serializable enum of two values; the first, being zero, is its default.
 */
using UnityEngine;
using System;

[Serializable]
public enum DOMINATION_TYPES
{
	DOM_INITIALL_VALUE, DOM_CONTROL_POINT
}
