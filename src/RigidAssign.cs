/*
 * Keeps a networked ball's position, rotation, velocity and shots in step between its owning peer
 * and the other peers. On the owner, Start schedules a sender every 0.1 s after a 1.5 s delay: the
 * server variant or the client variant. The sender queues a transform update on TCPSendThread when
 * the ball moved more than EPS or turned more than 3 degrees, then drains the shots queued by
 * addNewShoot. The relay methods forward positions and shots by RPC to the owners of the cached
 * warBalls, skipping the local ball and the sender's ball. Incoming shots are buffered by
 * CreateNewRemoteShoot and replayed by RemoteShots, which spawns bullets and effects through
 * RemoteShoot.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[Serializable]
public class RigidAssign : MonoBehaviour
{
	/// <summary>
	/// Looked up by type in Awake; updateWarBalls reads the ball list from it.
	/// </summary>
	public NetworkManager NM;
	public NetworkRigidbody NR;
	/// <summary>
	/// Outgoing shots from addNewShoot, emptied in order by the two position senders.
	/// </summary>
	private Array shoots;
	/// <summary>
	/// Incoming shots waiting for RemoteShots to spawn them locally.
	/// </summary>
	private Array remoteShoots;
	public WeaponScript weaponScript;
	/// <summary>
	/// Counts relay calls across all targets; SetWBPositionForClients uses its parity to thin
	/// updates to distant balls.
	/// </summary>
	public int RPCCounterSend;
	/// <summary>
	/// Minimum movement in world units before a new position is queued.
	/// </summary>
	private float EPS;
	private CharacterController character;
	/// <summary>
	/// Baseline for the change test in the senders; only position and rotation are compared,
	/// velocity is just recorded.
	/// </summary>
	private Vector3 lastSentPosition;
	private Quaternion lastSentRotation;
	private Vector3 lastSentVelocity;
	/// <summary>
	/// Empty until updateWarBalls runs, so the relay loops do nothing before then.
	/// </summary>
	private GameObject[] warBalls;
	public bool initialPositionSet;
	// Set by NetWarBallManager.Rebirth while the killed ball waits to come back; nothing here reads it.
	public bool waitForRebirth;
	/// <summary>
	/// Sequence number attached to each queued position update; it grows only when an update is
	/// actually queued, and checked arithmetic makes overflow throw.
	/// </summary>
	private long sendCounter;
	public bool isRemoteBTBall;
	public string BTName;
	private bool onceCalledSetHaloToTeam;
	public RigidAssign()
	{
		// 0.1 units of movement.
		EPS = (float) 0.1000000014901161;
	}

	public virtual void addNewShoot(ShootInformation shoot)
	{
		shoots.Add(shoot);
	}

	public virtual void Awake()
	{
		initialPositionSet = false;
		RPCCounterSend = 0;
		NM = (NetworkManager)FindObjectOfType(typeof(NetworkManager));
		NR = (NetworkRigidbody)gameObject.GetComponent("NetworkRigidbody");
		shoots = new Array();
		remoteShoots = new Array();
		warBalls = (GameObject[])new Array().ToBuiltin(typeof(GameObject));
		character = (CharacterController)gameObject.GetComponent(typeof(CharacterController));
		lastSentPosition = Vector3.zero;
		lastSentRotation = Quaternion.identity;
		lastSentVelocity = Vector3.zero;
		// Team modes keep halo_red and halo_blue for RPCSetHaloToTeam to choose between; other
		// modes keep only the neutral halo.
		if (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch)
		{
			Destroy(transform.Find("Body").Find("halo").gameObject);
		}
		else
		{
			Destroy(transform.Find("Body").Find("halo_red").gameObject);
			Destroy(transform.Find("Body").Find("halo_blue").gameObject);
		}
		// All three effect objects start inactive.
		transform.Find("Body").Find("fx_shuriken").gameObject.active = false;
		transform.Find("Body").Find("fx_devil").gameObject.active = false;
		transform.Find("Body").Find("fx_god").gameObject.active = false;
	}

	public virtual void Start()
	{
		// Holding position until SetInitiallPosition moves the ball to a spawn point.
		transform.position = new Vector3(0, 10, 0);
		float sendInterval = (float) 0.1000000014901161;
		// Only the owning peer sends. The first send comes 1.5 s in, after the 0.2 s spawn request
		// has had time to run.
		if (networkView.isMine)
		{
			sendCounter = 0;
			if (Network.isServer)
			{
				InvokeRepeating("SendPositionsByNetToClients", (float) 1.5, sendInterval);
			}
			else
			{
				InvokeRepeating("SendPositionsByNetForServer", (float) 1.5, sendInterval);
			}
			Invoke("SetInitiallPosition", (float) 0.2000000029802322);
		}
	}

	public virtual void OnNetworkInstantiate(NetworkMessageInfo msg)
	{
		BallHealthSystem health = (BallHealthSystem)GetComponent(typeof(BallHealthSystem));
		NetAI AIcontroller = (NetAI)GetComponent(typeof(NetAI));
		// NR is enabled only on copies owned by another peer, and NetAI runs only on the owner.
		if (networkView.isMine)
		{
			NR.enabled = false;
			health.enabled = true;
			if (gameObject.tag == "Player")
			{
				health.SetNameTo(GUIManagerMainScene.GetPlayerName());
			}
			if (AIcontroller != null)
			{
				AIcontroller.enabled = true;
			}
		}
		else
		{
			NR.enabled = true;
			// Remote copies keep health enabled only when tagged Player.
			if (gameObject.tag != "Player")
			{
				health.enabled = false;
			}
			if (AIcontroller != null)
			{
				AIcontroller.enabled = false;
			}
			else
			{
				// Only remote copies without a NetAI component get the suffix.
				name = RuntimeServices.op_Addition(name, "Remote");
			}
		}
		// A new player on any peer refreshes the shared ball list and, if the prefab is set,
		// spawns the connect object.
		if (gameObject.tag == "Player")
		{
			NetCommonDatas nd = (NetCommonDatas)FindObjectOfType(typeof(NetCommonDatas));
			if (nd != null)
			{
				nd.UpdateWarBalls();
			}
			if (GameSingleton.SM != null && GameSingleton.SM.netPlayerConnect != null)
			{
				Instantiate(GameSingleton.SM.netPlayerConnect, Vector3.zero, Quaternion.identity);
			}
		}
	}

	public virtual void updateWarBalls()
	{
		// Keeps only the balls that getTargetsObjectsForTeam returns for TEAM.FOR_WIN, converted
		// to a GameObject array.
		warBalls = (GameObject[])new Array((IEnumerable)NM.getTargetsObjectsForTeam((int)TEAM.FOR_WIN)).ToBuiltin(typeof(GameObject));
	}

	public virtual void SendPositionsByNetToClients()
	{
		SendInformation sendInfo = null;
		// Example: a move of 0.05 with a turn of 2 degrees sends nothing; a move of 0.2 or a turn
		// of 4 degrees sends. The negated test also counts an angle that fails the comparison as a
		// change.
		if (Vector3.Distance(lastSentPosition, transform.position) > EPS || !(Quaternion.Angle(lastSentRotation, transform.rotation) <= 3))
		{
			sendCounter = checked(sendCounter + 1);
			sendInfo = new SendInformation(networkView.viewID.ToString(), transform.position, transform.rotation.eulerAngles, character.velocity, sendCounter);
			TCPSendThread.AddSendInformation(sendInfo);
			lastSentPosition = transform.position;
			lastSentRotation = transform.rotation;
		}
		// Shots are drained on every tick, even when no position was queued, and they are queued
		// after the position.
		while (shoots.length > (float) 0)
		{
			object o = shoots.Shift();
			if (!(o is ShootInformation))
			{
				// Array holds untyped elements, so non-matching entries are coerced before the
				// cast.
				o = RuntimeServices.Coerce(o, typeof(ShootInformation));
			}
			ShootInformation shInfo = (ShootInformation)o;
			// High shots use the constructor that also carries the shot position.
			if (shInfo.isHighShoot)
			{
				sendInfo = new SendInformation(shInfo.position, networkView.viewID.ToString(), shInfo.targetViewID, shInfo.weaponType);
			}
			else
			{
				sendInfo = new SendInformation(networkView.viewID.ToString(), shInfo.targetViewID, shInfo.weaponType);
			}
			TCPSendThread.AddSendInformation(sendInfo);
		}
	}

	/// <summary>
	/// Relays one client's transform to every other ball owner except this peer and the sender.
	/// </summary>
	public virtual void SetWBPositionForClients(Vector3 newPosition, Vector3 newRotation, Vector3 newVelocity, NetworkPlayer sender)
	{
		RPCCounterSend = checked(RPCCounterSend + 1);
		NetworkView wbView;
		int i = 0;
		GameObject[] wbs = warBalls;
		int ix = wbs.Length;
		for (; i < ix; i = checked(i + 1))
		{
			if (wbs[i] != null)
			{
				wbView = wbs[i].networkView;
				if (wbView.isMine || wbView.owner == sender)
				{
					continue;
				}
				// Balls within 2.2 × autoAimRadius (2D distance) get every update; farther ones
				// only on even counts. Example: with a radius of 10, a ball 30 away receives every
				// second relay.
				if (RPCCounterSend % 2 == 0 || !(BaseAStarAlgorythm.DistanceIn2D(newPosition, wbs[i].transform.position) >= (float) 2.200000047683716 * GamePlayOptions.autoAimRadius))
				{
					networkView.RPC("RPCSetWBPosition", wbView.owner, newPosition.x, newPosition.y, newPosition.z, newRotation.x, newRotation.y, newRotation.z, newVelocity.x, newVelocity.y, newVelocity.z);
				}
			}
			else
			{
				Debug.Log(RuntimeServices.op_Addition("NULL IN SetWBPositionForClients()!!! in ", gameObject.name));
			}
		}
		// Records this object's own transform, not the relayed values.
		lastSentPosition = transform.position;
		lastSentRotation = transform.rotation;
		lastSentVelocity = character.velocity;
	}

	public virtual void NetShotForClients(Vector3 pos, Vector3 rot, int weapType, NetworkPlayer sender)
	{
		NetworkView wbView;
		int j = 0;
		GameObject[] wbs = warBalls;
		int ix = wbs.Length;
		for (; j < ix; j = checked(j + 1))
		{
			if (wbs[j] != null)
			{
				wbView = wbs[j].networkView;
				if (wbView.isMine || wbView.owner == sender)
				{
					continue;
				}
				// Shots are relayed only within 2.5 × autoAimRadius in 3D, with no alternation.
				if (!(Vector3.Distance(pos, wbs[j].transform.position) >= GamePlayOptions.autoAimRadius * (float) 2.5))
				{
					// A failing RPC to one owner is logged, and the loop goes on to the next ball.
					try
					{
						networkView.RPC("RPCNetShot", wbView.owner, pos.x, pos.y, pos.z, rot.x, rot.y, rot.z, weapType);
					}
					catch (Exception)
					{
						Debug.Log(RuntimeServices.op_Addition("Catch Exception in NetShotForClients on ", gameObject.name));
					}
				}
			}
			else
			{
				Debug.Log(RuntimeServices.op_Addition("NULL IN SetWBPositionForClients()!!! in ", gameObject.name));
			}
		}
	}

	public virtual void SendPositionsByNetForServer()
	{
		SendInformation sendInfo = null;
		// Same logic as SendPositionsByNetToClients, but guarded so only the owner sends.
		if (networkView.isMine)
		{
			if (Vector3.Distance(lastSentPosition, transform.position) > EPS || !(Quaternion.Angle(lastSentRotation, transform.rotation) <= 3))
			{
				sendCounter = checked(sendCounter + 1);
				sendInfo = new SendInformation(networkView.viewID.ToString(), transform.position, transform.rotation.eulerAngles, character.velocity, sendCounter);
				TCPSendThread.AddSendInformation(sendInfo);
				lastSentPosition = transform.position;
				lastSentRotation = transform.rotation;
			}
			while (shoots.length > (float) 0)
			{
				object o = shoots.Shift();
				if (!(o is ShootInformation))
				{
					o = RuntimeServices.Coerce(o, typeof(ShootInformation));
				}
				ShootInformation shInfo = (ShootInformation)o;
				if (shInfo.isHighShoot)
				{
					sendInfo = new SendInformation(shInfo.position, networkView.viewID.ToString(), shInfo.targetViewID, shInfo.weaponType);
				}
				else
				{
					sendInfo = new SendInformation(networkView.viewID.ToString(), shInfo.targetViewID, shInfo.weaponType);
				}
				TCPSendThread.AddSendInformation(sendInfo);
			}
		}
	}

	public virtual void SetWBPositionForServer()
	{
		RPCCounterSend = checked(RPCCounterSend + 1);
		Vector3 newRotation = transform.rotation.eulerAngles;
		// Rotation goes out as Euler angles, unpacked into nine floats for the RPC.
		networkView.RPC("RPCSetWBPositionServer", RPCMode.Server, transform.position.x, transform.position.y, transform.position.z, newRotation.x, newRotation.y, newRotation.z, character.velocity.x, character.velocity.y, character.velocity.z);
		lastSentPosition = transform.position;
		lastSentRotation = transform.rotation;
		lastSentVelocity = character.velocity;
	}

	public virtual void NetShotForServer(Vector3 pos, Vector3 rot, int weapType)
	{
		// Passes Network.player so the server can leave the shooter out when it relays the shot
		// through NetShotForClients.
		networkView.RPC("RPCNetShotForServer", RPCMode.Server, Network.player, pos.x, pos.y, pos.z, rot.x, rot.y, rot.z, weapType);
	}

	[RPC]
	public virtual void RPCNetShot(float posX, float posY, float posZ, float rotX, float rotY, float rotZ, int weapType)
	{
		Vector3 pos = new Vector3(posX, posY, posZ);
		Vector3 rot = new Vector3(rotX, rotY, rotZ);
	}

	[RPC]
	public virtual void RPCNetShotForServer(NetworkPlayer sender, float posX, float posY, float posZ, float rotX, float rotY, float rotZ, int weapType)
	{
		Vector3 pos = new Vector3(posX, posY, posZ);
		Vector3 rot = new Vector3(rotX, rotY, rotZ);
		// Server side: hands the shot to the relay, with the sender excluded.
		NetShotForClients(pos, rot, weapType, sender);
	}

	public virtual void CreateNewRemoteShoot(Vector3 pos, Vector3 rot, int weapType)
	{
		ShootInformation newShootInfo = new ShootInformation(pos, rot, weapType);
		// Queued rather than spawned here; RemoteShots replays the queue in order.
		remoteShoots.Add(newShootInfo);
	}

	public virtual void RemoteShoot(Vector3 pos, Vector3 rot, int weapType)
	{
		Rigidbody newObj = null;
		CleanUp destroy = null;
		NetCleanUp netDestroy = null;
		Vector3 bulletAngles;
		// Rockets play no shot sound; other types index shotsSounds by weapType.
		if (weapType != (int)WEAPON_TYPES.ROCKET)
		{
			Instantiate(GameSingleton.SM.shotsSounds[weapType], weaponScript.transform.position, Quaternion.identity);
		}
		switch (weapType)
		{
			case (int)WEAPON_TYPES.ACID :
			case (int)WEAPON_TYPES.GRENADE :
				GameObject explosion = null;
				Vector3 realExplRotation = default(Vector3);
				if (weapType == (int)WEAPON_TYPES.ACID)
				{
					explosion = weaponScript.acidExplosion;
				}
				else
				{
					explosion = weaponScript.grenadeExplosion;
				}
				// The explosion keeps the weapon's heading but is tipped to 270 degrees on x, and
				// it inherits the ball's current velocity.
				realExplRotation = weaponScript.transform.rotation.eulerAngles;
				realExplRotation.x = 270;
				GameObject explosionObj = (GameObject)Instantiate(explosion, transform.position, Quaternion.Euler(realExplRotation));
				CharacterController ballController = (CharacterController)gameObject.GetComponent(typeof(CharacterController));
				explosionObj.rigidbody.velocity = ballController.velocity;
				// The lobbed projectile starts 0.5 above the ball and faces the target point pos.
				// NetCleanUp, given finishPosition, replaces the local CleanUp.
				newObj = (Rigidbody)Instantiate(weaponScript.Bullets[weapType], transform.position + new Vector3(0, (float) 0.5, 0), transform.rotation);
				newObj.name = "HighNetShot";
				newObj.transform.rotation = Quaternion.LookRotation(pos - transform.position);
				bulletAngles = newObj.transform.eulerAngles;
				bulletAngles.x = 270f;
				newObj.transform.eulerAngles = bulletAngles;
				destroy = (CleanUp)newObj.GetComponent("CleanUp");
				Destroy(destroy);
				netDestroy = (NetCleanUp)newObj.GetComponent("NetCleanUp");
				netDestroy.enabled = true;
				netDestroy.weaponType = weapType;
				netDestroy.finishPosition = pos;
				break;
			default :
				switch (weapType)
				{
					case (int)WEAPON_TYPES.SHOTGUN :
						// The ball is turned temporarily to face rot, so TransformDirection
						// spreads the pellets around the shot direction; the rotation is restored
						// after the loop.
						Quaternion originalRot = transform.rotation;
						transform.LookAt(transform.position + rot);
						int i = 0;
						for (; i < 5; i = checked(i + 1))
						{
							// Five pellets at 105, 97.5, 90, 82.5 and 75 degrees in the local XZ
							// plane. At 90 the direction is (0,0,1), straight along the shot.
							float angle = 105 - (float) 7.5 * i;
							Vector3 rotatedDir = transform.TransformDirection(new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), 0, Mathf.Sin(angle * Mathf.Deg2Rad)));
							newObj = (Rigidbody)Instantiate(weaponScript.Bullets[weapType], pos, transform.rotation);
							newObj.name = "NetShot";
							newObj.transform.rotation = Quaternion.LookRotation(-rotatedDir);
							bulletAngles = newObj.transform.eulerAngles;
							bulletAngles.x = 270f;
							newObj.transform.eulerAngles = bulletAngles;
							destroy = (CleanUp)newObj.GetComponent(typeof(CleanUp));
							Destroy(destroy);
							netDestroy = (NetCleanUp)newObj.GetComponent("NetCleanUp");
							netDestroy.enabled = true;
							netDestroy.weaponType = weapType;
							netDestroy.Emmiter = transform;
							// Each pellet travels along its fanned direction at bulletVelocity.
							newObj.velocity = rotatedDir * netDestroy.bulletVelocity;
						}
						transform.rotation = originalRot;
						break;
					default :
						newObj = (Rigidbody)Instantiate(weaponScript.Bullets[weapType], pos, transform.rotation);
						newObj.name = "NetShot";
						newObj.transform.rotation = Quaternion.LookRotation(-rot);
						bulletAngles = newObj.transform.eulerAngles;
						bulletAngles.x = 270f;
						newObj.transform.eulerAngles = bulletAngles;
						destroy = (CleanUp)newObj.GetComponent(typeof(CleanUp));
						Destroy(destroy);
						netDestroy = (NetCleanUp)newObj.GetComponent("NetCleanUp");
						netDestroy.enabled = true;
						netDestroy.weaponType = weapType;
						netDestroy.Emmiter = transform;
						// rot is used as a direction vector, so its length scales the bullet
						// speed.
						newObj.velocity = rot * netDestroy.bulletVelocity;
						break;
				}
				break;
		}
	}

	public virtual void RemoteShots()
	{
		// Drains the queue first-in first-out and spawns each shot.
		while (remoteShoots.length > (float) 0)
		{
			object o = remoteShoots.Shift();
			if (!(o is ShootInformation))
			{
				o = RuntimeServices.Coerce(o, typeof(ShootInformation));
			}
			ShootInformation shInfo = (ShootInformation)o;
			RemoteShoot(shInfo.position, shInfo.rotation, shInfo.weaponType);
		}
	}

	public virtual void SetHaloToTeam(int teamNumber)
	{
		if (NetworkOptions.isNetworkGame)
		{
			// AllBuffered also delivers the call to peers that join later. Outside network games,
			// nothing happens.
			networkView.RPC("RPCSetHaloToTeam", RPCMode.AllBuffered, teamNumber, NetworkOptions.inWarmUp);
		}
	}

	[RPC]
	public virtual void RPCSetHaloToTeam(int teamNumber, bool isWarmUp)
	{
		BallHealthSystem health = (BallHealthSystem)gameObject.GetComponent(typeof(BallHealthSystem));
		health.teamNumber = teamNumber;
		// Outside warm-up, or on Enemy-tagged balls, the other colour is destroyed. In warm-up it
		// is only hidden, so the team can change later. Both halo objects must still exist, which
		// Awake ensures only in team modes.
		if (!isWarmUp || gameObject.tag == "Enemy")
		{
			Debug.Log("Not warmUp in RPCSetHaloToTeam!!!");
			if (teamNumber == 1)
			{
				Destroy(transform.Find("Body").Find("halo_blue").gameObject);
				transform.Find("Body").Find("halo_red").gameObject.active = true;
			}
			else
			{
				Destroy(transform.Find("Body").Find("halo_red").gameObject);
				transform.Find("Body").Find("halo_blue").gameObject.active = true;
			}
		}
		else
		{
			if (teamNumber == 1)
			{
				transform.Find("Body").Find("halo_blue").gameObject.active = false;
				transform.Find("Body").Find("halo_red").gameObject.active = true;
			}
			else
			{
				transform.Find("Body").Find("halo_red").gameObject.active = false;
				transform.Find("Body").Find("halo_blue").gameObject.active = true;
			}
		}
	}

	public virtual void SetInitiallPosition()
	{
		// Clients ask the server for a point, and the flag is set once the reply arrives. The
		// server and offline games set the position at once; offline uses the team's respawn
		// point.
		if (NetworkOptions.isNetworkGame)
		{
			if (!Network.isServer)
			{
				networkView.RPC("RPCGetNextRespawnPointOnServer", RPCMode.Server);
			}
			else
			{
				transform.position = GameSingleton.RS.getNextPositionOnServer();
				initialPositionSet = true;
			}
		}
		else
		{
			BallHealthSystem health = (BallHealthSystem)gameObject.GetComponent(typeof(BallHealthSystem));
			transform.position = RespawnScript.getNextPointForTeam(health.teamNumber);
			initialPositionSet = true;
		}
	}

	[RPC]
	public virtual void RPCGetNextRespawnPointOnServer(NetworkMessageInfo info)
	{
		Vector3 pos = GameSingleton.RS.getNextPositionOnServer();
		// Replies only to the peer that asked.
		networkView.RPC("RPCSetInitialPositionOnOwner", info.sender, pos.x, pos.y, pos.z);
	}

	[RPC]
	public virtual void RPCSetInitialPositionOnOwner(float posX, float posY, float posZ)
	{
		transform.position = new Vector3(posX, posY, posZ);
		initialPositionSet = true;
	}
}
