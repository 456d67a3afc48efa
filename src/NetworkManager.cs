/*
 * Keeps the scene's registry of balls for networked play. FindAllWarBalls gathers Player- and
 * Enemy-tagged objects, splits them into red and blue in team modes, and indexes them by view ID.
 * It then hands the list to NetCommonDatas, RigidAssign and the UDP managers. The target and
 * view-ID lookups read these arrays. On the server it also spawns the shared prefab, divides bots
 * among connections and sends them by RPC. Bonus destruction and database results are relayed to
 * other peers by RPC.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NetworkManager : MonoBehaviour
{
	public Rigidbody[] bullets;
	/// <summary>
	/// This is static, so it is shared by every NetworkManager and replaced with an empty array
	/// each time one wakes.
	/// </summary>
	public static UnityScript.Lang.Array liveShots;
	public GameObject NetworkCommonPrefab;
	public GameObject[] warBalls;
	/// <summary>
	/// Keyed by the view ID's string form and filled only in network games by FindAllWarBalls.
	/// </summary>
	public System.Collections.Hashtable warBallsByViewID;
	private GameObject[] redBalls;
	private GameObject[] blueBalls;
	private int nameIter = 1;
	private GameObject[] allBots;
	private NetAIManager NetAIM;
	public virtual void Awake()
	{
			// The bot-creation coroutines run on NetAIM, so CreatingBotsInServer and
			// RPCInstantiateBots need it present in the scene.
			NetAIM = UnityEngine.Object.FindObjectOfType(typeof(NetAIManager)) as NetAIManager;
			liveShots = new UnityScript.Lang.Array();
	}
	
	public virtual void Start()
	{
			if (Network.isServer)
			{
				// Only the server spawns the shared prefab, in group 0.
				Network.Instantiate(NetworkCommonPrefab, Vector3.zero, Quaternion.identity, 0);
			}
	}
	
	public virtual void FindAllWarBalls()
	{
			GameObject[] bots= null;
			//bots:
			bots = GameObject.FindGameObjectsWithTag("Enemy");
			// allBots is replaced only when it is unset or the number of Enemy objects changes, so
			// a same-size swap keeps the old array.
			if (allBots==null) 
				allBots = new UnityScript.Lang.Array(bots).ToBuiltin(typeof(GameObject)) as GameObject[];
			else if (UnityScript.Lang.Extensions.get_length(allBots) != UnityScript.Lang.Extensions.get_length(bots))
			{
					bool known = false;
					foreach(GameObject bot in bots)
					{
						known=false;
						foreach (GameObject knownBot in allBots)
							if (bot == knownBot) {known = true; break;}
						
					}
					allBots = new UnityScript.Lang.Array(bots).ToBuiltin(typeof(GameObject)) as GameObject[];
			}

			//war balls:
			UnityScript.Lang.Array warBallsArray = new UnityScript.Lang.Array(GameObject.FindGameObjectsWithTag("Player"));
			// Player-tagged objects come first and bots after them in warBalls.
			warBallsArray = warBallsArray.Concat(allBots) as UnityScript.Lang.Array;
			warBalls = warBallsArray.ToBuiltin(typeof(GameObject)) as GameObject[];
			
			NetCommonDatas myNCD = FindObjectOfType(typeof(NetCommonDatas)) as NetCommonDatas;
			if (myNCD != null) 
				myNCD.UpdateAllBalls(warBalls);
			else Debug.Log("NCD is null in FindAllWarBalls!!!");

			// Team 1 goes to redBalls and any other teamNumber goes to blueBalls. Every ball needs
			// a BallHealthSystem here.
			if ((GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch))
			{
				  UnityScript.Lang.Array redTeam = new UnityScript.Lang.Array();
				  UnityScript.Lang.Array blueTeam = new UnityScript.Lang.Array();
				  foreach   (GameObject cur in warBalls)
				  {
					  BallHealthSystem health = cur.GetComponent(typeof(BallHealthSystem)) as BallHealthSystem;
					  if (health.teamNumber == 1) redTeam.Add(cur);
					  else blueTeam.Add(cur);
				  }
				  redBalls = redTeam.ToBuiltin(typeof(GameObject)) as GameObject[];
				  blueBalls = blueTeam.ToBuiltin(typeof(GameObject)) as GameObject[];
				  Debug.Log("In FindAllWarBalls() blueBalls.length=" + UnityScript.Lang.Extensions.get_length(blueBalls) + ", redBalls.length=" + UnityScript.Lang.Extensions.get_length(redBalls));
			}
			Debug.Log("In FindAllWarBalls() warBalls.length = " + UnityScript.Lang.Extensions.get_length(warBalls));

			// Only the server refreshes each ball's RigidAssign, and every ball must carry one.
			if (NetworkOptions.isNetworkGame && Network.isServer)
				foreach(GameObject go in warBalls)
				{
					RigidAssign rigidAssign = go.GetComponent(typeof(RigidAssign)) as RigidAssign;
					rigidAssign.updateWarBalls();
				}

			if (NetworkOptions.isNetworkGame)
			{
					// Hashtable.Add throws on a duplicate key, so two balls with the same view ID
					// string would stop this rebuild.
					warBallsByViewID = new System.Collections.Hashtable();
					foreach (GameObject curTank in warBalls)
						warBallsByViewID.Add(curTank.networkView.viewID.ToString(), curTank);
					// The connected-player count equals the number of balls, bots included.
					UDPConnectionGUI.CurrentConnectedPlayers = UnityScript.Lang.Extensions.get_length(warBalls);
					if (Network.isServer)
						GameSingleton.ServerUDPM.RecollectAllObjects(warBalls);
					else  GameSingleton.ClientUDPM.RecollectAllObjects(warBalls);
			}
	}

	public virtual GameObject[] getTargetsObjectsForTeam(int teamNumber)
	{
		// Team 0 gets every ball. Team 1 gets blueBalls, the balls whose teamNumber is not 1, and
		// any other number gets redBalls.
		return teamNumber == 0 ? warBalls : teamNumber == 1 ? blueBalls : redBalls;
	}

	public virtual Transform findClosestPlayerTo(Vector3 pos, int teamNumber)
	{
		// An empty or missing list triggers a rescan and returns null, so a target only comes from
		// a later call.
		if (warBalls == null || UnityScript.Lang.Extensions.get_length(warBalls) == 0)
		{
				FindAllWarBalls();
				return null;
		}
		else 
		{
		     GameObject[] targets = null;
		    if (teamNumber == 0) targets = warBalls;
		    else if (teamNumber == 1) targets = blueBalls;
		    else targets = redBalls;
		    float Minimum = float.PositiveInfinity;
		    Transform minimumTransform = null;
		    for (int i = 0; i < targets.Length; i++)
		    {
			    GameObject ball = targets[i];
			    if (ball != null)
			    {
				    BallHealthSystem health = ball.GetComponent(typeof(BallHealthSystem)) as BallHealthSystem;
				    // Only balls with an active body count. A ball at distance 0, exactly at pos,
				    // is never chosen.
				    if (health.bodyObject.active)
				    {
					    float distance = Vector3.Distance(pos, ball.transform.position);
					    if (!(distance==0 || distance >= Minimum ))
					    {
						    minimumTransform = ball.transform;
						    Minimum = distance;
					    }
				    }
			    }
			    else
			    {
				    // A destroyed entry means the arrays are stale, so it rescans and returns null
				    // without finishing the search.
				    FindAllWarBalls();
				    return null;
			    }
		    }
		    // Returns null when no active ball lies at a nonzero distance.
		    return minimumTransform;
		}
	}
	
	public virtual Transform findClosestNextPlayer(Vector3 pos, float radiusForTargeting, Transform currentTarget, bool isCW, int teamNumber)
	{
			GameObject[] targets = null;
			if (teamNumber == 0) targets = warBalls;
			else if (teamNumber == 1) targets = blueBalls;
			else targets = redBalls;
		    UnityScript.Lang.Array availablePlayers = new UnityScript.Lang.Array(); 
		    
		    for (int i = 0; i < targets.Length; i++) {
		    	float distance = Vector3.Distance(pos, targets[i].transform.position);
				// Candidates are balls not at currentTarget's position, at a nonzero distance and
				// strictly inside radiusForTargeting.
				if (targets[i].transform.position != currentTarget.position   && distance!=0	&& !(distance >= radiusForTargeting)) {
					availablePlayers.Add(targets[i].transform);
				}
			}
		    float minAngle = Mathf.PI;
			Vector3 diffPos1 = currentTarget.position - pos;
			// Angles are taken in the x/z plane with Atan2, in radians from -π to π.
			float angleP1 = Mathf.Atan2(diffPos1.z,diffPos1.x);
			Transform tempTarget = null;
	    		Debug.Log("In availablePlayers " + availablePlayers.length + " items. isCW = " + isCW);
			foreach  (Transform availableTarget in availablePlayers)  {

				Vector3 diffPos2 = availableTarget.position - pos;
				float angleP2 = Mathf.Atan2(diffPos2.z,diffPos2.x);
                                        // Clockwise picks the smallest positive increase in angle
                                        // over the current target, and counter-clockwise the
                                        // smallest positive decrease, both under π. For example,
                                        // with the current target at 0.5 rad and candidates at 1.0
                                        // and 2.0, isCW picks 1.0.
                                        if ((isCW && angleP2 - angleP1 > 0 && (angleP2 - angleP1 < minAngle) ) || (!isCW && angleP1 - angleP2 > 0 && !(angleP1 - angleP2 >= minAngle) )  )
                                        {
					                   minAngle = (isCW ? 1 : -1)*(angleP2 - angleP1);
					                   tempTarget = availableTarget;
                                        }
            				}
            				// Returns null when no candidate lies in the chosen direction.
            				return tempTarget;
	}
	
	public virtual void DestructBonus(string bonusTag, Vector3 bonusPosition)
	{
		       // Relayed only in network games and only to other peers; the sender's own bonus is
		       // not touched here.
		       if (NetworkOptions.isNetworkGame)
				networkView.RPC("RPCDestructBonus", RPCMode.Others, bonusTag,  bonusPosition.x, bonusPosition.y, bonusPosition.z);
	}
	
	public virtual void CreatingBotsInServer()
	{
			int botsOnPlayer = default(int);
			int botsOnServer = default(int);
			if ((GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch))
			{
					// If either side already has more than half the slots filled by players, that
					// side keeps its count and the other side gets the rest. Otherwise red takes
					// half, rounded down, so 7 slots gives red 3 and blue 4.
					if (NetworkOptions.redPlayers > NetworkOptions.NetGamePlayersCount/2)
					{
						NetworkOptions.redAll = NetworkOptions.redPlayers;
						NetworkOptions.blueAll = NetworkOptions.NetGamePlayersCount - NetworkOptions.redAll;
					}
					else if (NetworkOptions.bluePlayers > NetworkOptions.NetGamePlayersCount/2)
					{
						NetworkOptions.blueAll = NetworkOptions.bluePlayers;
						NetworkOptions.redAll = NetworkOptions.NetGamePlayersCount - NetworkOptions.blueAll;
					}
					else //If clan team haven't given players: 
					{
						NetworkOptions.redAll = NetworkOptions.NetGamePlayersCount/2;
						NetworkOptions.blueAll = NetworkOptions.NetGamePlayersCount - NetworkOptions.redAll;
					}
					// This uses integer division: each client runs one even share minus its own
					// player, and the server takes what remains after all humans and client bots.
					// For example, 8 slots with 2 clients gives 8/3-1 = 1 bot per client and 8-3-2
					// = 3 on the server.
					botsOnPlayer = Mathf.FloorToInt(NetworkOptions.NetGamePlayersCount/(UnityScript.Lang.Extensions.get_length(Network.connections) + 1) - 1);
					botsOnServer = NetworkOptions.NetGamePlayersCount - (UnityScript.Lang.Extensions.get_length(Network.connections) + 1) - botsOnPlayer*UnityScript.Lang.Extensions.get_length(Network.connections);
			    		Debug.Log("botsOnPlayer = " + botsOnPlayer + "; botsOnServer = " + botsOnServer + 
							"; NetworkOptions.redAll = " + NetworkOptions.redAll + "; NetworkOptions.redPlayers = " + NetworkOptions.redPlayers + 
								"; NetworkOptions.blueAll = " + NetworkOptions.blueAll + "; NetworkOptions.bluePlayer = " + NetworkOptions.bluePlayers);

					int redBots= default(int);
					int blueBots= default(int);

				// restRedBots counts the red slots still needing bots after red players. Each
				// client, then the server, fills red first up to its own bot count and sends the
				// rest blue. For example, 2 red left with 1 bot each gives the first two clients
				// one red bot apiece.
				int restRedBots = NetworkOptions.redAll - NetworkOptions.redPlayers;
				foreach (NetworkPlayer curNetPlayer in Network.connections)
				{
					if (restRedBots > botsOnPlayer) //If it's a rest of clan number of players and a remain number of players:
					{
							//and it's more than number of players commands:
							redBots = botsOnPlayer;
							blueBots = 0;
							restRedBots -= redBots;
					}
					else if (restRedBots>0)
					{
							//Otherwise restRedBots rest number of bots will send to red clan command, and the reds rest will divided by the remain
							redBots = restRedBots;
							blueBots = botsOnPlayer - restRedBots;
							restRedBots = 0;
					}
					else //If it's not a rest of clan number of players
					{
						//the task is to be equal clans number in global scale
						redBots = 0;
						blueBots = botsOnPlayer;
					}
					
					// Sent to one connection at a time so each gets its own red and blue split.
					networkView.RPC("RPCInstantiateBots", curNetPlayer, botsOnPlayer, redBots, blueBots);
					
				}

				//Execute remaining server bots:
				if (restRedBots > botsOnServer) //If it's a rest of clan number of players and a remain number of players:
				{
						//and it's more than number of players commands:
						redBots = botsOnServer;
						blueBots = 0;
						restRedBots -= redBots;
				}
				else if (restRedBots>0)
				{
						//Otherwise restRedBots rest number of bots will send to red clan command, and the reds rest will divided by the remain
						redBots = restRedBots;
						blueBots = botsOnServer - restRedBots;
						restRedBots = 0;
				}
				else //If it's not a rest of clan number of players
				{
					//the task is to be equal clans number in global scale
					redBots = 0;
					blueBots = botsOnServer;
				}

				// The server's share runs as a coroutine on NetAIM, with this manager passed
				// along.
				NetAIM.StartCoroutine(NetAIM.CreateBotsInCount(botsOnServer, this, redBots, blueBots));
			}
			else
			{
					botsOnPlayer = Mathf.FloorToInt(NetworkOptions.NetGamePlayersCount/(UnityScript.Lang.Extensions.get_length(Network.connections) + 1) - 1);
					botsOnServer = NetworkOptions.NetGamePlayersCount - (UnityScript.Lang.Extensions.get_length(Network.connections) + 1) - botsOnPlayer*UnityScript.Lang.Extensions.get_length(Network.connections);
			    		Debug.Log("botsOnPlayer = " + botsOnPlayer + "; botsOnServer = " + botsOnServer);
					// Without teams, every other peer receives the same count with no red or blue
					// split.
					networkView.RPC("RPCInstantiateBots",RPCMode.Others, botsOnPlayer, 0, 0);
					NetAIM.StartCoroutine(NetAIM.CreateBotsInCount(botsOnServer, this, 0, 0));
			}
	}
		
	public virtual Vector3 getPositionByNetworkViewIDString(string _viewID)
	{
			GameObject curBall = null;
			// This needs FindAllWarBalls to have run in a network game, since only that fills
			// warBallsByViewID. Unknown IDs log an error and return Vector3.zero.
			if (warBallsByViewID.ContainsKey(_viewID))
			{
					curBall = warBallsByViewID[_viewID] as GameObject;
					return curBall.transform.position;
			}
			else 
			{
				Debug.LogError("Don't find _viewID=" + _viewID + " in warBallsByViewID");
				return Vector3.zero;
			}
	}
	
	public virtual string getNameByNetworkViewID(string _viewID)
	{
			GameObject curBall = null;
			if (warBallsByViewID.ContainsKey(_viewID))
			{
					curBall = warBallsByViewID[_viewID] as GameObject;
					return curBall.name;
			}
			else 
			{
				// Unknown IDs log an error and return an empty name.
				Debug.LogError("Don't find _viewID=" + _viewID + " in warBallsByViewID");
				return "";
			}
	}
	
	[UnityEngine.RPC()]
	public virtual void RPCDestructBonus(string bonusTag, float bonusPositionX, float bonusPositionY, float bonusPositionZ)
	{
			Vector3 bonusPosition = new Vector3(bonusPositionX, bonusPositionY, bonusPositionZ);
			Transform curTransform = null;
			// Bonuses are matched by tag and by position using Vector3 ==, which allows a small
			// tolerance. The first match is destroyed locally and not relayed again.
			GameObject[] bonuses = GameObject.FindGameObjectsWithTag(bonusTag);
			
			foreach (GameObject bonus in bonuses)
				if (bonus.transform.position == bonusPosition)
				{
						BonusLogic logic = bonus.GetComponent(typeof(BonusLogic)) as BonusLogic;
						logic.SimpleDestroyBonus();
						curTransform = bonus.transform;
						break;
				}
	}
	
	[UnityEngine.RPC()]
	public virtual void RPCInstantiateBots(int botsCount,int redBots,int blueBots)
	{
			// The server skips this, since it creates its own share in CreatingBotsInServer.
			if (!Network.isServer)
				NetAIM.StartCoroutine(NetAIM.CreateBotsInCount(botsCount, this, redBots, blueBots));
	}

	
	
	public virtual void SaveToDBNetResult(int points, string playerID, string playerName, GAME_MODS gameMode)
	{

			// The game mode is converted to an int for the RPC and turned back with IntToGameMod
			// on receipt.
			networkView.RPC("RPCSaveToDBNetResult", RPCMode.Others, points, playerID, playerName, DatabaseCell.GameModToInt(gameMode));

	}

	[UnityEngine.RPC()]
	public virtual void RPCSaveToDBNetResult(int  points, string playerID, string playerName, int gameMode)
	{
			// Each receiving peer builds a record with 0 as its first argument and stores it
			// through GamePlayOptions.database.SaveNetwork.
			DatabaseCell curCell = new DatabaseCell(0, points, playerID, DatabaseCell.IntToGameMod(gameMode), playerName);
			GamePlayOptions.database.SaveNetwork(curCell);
	}

    public virtual void Main()
    {
    }

}
