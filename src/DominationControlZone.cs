/*
 * Tells units which domination point's zone they stand in. When a Player- or Enemy-tagged collider
 * enters, its domination info component gets controlPoint set to this zone's dominationPoint, and
 * on exit controlPoint is set to null. Network games use NetInfoForDomination, others use
 * InfoForDomination.
 */
using UnityEngine;

[System.Serializable]
public class DominationControlZone   : MonoBehaviour {
	
	//asociated domination point which created this control zone
	public DominationPoint dominationPoint;
	

	//domination triggerss reaction
	public virtual void OnTriggerEnter(Collider hit)
	{ 
		if (hit.tag == "Player" || hit.tag == "Enemy")
		{
			if (NetworkOptions.isNetworkGame)
			{
				NetInfoForDomination infoDomination = (NetInfoForDomination) hit.gameObject.GetComponent(typeof(NetInfoForDomination));
				infoDomination.controlPoint = dominationPoint;
			}
			else
			{

				InfoForDomination infoDomination = (InfoForDomination) hit.gameObject.GetComponent(typeof(InfoForDomination));
				infoDomination.controlPoint = dominationPoint;		
			}
		}
	}
	

	//domination trigger exit
	public virtual void OnTriggerExit(Collider hit)
	{ 
		// The field is cleared whichever point it held, so leaving this zone resets it even if
		// another zone had set it since.
		if (hit.tag == "Player" || hit.tag == "Enemy")
		{
			if (NetworkOptions.isNetworkGame)
			{
				NetInfoForDomination infoDomination = (NetInfoForDomination) hit.gameObject.GetComponent(typeof(NetInfoForDomination));
				infoDomination.controlPoint = null;
			}
			else
			{
				InfoForDomination infoDomination = (InfoForDomination) hit.gameObject.GetComponent(typeof(InfoForDomination));
				infoDomination.controlPoint = null;
			}
		}
	}
}
