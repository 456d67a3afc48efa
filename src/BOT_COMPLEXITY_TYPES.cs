/*
 * Three bot difficulty levels; BaseAI lets only a hurt HARD_BOT retreat.
 */
using UnityEngine;
using System;

[Serializable]
public enum BOT_COMPLEXITY_TYPES
{
	/// <summary>
	/// BaseAIManager.GetNextComplexity returns EASY_BOT unless a subclass overrides it.
	/// </summary>
	EASY_BOT, MEDIUM_BOT, HARD_BOT
}
