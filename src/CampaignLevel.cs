/*
 * Unity component holding a bonus prefab reference; its Main method does nothing.
 */
using UnityEngine;

[System.Serializable]
public class CampaignLevel : MonoBehaviour
{
	public GameObject bonusPrefab;
	
	public void Main () {}
}
