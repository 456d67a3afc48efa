using UnityEngine;

/// <summary>
/// The main menu's listener for games announced on the LAN.
/// </summary>
[System.Serializable]
public class LookForServer : MonoBehaviour
{
	public virtual void closeClient()
	{
	}
}
