using UnityEngine;

/// <summary>
/// The level's sound and effect prefabs, which the scripts instantiate where a thing happens.
/// </summary>
[System.Serializable]
public class SoundManager : MonoBehaviour
{
	public GameObject taranDisappearing;
	public GameObject invulDisappearing;
	public GameObject quadDisappearing;
	public GameObject dieSound;
	// One per weapon, pistol first.
	public GameObject[] shotsSounds = new GameObject[8];
	public GameObject missionFinishSound;
	public GameObject plasmaExplosion;
	public GameObject inTeleport;
	public GameObject outTeleport;
	public GameObject dominationTakingComplete;
	public GameObject netPlayerConnect;
}
