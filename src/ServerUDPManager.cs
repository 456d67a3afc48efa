/*
 * Server side of the state relay. Start opens TCP send and receive threads, client connections and
 * disconnections update both threads by IP, and each frame the queued messages are drained and
 * applied. Messages find their ball through AllObjects, which RecollectAllObjects keys by view ID
 * string. Bullet messages fire a remote shot, other messages feed a new transform state to
 * NetworkRigidbody, and objects this peer owns are skipped.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;

public class ServerUDPManager : MonoBehaviour 
{
	
	
	public System.Collections.Hashtable AllObjects;
	private System.Collections.Hashtable InformationToSend;
	
	public virtual void Start()
	{

			AllObjects = new System.Collections.Hashtable();
			// Sending uses the port 5 above emptyPortNumber and receiving the port 10 above it;
			// 25000 gives 25005 and 25010.
			int TCPsendPortNumber = NetworkOptions.emptyPortNumber  + 5;
			TCPSendThread.InitializeServer(TCPsendPortNumber);
			int TCPreceiverPortNumber = NetworkOptions.emptyPortNumber  + 10;
			TCPReceiveThread.InitializeServer(TCPreceiverPortNumber);
	}
	
	public virtual void OnDisconnectedFromServer()
	{
			Debug.Log("OnDisconnectedFromServer() in ServerUDPManager");
			TCPSendThread.Disconnect();
			TCPReceiveThread.Disconnect();
	}
	
	
        public virtual void RecollectAllObjects(GameObject[] ballsObjects)
        {
        	        AllObjects = new System.Collections.Hashtable();
        	        string curNVID = null;
		    foreach (GameObject go in ballsObjects)
		    {
				curNVID = go.networkView.viewID.ToString();
				// A duplicate ID is logged and the first object is kept, so no exception is
				// thrown.
				if (AllObjects.ContainsKey(curNVID))
		            {
					GameObject otherObj = AllObjects[curNVID] as GameObject;
					Debug.Log("ERROR!!! Find two objects with same NetworkViewID, names: " + otherObj.name + " and " + go.name);
				}
				else AllObjects.Add(curNVID, go);
		    }
		// The send thread's client count is the number of balls registered, not the number of
		// connections.
		TCPSendThread.clientsCount = AllObjects.Count;
		Debug.Log("In RecollectAllConnections of ClientUDPManager AllObjects.length=" + AllObjects.Count);
        }
	
        public virtual void Update()
        {
		    ProcessReceivedMessages();
        }

        public virtual void ProcessReceivedMessages()
        {
		    System.Collections.ArrayList messageFromClient = null;
		    // LastReceived is shared with the receive thread, so it is copied and cleared under
		    // its lock. Messages are processed only after the lock is released.
		    System.Threading.Monitor.Enter(TCPReceiveThread.LastReceived);
		    if (TCPReceiveThread.LastReceived.Count > 0)
		    {
			      messageFromClient = TCPReceiveThread.LastReceived.Clone() as System.Collections.ArrayList;
			      TCPReceiveThread.LastReceived.Clear();
		    }
	 	    System.Threading.Monitor.Exit(TCPReceiveThread.LastReceived);
	 	    if (messageFromClient != null)
			    foreach (  SendInformation messageFromC in messageFromClient  )
			    {
				    ProcessMessage(messageFromC);
			    }
        }
        
        public virtual void ProcessMessage(SendInformation message)
            {
                GameObject curExecuteObject = null;
                NetworkRigidbody curExecuteNRigidbody = null;
                RigidAssign curRigidAssing = null;
                string curNVID = null;
                Vector3 pos = new Vector3();
                Vector3 angle = new Vector3();
                Vector3 vel = new Vector3();
                long ts = 0;

	    curNVID = message.GetViewID();
	    if (message.isBullet)
	    {
		    if (AllObjects.ContainsKey(curNVID))
		    {
				curExecuteObject = AllObjects[curNVID] as GameObject;
				// Messages about objects this peer owns are dropped.
				if (curExecuteObject.networkView.isMine) return;
				Vector3 target;
				target = new Vector3();
				// With a target, the direction is the unit vector from the shooter to that target.
				// With "unassigned", it is the shooter's forward.
				if (message.targetViewID != "unassigned")
				{
							target = GameSingleton.NM.getPositionByNetworkViewIDString(message.targetViewID);
       						vel = target - curExecuteObject.transform.position;
						    vel.Normalize();
				}
				else vel = curExecuteObject.transform.TransformDirection(Vector3.forward);

				
		    		// Weapon types 5 and 3 spawn at the position in the message; other types spawn
		    		// one unit ahead along the direction. For example, a shooter at the origin
		    		// aiming +z fires from (0,0,1).
		    		pos = message.weapType == 5 || message.weapType == 3 ? message.GetPos() : curExecuteObject.transform.position + vel; 
	   	    		curRigidAssing = curExecuteObject.GetComponent(typeof(RigidAssign)) as RigidAssign;
	   	    		curRigidAssing.RemoteShoot(pos, vel, message.weapType);
		    }
		    else Debug.Log("DON'T FIND curNVID=" + curNVID + " IN AllObjects");
	    }
	    else //it's not a bullet and it's a transform
	    {
	    		pos = message.GetPos();
	    		angle = message.GetRot();
	    		vel = message.GetVel();
 	    		ts = message.timestamp;
			if (AllObjects.ContainsKey(curNVID))
		    {
				curExecuteObject = AllObjects[curNVID] as GameObject;
				if (curExecuteObject.networkView.isMine) return;
				curExecuteNRigidbody = curExecuteObject.GetComponent(typeof(NetworkRigidbody)) as NetworkRigidbody;
				// The message's Euler angles become a quaternion and are passed with the
				// timestamp.
				curExecuteNRigidbody.SaveNewState( pos, Quaternion.Euler(angle), vel, ts);
		    }
		    else Debug.Log("DON'T FIND curNVID=" + curNVID + " IN AllObjects");
	    }
}

	
	public virtual void OnPlayerConnected(NetworkPlayer player) 
	{
		    MonoBehaviour.print("In OnPlayerConnected player.ipAddress=" + player.ipAddress);
						// Both threads are told about the new client by its IP address.
						TCPReceiveThread.AddClientWithIp(player.ipAddress);
			    		TCPSendThread.AddClientWithIp(player.ipAddress);
	}
	
		public virtual void OnPlayerDisconnected(NetworkPlayer player) 
		{
				Debug.Log("In OnPlayerDisconnected player.ip=" + player.ipAddress);
				TCPReceiveThread.RemoveClientWithIp(player.ipAddress);
			    	TCPSendThread.RemoveClientWithIp(player.ipAddress);
			}

    public virtual void Main()
    {
    }

}
