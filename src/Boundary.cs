using UnityEngine;

/// <summary>
/// The screen rectangle a joystick keeps its graphic inside.
/// </summary>
[System.Serializable]
public class Boundary
{
}
