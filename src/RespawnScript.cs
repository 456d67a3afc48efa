using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public class RespawnPoint : MonoBehaviour {
	
	public			int	commandNumber;

}

/// <summary>
/// A queue entry; timer grows by 0.2 each RespawnTimer tick until it passes
/// GamePlayOptions.RespawnTimeForBalls.
/// </summary>
public class RespawnInfo {
	
	public 	GameObject	 					@object;
	public 	float		 					timer;
}

public class NetRespawnInfo : RespawnInfo{
	public	NetworkViewID					objectViewID;
	public	Vector3							newPosition;
	public	bool							positionReceived;
	
	/// <summary>
	/// The view ID is captured at once so a server reply can be matched to this entry later.
	/// </summary>
	public NetRespawnInfo (GameObject ballObject) {
		@object = ballObject;
		objectViewID = ballObject.networkView.viewID;
		newPosition = Vector3.zero;
		positionReceived = false;
		timer = 0;
	}
}

public class RespawnScript : MonoBehaviour {
	public	static 	Array	RespawnPoints;
	public	static	int		lastRespawnPoint;
	private			Array	respawnQueue;
	
	public	static	Array	activeRedPoints;	// создаваемые мячики для красных 
	
	public	static	Array	activeBluePoints; // создаваемые мячики для синих
	
	public	static	Array	activeNeytralPoints; // создаваемые мячики для нейтральных
	
	
	
	
	public	static	Array	RespawnShuffleForNet; // перетасованный список индексов поинтов воспавна 
	
	
	/// <summary>
	/// Sorts tagged points by commandNumber: 0 neutral, -1 blue, any other value red. Each point
	/// needs a RespawnPoint component, or this throws.
	/// </summary>
	public void Awake () {
		RespawnPoints = new Array();
		activeRedPoints = new Array();
		activeBluePoints = new Array();
		activeNeytralPoints = new Array();
		
		GameObject[] 	RespawnPointsGO = GameObject.FindGameObjectsWithTag("BallRespawnPoint");
		foreach (GameObject obj in RespawnPointsGO) {
			RespawnPoints.Add (obj.transform);
			RespawnPoint	respawnPoint = obj.GetComponent(typeof(RespawnPoint)) as RespawnPoint;
			if (respawnPoint.commandNumber == 0) { 
				activeNeytralPoints.Add (obj.transform);
			} else if (respawnPoint.commandNumber == -1) {
				activeBluePoints.Add (obj.transform);
			} else {
				activeRedPoints.Add (obj.transform);
			}
		}
		
		respawnQueue = new Array();
		InvokeRepeating("RespawnTimer",0.2F,0.2F); //вызов функции RespawnTimer каждые 0.2 сек
	
	}
	
	public	void Start () {
		// Only the server keeps the shuffled index list; clients ask it through RPC.
		if (Network.isServer) createNewShuffleArray(); // на сервере будет создаваться перетасованный массив поинтов для создания игроков
	}
	
	public void instantiateNewObject (GameObject ballObject) {
		if (NetworkOptions.isNetworkGame) { // если сетевая игра
			NetRespawnInfo		newObjectRespInfo	= new NetRespawnInfo (ballObject);
			respawnQueue.Add(newObjectRespInfo); // добавляем новый объект в очередь
			// The entry is queued before the position is requested, because on the server
			// UpdateRespawnQueueWithPosition looks it up at once.
			getNextRespawnNETPointFor (ballObject.networkView.viewID);
		} else { // если не сетевая игра
			var		newObjectRespInfo					  = new RespawnInfo();
			newObjectRespInfo.@object = ballObject;
			newObjectRespInfo.timer = 0;
			respawnQueue.Add(newObjectRespInfo); // добавляем новый объект в очередь
		}
	}
	
	
	
	// return a value of coordinates for team according number
	
	public static Vector3 getNextPointForTeam (int teamNumber) {
	
		// Team 1 uses neutral plus red points, -1 uses neutral plus blue, anything else uses all
		// of them.
		Array	listOfgroundPoints = new Array(activeNeytralPoints); // объединяем в стартовый список нейтральные поинты воспавна
		
		// выбираем тип поиска точки
		if (teamNumber == 1) { // иначе список будет состоять из активных Красных поинтов
			listOfgroundPoints = listOfgroundPoints.Concat (activeRedPoints);
		} else if (teamNumber == -1) {
			listOfgroundPoints = listOfgroundPoints.Concat (activeBluePoints);
		} else {
			listOfgroundPoints = listOfgroundPoints.Concat (activeRedPoints, activeBluePoints);
		}
	
		// Full list kept so the choice can fall back to it if every point is near a player.
		Array	listAllGroundPoints = new Array(listOfgroundPoints);
		

		
		// --------------------------------------------------------------------------------------
		// удаляем из текущего списка (listOfgroundPoints) точки, попадающие в радиус GamePlayOptions.deletionForRespawnRadius от игроков и ботов
		
		GameObject[]	gos;
		GameObject[]	enemyGos;
		
		 gos			= GameObject.FindGameObjectsWithTag ("Player");
		 enemyGos		= GameObject.FindGameObjectsWithTag ("Enemy");
		
		Array	totalGos = new Array ();
		totalGos = totalGos.Concat(gos, enemyGos); // soединяем массивы игроков и ботов
		
		foreach (GameObject ball in totalGos) { // перебираем объекты в массиве
		
			// Every point within deletionForRespawnRadius of a player or bot is removed.
			for(int i = 0; i < listOfgroundPoints.length; i ++) {
				if (Vector3.Distance(ball.transform.position, (listOfgroundPoints[i] as Transform).position) < GamePlayOptions.deletionForRespawnRadius) {					
					listOfgroundPoints.RemoveAt(i);
					i--;
				}
			}
		}
		
		// --------------------------------------------------------------------------------------
		
		if (listOfgroundPoints.length == 0) { // если delete неправильно отработал с этим условием, то восстанавливаем groundPoints перед его использованием
			Debug.Log ("NO TEAM POINTS FOR RESPAWN!!!!!");
			listOfgroundPoints = new Array(listAllGroundPoints);
		}
		
		int		randomIndex = Random.Range(0, listOfgroundPoints.length);
		return (listOfgroundPoints[randomIndex] as Transform).position;
	} 
	

	public void RespawnTimer () {
		// Entries removed during the loop step i back so the next entry is not skipped.
		for(int i = 0; i < respawnQueue.length; i++) {
			RespawnInfo	RespInfo = respawnQueue[i] as RespawnInfo;
			RespInfo.timer += 0.2f;
			if (RespInfo.timer > GamePlayOptions.RespawnTimeForBalls) {
				respawnQueue.RemoveAt (i);
				i -= 1;
				// In network play the position is applied only if the server answer has arrived;
				// otherwise the ball respawns where it is.
				_instantiateNewObject (RespInfo.@object, RespInfo);
			}
		}
	}
	
	public void _instantiateNewObject (GameObject ballObject, RespawnInfo respInfo) {
		if (ballObject == null) return; // если обьект удален (например, отключен от сервера клиент) - выходим из создания
		
		if (!NetworkOptions.isNetworkGame) { // если сетевая игра не выбрана
			if (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch) {// если игра в режиме "Захвати и Удержи"
				
				BallHealthSystem BallHS = ballObject.GetComponent(typeof(BallHealthSystem)) as BallHealthSystem;
				ballObject.transform.position = getNextPointForTeam (BallHS.teamNumber); // point of creation regarding team
				
			} else {
				ballObject.transform.position = getNextPointForTeam (0); // нейтральные точки без установки командного признака
			}
			
		} else if (ballObject.networkView.isMine) { // в сетевой игре запускаем только объекты владельца, так как остальные объекты синхронизируются через сервер
			if ((respInfo as NetRespawnInfo).positionReceived) { // если координаты уже полученны
				ballObject.transform.position = (respInfo as NetRespawnInfo).newPosition;
			} else { // если не полученны, то запрашиваем
				Debug.Log (ballObject.name + " don't receive position from server");	
			}
		}
		
		// если сетевая игра, то рожденгие мячика происходит через Rebirth
		if (ballObject.tag == "Enemy") { // если Бот
			GameSingleton.AIM.addEnemyObject (ballObject); // добавляем в список AIManager
			GameSingleton.FM.CreateFade (ballObject.transform.position + new Vector3(0, 0.7f, 0), ballObject.transform);
		} else { // если это игрок
			if (NetworkOptions.isNetworkGame) { // если сетевая игра
				NetWarBallManager	netWarBallManager = GameObject.FindObjectOfType(typeof(NetWarBallManager)) as NetWarBallManager;
				netWarBallManager.StartCoroutine(netWarBallManager.Rebirth(ballObject));
				
			} else { // если это одиночный режим
				WarBallManager		WBM = GameObject.FindObjectOfType(typeof(WarBallManager)) as WarBallManager;
				WBM.Rebirth();
			} 
		}
		// Needs "Body" with fx_shuriken, fx_devil and fx_god children, or this throws after
		// respawn.
		ballObject.transform.Find ("Body").Find("fx_shuriken").gameObject.active = false; // ныключаем эффекты способностей, если они остались включенными
		ballObject.transform.Find ("Body").Find("fx_devil").gameObject.active = false;
		ballObject.transform.Find ("Body").Find("fx_god").gameObject.active = false;
	}
	
	
	
	/// <summary>
	/// Example with 3 points: indexes 0,1,2 are drawn out in random order, such as 2,0,1.
	/// </summary>
	public void createNewShuffleArray () { // формирование перетасованного массива поинтов спавна для сервера
		RespawnShuffleForNet = new Array();
		Array	shuffleArray = new Array();
		
		int i;
		for (i = 0; i < RespawnPoints.length; i++) {
			shuffleArray.Add(i);
		}

		// shuffling of array		
		while (shuffleArray.length > 0) {
			i = Random.Range(0, shuffleArray.length);
			RespawnShuffleForNet.Add(shuffleArray[i]);
			shuffleArray.RemoveAt(i);
		}
	
	}
	
	// ------------------------------------------ Сетевые функции ------------------------------------
		
	// Поиск шара в массиве respawnQueue по указанному ViewID и обновление позиции
	
	public void UpdateRespawnQueueWithPosition (NetworkViewID ballViewID, Vector3 newPosition) {
		for(int i = 0; i < respawnQueue.length; i++) {
			NetRespawnInfo	RespInfo = respawnQueue[i] as NetRespawnInfo;
			if (RespInfo.objectViewID == ballViewID) { // Если объекты одинаковые
				RespInfo.newPosition = newPosition;
				RespInfo.positionReceived = true;
				return;
			}
		}
		Debug.Log ("ballViewID " + ballViewID + " wasn't found in respawnQueue!!!");
	}
	
	// Перезапись позиции для игрового объекта в очереди respawnQueue через сервер
	
	public void getNextRespawnNETPointFor (NetworkViewID ballViewID) {
		
		if (Network.isServer) { // Если сервер
			UpdateRespawnQueueWithPosition(ballViewID, getNextPositionOnServer());
		} else {
			networkView.RPC("RPCGetNextPointFromServer", RPCMode.Server, ballViewID); // вызываем RPC сервера
			
		}
	}
	
	// Получение следующей позиции для мяча на сервере
	
	public Vector3 getNextPositionOnServer () {
		int		RespawnIndex = Random.Range(0, RespawnShuffleForNet.length);
		int		shuffleIndex = (int)RespawnShuffleForNet[RespawnIndex];
		
		
		Vector3	newPosition = (RespawnPoints[shuffleIndex] as Transform).position; // координаты спавна
		RespawnShuffleForNet.RemoveAt(RespawnIndex);
		if (RespawnShuffleForNet.length == 0) createNewShuffleArray();
		return newPosition;
	}
	
	// --------------------------------------------------------------------------------------
	// sending messages to remote
	// --------------------------------------------------------------------------------------
	
	[RPC]
	public void RPCGetNextPointFromServer (NetworkViewID ballViewID, NetworkMessageInfo info) { // вызов со стороны клиента для получения случайной позиции спавна для объекта игрока
		Vector3	newPosition = getNextPositionOnServer();
		networkView.RPC ("RPCUpdatePositionOnClient", info.sender, ballViewID,
						 newPosition.x, newPosition.y, newPosition.z);
	}
	
	[RPC]
	public void RPCUpdatePositionOnClient (NetworkViewID ballViewID, float posX, float posY, float posZ) {		
		UpdateRespawnQueueWithPosition(ballViewID, new Vector3 (posX, posY, posZ));
	}
}
