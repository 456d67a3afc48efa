/*
 * Tracks every networked ball with its frag count and place, and derives the local player's score
 * and place for the HUD. UpdateAllBalls registers balls by network view ID; IncreaseFragsFor
 * broadcasts a frag change so each machine runs RPCIncreaseFragsFor against its own AllBalls list.
 * That handler keeps AllBalls sorted by frags, descending, by moving the changed entry. It then
 * ranks the list, per team in team modes, and sets myFrags, maxFrags, myPlace and maxPlace with
 * fragsUpdated raised. RPCSetFrags overwrites the same fields directly.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class NetCommonDatas : MonoBehaviour
{
	public bool fragsUpdated = false;

	/// <summary>
	/// Set by RPCIncreaseFragsFor or RPCSetFrags; in team deathmatch it holds the blue team's
	/// total, not a single ball's count.
	/// </summary>
	public int maxFrags = 0;
	public int preMaxFrags = 0;
	public int myFrags = 0;

	public int myPlace = 1;
	public int maxPlace = 1;

	/// <summary>
	/// Holds PlayerInformation entries ordered by frags, highest first, which SetPlacesForArray
	/// depends on.
	/// </summary>
	public Array AllBalls;

	public virtual void  Awake ()
	{
		AllBalls = new Array();
		preMaxFrags = 0;
		maxFrags = 0;
		myFrags = 0;
		myPlace = 1;
		maxPlace = 1;
	}

public virtual void UpdateAllBalls (GameObject[] warBalls)
{
	// Existing entries are searched in a snapshot taken before any additions; new entries are
	// appended to AllBalls and no entry is ever removed.
	Array curBalls = new Array(AllBalls);

	foreach (GameObject warBall in warBalls) 
	{
		NetworkViewID viewID = warBall.networkView.viewID;

		bool newBall = true;
		foreach(PlayerInformation ball in curBalls)
		{
			if (ball.networkViewID == viewID) {
				newBall = false;
				break;
			}
		}

		if (newBall) {
			BallHealthSystem bhs = (BallHealthSystem)warBall.GetComponent(typeof(BallHealthSystem));
			// A ball counts as a player only when its tag is exactly "Player"; other balls are
			// tracked but skipped when the local score is derived.
			PlayerInformation newball = new PlayerInformation(viewID, (warBall.tag=="Player"), bhs);
			AllBalls.Add(newball);
		}
	}
}

public virtual int GetTeamNumberOfPlayerWithNetViewID (NetworkViewID playerViewID)
{
	foreach (PlayerInformation pInfo in AllBalls)
		if (pInfo.networkViewID == playerViewID)
			return pInfo.healthSystem.teamNumber;

	Debug.Log ("Don't find player with ID " + playerViewID + " in GetTeamNumberOfPlayerWithNetViewID()");
	// An unknown view ID yields team 0, which matches neither team value used elsewhere (1 and
	// -1).
	return 0;
}

/// <summary>
/// Dense ranking over a list already sorted by frags: ties share a place and the next distinct
/// count takes the following number, so frags 5,3,3,1 give places 1,2,2,3.
/// </summary>
public virtual void SetPlacesForArray (Array ballsArray)
{
	int i;
	
	// An empty team list is left untouched.
	if (ballsArray.length == 0) return;
	PlayerInformation curBall = (PlayerInformation)ballsArray[0];
	curBall.place = 1;
	
	for (i=1; i<ballsArray.length; i++) {
		curBall = (PlayerInformation)ballsArray[i];
		PlayerInformation preCurBall = (PlayerInformation)ballsArray[i-1];
		if (preCurBall.frags == curBall.frags)
			curBall.place = preCurBall.place;
		else curBall.place = preCurBall.place + 1;
	}
	
	Debug.Log ("After setting places in SetPlacesForArray");
	for (i=0; i<ballsArray.length; i++) {
		curBall = (PlayerInformation)ballsArray[i];
		Debug.Log (i + " : " + curBall.place);
	}	
}

public virtual void IncreaseFragsFor (NetworkViewID ballViewID, bool orDecrease)
{
	Debug.Log ("In IncreaseFragsFor");
	// RPCMode.All includes the sender, so the local copy is updated through the same handler as
	// every remote one.
	networkView.RPC ("RPCIncreaseFragsFor", RPCMode.All, ballViewID, orDecrease);	
}


[RPC]
public virtual void RPCIncreaseFragsFor (NetworkViewID ballViewID, bool orDecrease)
{
	Debug.Log ("IN RPCIncreaseFragsFor, AllBalls.length = " + AllBalls.length + " ballViewID=" + ballViewID);
	PlayerInformation curBall = null;
	PlayerInformation preCurBall = null;

	int i;
	for (i=0; i<AllBalls.length; i++) {
		curBall = (PlayerInformation)AllBalls[i];
		if (curBall.networkViewID == ballViewID) {
			//can sort
			if (orDecrease == false)
			{
				Debug.Log ("In RPCIncreaseFragsFor find ball and increase");
				curBall.frags ++;
				int j;
				// Moves the raised entry toward index 0 while its predecessor has fewer frags,
				// e.g. frags 5,3,3 with the last raised to 4 becomes 5,4,3 after one swap and
				// stops at the 5.
				for (j=i-1; j>=0; j--) {
					curBall = (PlayerInformation)AllBalls[j+1];
					preCurBall = (PlayerInformation)AllBalls[j];		
					if (preCurBall.frags < curBall.frags) {
						PlayerInformation rememberData = new PlayerInformation(curBall.networkViewID, curBall.isPlayer, curBall.healthSystem);
						rememberData.frags = curBall.frags;
						rememberData.place = curBall.place;
					
						AllBalls[j+1] = preCurBall;
						AllBalls[j] = rememberData;
					}
					else break;
				}
			}
			else {
				// Frags never drop below zero.
				curBall.frags = Mathf.Max (0, curBall.frags - 1);
				int j;
				// Mirrors the increase case, moving the lowered entry toward the end while its
				// successor has more frags.
				for (j=i+1; j<AllBalls.length; j++) {
					curBall = (PlayerInformation)AllBalls[j-1];
					preCurBall = (PlayerInformation)AllBalls[j];		
					if (preCurBall.frags > curBall.frags) {
						PlayerInformation rememberData = new PlayerInformation(curBall.networkViewID, curBall.isPlayer, curBall.healthSystem);
						rememberData.frags = curBall.frags;
						rememberData.place = curBall.place;
						
						AllBalls[j-1] = preCurBall;
						AllBalls[j] = rememberData;
					} else break;
				}			
			}
			break;
		}
	}

	Debug.Log ("In sort by frag after increase in RPCIncreaseFragsFor:");
	for (i=0; i<AllBalls.length; i++) {
		curBall = (PlayerInformation)AllBalls[i];
		Debug.Log (i + " : " + curBall.frags);
	}

	if (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch) {
		// Team lists are filled in AllBalls order, so each stays sorted for SetPlacesForArray;
		// team 1 is red and -1 is blue.
		Array redTeamArray = new Array();
		Array blueTeamArray = new Array();

		for (i=0; i<AllBalls.length; i++) {
			curBall = (PlayerInformation)AllBalls[i];
			if (curBall.healthSystem.teamNumber == 1)
				redTeamArray.Add (curBall);
			else if (curBall.healthSystem.teamNumber == -1)
				blueTeamArray.Add (curBall);
			else Debug.Log ("Error in RPCIncreaseFragsFor - incorrect teamNumber in places calculate");
		}

		SetPlacesForArray (redTeamArray);
		SetPlacesForArray (blueTeamArray);
	}
	else
		SetPlacesForArray (AllBalls);

	curBall = (PlayerInformation)AllBalls[AllBalls.length-1];
	// The last entry has the fewest frags, so its place is the largest; in team modes this is the
	// place within that ball's team.
	maxPlace = curBall.place;

	if (GamePlayOptions.isDominationGame) {
		for (i=0; i<AllBalls.length; i++) {
			curBall = (PlayerInformation)AllBalls[i];
			if (curBall.isPlayer == false) continue;
			if (Network.player == curBall.networkViewID.owner) {
				Debug.Log ("Player update own frag info!!!!");
				myPlace = curBall.place;
				fragsUpdated = true;
			}
		}
	}

	else if (!GamePlayOptions.isTeamDeathmatch) {
		// Both values are rebuilt from zero each time; maxFrags ends as the highest frag count in
		// the list.
		preMaxFrags = 0;
		maxFrags = 0;
        for (i=0; i<AllBalls.length; i++) {
        	curBall = (PlayerInformation)AllBalls[i];
        	if (maxFrags < curBall.frags) maxFrags = curBall.frags;
         	else if (preMaxFrags < curBall.frags) preMaxFrags = curBall.frags;
        }
        
        for (i=0; i<AllBalls.length; i++) {
        	curBall = (PlayerInformation)AllBalls[i];
        	if (curBall.isPlayer == false) continue;
        	if (Network.player == curBall.networkViewID.owner) {
        		Debug.Log ("Player update own frag info!!!!");
        		myFrags = curBall.frags;
        		myPlace = curBall.place;
        		fragsUpdated = true;
        	}
        }
    }
    else {
    	int redTeamFrags = 0;
    	int blueTeamFrags = 0;
    	for (i=0; i<AllBalls.length; i++) {
        	curBall = (PlayerInformation)AllBalls[i];
        	if (curBall.healthSystem.teamNumber == 1) redTeamFrags += curBall.frags;
        	else if (curBall.healthSystem.teamNumber == -1) blueTeamFrags += curBall.frags;
        	else Debug.Log ("Error in RPCIncreaseFragsFor - incorrect teamNumber");
        }

        for (i=0; i<AllBalls.length; i++) {
        	curBall = (PlayerInformation)AllBalls[i];
        	if (curBall.isPlayer == false) continue;
        	if (Network.player == curBall.networkViewID.owner) {
        		Debug.Log ("Player update own frag info!!!!");
        		// Every machine gets red's total in myFrags and blue's in maxFrags, regardless of
        		// the local player's own team.
        		myFrags = redTeamFrags;
        		maxFrags = blueTeamFrags;
        		myPlace = curBall.place;
        		fragsUpdated = true;
        	}
        }
    }

    Debug.Log ("After Increase frag myPlace=" + myPlace + ";myFrags=" + myFrags + ";maxPlace=" + maxPlace + ";maxFrags=" + maxFrags);
}

[RPC]
public virtual void RPCSetFrags (int _myFrags, int _maxFrags, int _preMaxFrags, int _myPlace, int _maxPlace)
{
	myFrags = _myFrags;
	maxFrags = _maxFrags;
	preMaxFrags = _preMaxFrags;
	
	myPlace = _myPlace;
	maxPlace = _maxPlace;

	// Raises the same flag as RPCIncreaseFragsFor so readers know fresh values arrived.
	fragsUpdated = true;
}

public virtual void UpdateWarBalls ()
{
	// Each machine, sender included, then finds a NetworkManager and has it call FindAllWarBalls.
	networkView.RPC("RPCUpdateWarBalls", RPCMode.All);
}

[RPC]
public virtual void RPCUpdateWarBalls ()
{
	NetworkManager nm = (NetworkManager)FindObjectOfType(typeof(NetworkManager));
	nm.FindAllWarBalls();
}

public virtual void Main () {
	
}
}
