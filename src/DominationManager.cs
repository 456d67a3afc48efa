using UnityEngine;

[System.Serializable]
public class DominationManager : MonoBehaviour {

	// static points array
	public static DominationPoint[] dominationPoints;
	
	//speed of points for destroy and min skill variables
	public float pointsSpeedFromOne;
	
	//team points
	public float redTeamPoints;
	public float blueTeamPoints;
	
	//ships C
	public static float k1 = 100;
	public static float k2 = 40;
	public static float k3 = 30;
	public static float k4 = 60;
	public static float k5 = 20;
	public static float k6 = 30;
	public static float k7 = 25;
	public static float k8 = 0.4f;
	
	public static float k9 = 60;

	//make decision rate efect how often AI would make decision
	public static float MakeDecisionRate = 1.0f;
	
	//start for dominaion
	public DominationManager()
	{
		// With value 1, each fully owned point gives its team 1 point per second.
		pointsSpeedFromOne = 1.0f;		
	}
	
	public virtual void Start()
	{
		// take all points
		dominationPoints = (DominationPoint []) FindObjectsOfType(typeof(DominationPoint));	
		
		// set start points
		redTeamPoints  = 0;
		blueTeamPoints = 0;
		
		if (NetworkOptions.isNetworkGame)
		{
			if (Network.isServer)
			{
				// In network games only the server scores and pushes totals to clients once a
				// second.
				InvokeRepeating("SendPointsToClients", 1.0f, 1.0f);		
				InvokeRepeating("UpdatePoints", 1.0f, 0.5f);
			}
		} else
			InvokeRepeating("UpdatePoints", 1.0f, 0.5f);
	}
	
	
	public virtual void UpdatePoints()
	{
		if (NetworkOptions.inWarmUp) return;
		
		foreach(DominationPoint point in dominationPoints)
		{
			// Only fully captured points score: owning of exactly -1 for blue, 1 for red. Each
			// call adds 0.5 * pointsSpeedFromOne, and the repeat runs twice a second.
			if (point.owning == -1)
				blueTeamPoints += 0.5f * pointsSpeedFromOne;
			else if (point.owning == 1)
				redTeamPoints  += 0.5f * pointsSpeedFromOne;	
		}	
	}
	
	public virtual void SendPointsToClients()
	{
		networkView.RPC("RPCSetPointsTo", RPCMode.All, redTeamPoints, blueTeamPoints);
	}
	
	[RPC]
	public virtual void RPCSetPointsTo(float _redTP, float _blueTP)
	{
		// RPCMode.All also runs on the server, which already holds the real totals.
		if (Network.isServer) return;
		redTeamPoints  = _redTP;
		blueTeamPoints = _blueTP;
	}
}
