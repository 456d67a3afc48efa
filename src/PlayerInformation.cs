/*
 * Holds one participant's scoreboard record: frags, place, whether it is a player, and its
 * BallHealthSystem. The participant is identified either by a network view ID or by a
 * behavior-tree name.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerInformation 
{
	public int frags;
	public NetworkViewID networkViewID;
	public bool isPlayer;
	public string BTName;

	public BallHealthSystem healthSystem;

	public int place;

	public PlayerInformation(NetworkViewID _networkViewID, bool _isPlayer, BallHealthSystem _healthSystem)
	{
		healthSystem = _healthSystem; 
		networkViewID = _networkViewID;
		isPlayer = _isPlayer;
		// Both constructors start at zero frags and place 1.
		frags = 0;
		place = 1;
	}


	 // For Behavior Tree:
	public PlayerInformation(string _BTName, bool _isPlayer, BallHealthSystem _healthSystem)
	{
		BTName = _BTName;
		healthSystem = _healthSystem;
		isPlayer = _isPlayer;
		frags = 0;
		place = 1;
	}

    public virtual void Main()
    {
    }

}
