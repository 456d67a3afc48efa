using UnityEngine;
using System.Collections;

public class NetWarBallManager : MonoBehaviour {

	public GameObject	bonusesPrefab;							// Префаб с бонусами

	public	GameObject[]	warBallPrefabs;						// массив Префабов мячиков для спавна в игре

	public static	bool	endOfGame = false; // закончена ли игра
	
	public	GameObject	DominationObject = null; // префаб Контрольной точки для режима "Захвати и Удержи" 
	
	private string		stringForBTRemoteInstantiating;
	
	/// <summary>
	/// Sends stringForBTRemoteInstantiating as it stands; nothing in this class assigns it, so it
	/// holds whatever was set before the call.
	/// </summary>
	public void BTInstantiateRemotePlayer () {
		
			GameKitBinding.sendData("BTManager", "instantiateRemotePlayer", stringForBTRemoteInstantiating, false);
		
	}
	
	
	public void Awake () {
		endOfGame = false;
		
	}
	
	/// <summary>
	/// Network respawn path: locks the ball in waitForRebirth, waits 1 s, plays the fade 0.7 units
	/// above the ball, waits 0.3 s more, then restores layer, body, position, controls, health and
	/// weapon. Controls come from this manager's object, not from newObject.
	/// </summary>
	public IEnumerator Rebirth (GameObject newObject) { 
		
		RigidAssign RA = newObject.GetComponent(typeof(RigidAssign)) as RigidAssign;
		NetPlayerRelativeControl 	PRC = gameObject.GetComponent(typeof(NetPlayerRelativeControl)) as NetPlayerRelativeControl;
		BallHealthSystem 	BHSs = newObject.GetComponent(typeof(BallHealthSystem)) as BallHealthSystem;
		FadeManager 		FMs  = GameObject.FindObjectOfType(typeof(FadeManager)) as FadeManager;
		
		RA.waitForRebirth = true;
		
		yield return new WaitForSeconds (1);
		
		FMs.CreateFade (newObject.transform.position + new Vector3(0, 0.7f, 0), newObject.transform);
		
		yield return new WaitForSeconds (0.3f);
		
		// Layer 13 must match the "BallLayer" name used by WarBallManager.Rebirth; if the layer
		// table changes, this number must change with it.
		newObject.layer = 13; // "BallLayer"
		newObject.SetActiveRecursively(true); // shown again, as WarBallManager.Rebirth does
		
		// Position is reset after the delays, so the ball reappears only after the fade has
		// started.
		RA.SetInitiallPosition();
		PRC.stopMoving = false;
		PRC.rotateJoystick.stopMoving = false;
		BHSs.Initialize();
		BHSs.playerWeapon.Rebirth();
	}
	
	
	
	/// <summary>
	/// Called from both OnConnectedToServer and OnServerInitialized, so each machine spawns exactly
	/// one ball of its own through Network.Instantiate in group 0.
	/// </summary>
	public void WarmUpStart () {
		Debug.Log ("In WarmUpStart");
		if (GamePlayOptions.isDominationGame) {
			DominationObject.SetActiveRecursively(true);			// Включаем общую контрольную точку
		}
		// Создаем мяч
		int					iconIndex = GUIManagerMainScene.GetPlayerIcon(); // номер слота с мячиком
		GameObject 				WarBall = null;
		RigidAssign				RA = null;
		
		// iconIndex must be a valid index into warBallPrefabs, or this throws before any ball
		// exists.
		WarBall = Network.Instantiate(warBallPrefabs[iconIndex], Vector3.zero, warBallPrefabs[iconIndex].transform.rotation, 0) as GameObject; // instantiate new ball for player
		
		RA = WarBall.GetComponent(typeof(RigidAssign)) as RigidAssign;
		BallHealthSystem		BallHS = WarBall.GetComponent(typeof(BallHealthSystem)) as BallHealthSystem;
		BallHS.healthControls = this.gameObject.GetComponent(typeof(HealthControls)) as HealthControls;
		
		// Halo team colour applies only in team modes; free-for-all balls keep the prefab's halo.
		if (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch) {
			RA.SetHaloToTeam (GamePlayOptions.playerTeamNumber); // устанавливаем состояние в Halo объекта в соответствии
																 // с номером команды, которой он принадлежит
		}
		
		// Настраиваем NetPlayerRelativeControl под управляемый мяч

		NetPlayerRelativeControl	NPRC = this.gameObject.GetComponent(typeof(NetPlayerRelativeControl)) as NetPlayerRelativeControl;
		NPRC.warBall = WarBall.transform;
		NPRC.character = WarBall.GetComponent(typeof(CharacterController)) as CharacterController;
		NPRC.rotateJoystick.playerWeapon = BallHS.playerWeapon;
		NPRC.rotateJoystick.warBall = WarBall.transform;
		
		// Назначаем мяч дочерним игровым объектом к контроллеру
		
		WarBall.transform.parent = this.transform;
		
		// Передаем Transform мяча в FollowTransform

		FollowTransform			FT = GameObject.FindObjectOfType(typeof(FollowTransform)) as FollowTransform;
		FT.targetTransform = WarBall.transform;
	}
	
	/// <summary>
	/// Bonuses, starting position and bots wait until warm-up ends; the halo is set again after
	/// SetInitiallPosition.
	/// </summary>
	public void AfterWarmUp () {
		// создаем обьект для бонусов
		Instantiate (bonusesPrefab, bonusesPrefab.transform.position, bonusesPrefab.transform.rotation);

		// Устанавливаем мяч на начальные позиции
		
		NetPlayerRelativeControl	NPRC = this.gameObject.GetComponent(typeof(NetPlayerRelativeControl)) as NetPlayerRelativeControl;
		RigidAssign					RA = NPRC.warBall.gameObject.GetComponent(typeof(RigidAssign)) as RigidAssign;
		RA.SetInitiallPosition();
		if (GamePlayOptions.isDominationGame || GamePlayOptions.isTeamDeathmatch) {
		RA.SetHaloToTeam (GamePlayOptions.playerTeamNumber); 	// устанавливаем состояние в Halo объекта в соответствии
																// с номером команды, которой он принадлежит
		}
		
		
		
		// на сервере создаем боты
		if (NetworkOptions.isNetworkGame) {												// запуск ботов на сервере
			// Bots are created only on the server, so each networked match gets a single set of
			// bots.
			if (Network.isServer) {												// Проверяем - является ли аппарат сервером
				NetworkManager	NM = GameObject.FindObjectOfType(typeof(NetworkManager)) as NetworkManager;
				NM.CreatingBotsInServer();
			}
		}
		GameSingleton.FSS.StartGameTimer();						// Стартуем таймер отсчета учитываемый StartScript
	
	}
	
	public void OnConnectedToServer () {
		WarmUpStart ();
	}
	
	public void OnServerInitialized () {
		WarmUpStart ();
	}
	
	/// <summary>
	/// Server-side cleanup: buffered RPCs of the leaving player go first, so later joiners do not
	/// replay them for objects that are then destroyed.
	/// </summary>
	public void OnPlayerDisconnected (NetworkPlayer player){
		Debug.Log("Server destroying player");
		Network.RemoveRPCs(player, 0);
		Network.DestroyPlayerObjects(player);
	}
}
