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
}
