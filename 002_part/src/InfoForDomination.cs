using UnityEngine;

/// <summary>
/// The domination info of a ball in a game against bots, the offline twin of
/// NetInfoForDomination.
/// </summary>
[System.Serializable]
public class InfoForDomination : BaseInfoForDomination
{
	public override void Awake()
	{
		healthSystem = (BallHealthSystem)gameObject.GetComponent(typeof(BallHealthSystem));
		aiComponent = (AI)gameObject.GetComponent(typeof(AI));
	}

	public override UnityScript.Lang.Array GetMyPartners()
	{
		UnityScript.Lang.Array result = new UnityScript.Lang.Array();
		AIManager aiManager = (AIManager)FindObjectOfType(typeof(AIManager));
		foreach (Transform partner in aiManager.getTargetsObjectsForTeam(healthSystem.teamNumber))
			result.Add(partner.GetComponent(typeof(InfoForDomination)));
		return result;
	}
}
