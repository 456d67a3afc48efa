/*
 * Domination data for a bot, with its health system, NetAI and network manager cached in Awake.
 * GetMyPartners must therefore run after Awake.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[System.Serializable]
public class NetInfoForDomination : BaseInfoForDomination
{
	private NetworkManager NM;

	public NetInfoForDomination() {}

	public override void Awake()
	{
		healthSystem = (BallHealthSystem)gameObject.GetComponent(typeof(BallHealthSystem));
		aiComponent = (NetAI)gameObject.GetComponent(typeof(NetAI));
		NM = (NetworkManager)UnityEngine.Object.FindObjectOfType(typeof(NetworkManager));
	}

	public override UnityScript.Lang.Array GetMyPartners()
	{
		UnityScript.Lang.Array result = new UnityScript.Lang.Array();
		GameObject[] myPartners = NM.getTargetsObjectsForTeam(healthSystem.teamNumber);
		foreach (GameObject partnerObject in myPartners)
		{
			// Each team object's NetInfoForDomination is added to the result.
			NetInfoForDomination netInfoForDomination = (NetInfoForDomination)partnerObject.GetComponent(typeof(NetInfoForDomination));
			result.Add(netInfoForDomination);
		}
		return result;
	}

	public override void Main() {}
}
