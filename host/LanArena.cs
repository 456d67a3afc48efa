// A LAN level (a map's name ending in NET): Arena's ground, shots, pick-ups and HUD with the
// network side. NetworkLevelLoad and UDPConnectionGUI start the server or join it; the balls, the
// bots and NetCommonDatas are network prefabs, registered by name, that Network.Instantiate makes
// on every copy; the pick-ups and shots stay each copy's own. Art is blank.
using UnityEngine;

namespace GameHost {
	public static class LanArena {
		// A network ball: the body, health and weapon of Arena's, its network view, the mover of its
		// remote copies and RigidAssign, which sends its states and shots.
		static GameObject Ball(string name, string tag, string weaponTag, Rigidbody[] bullets, GameObject[] effects) {
			GameObject ball = Arena.Ball(name, tag, weaponTag, bullets, effects, true);
			ball.AddComponent(typeof(NetworkView));
			ball.AddComponent(typeof(NetworkRigidbody));
			RigidAssign assign = (RigidAssign)ball.AddComponent(typeof(RigidAssign));
			assign.weaponScript = (WeaponScript)ball.transform.Find("Weapon").GetComponent(typeof(WeaponScript));
			// Set as in the inspector: a new ball is looked at before its Start.
			BallHealthSystem health = (BallHealthSystem)ball.GetComponent(typeof(BallHealthSystem));
			health.playerWeapon = assign.weaponScript;
			health.bodyObject = ball.transform.Find("Body").gameObject;
			return Prefab(ball);
		}

		static GameObject Prefab(GameObject go) {
			Network.RegisterPrefab(go);
			return Engine.MakePrefab(go);
		}

		public static void Build() {
			// First, so its scripts hear of the connection before the others: the UDP manager it
			// makes then is there when the first ball arrives.
			GameObject level = new GameObject("NetworkLevelLoad");
			NetworkLevelLoad load = (NetworkLevelLoad)level.AddComponent(typeof(NetworkLevelLoad));
			load.ServerUDPM = Engine.MakePrefab(new GameObject("ServerUDPM", typeof(ServerUDPManager)));
			load.ClientUDPM = Engine.MakePrefab(new GameObject("ClientUDPM", typeof(ClientUDPManager)));
			level.AddComponent(typeof(UDPConnectionGUI));

			GameObject[] effects;
			Rigidbody[] bullets = Arena.Setup(out effects);
			// A shot fired on another copy flies here under NetCleanUp.
			foreach (Rigidbody bullet in bullets) ((NetCleanUp)bullet.gameObject.AddComponent(typeof(NetCleanUp))).enabled = false;
			// A ram's hit is shown on every copy.
			Network.RegisterPrefab(effects[2]);

			// A ball for each of the player's icons, and the bot.
			GameObject[] balls = new GameObject[4];
			for (int i = 0; i < balls.Length; i++) balls[i] = Ball("NetBall" + i, "Player", "PlayerWeapon", bullets, effects);
			GameObject bot = Ball("NetBot", "Enemy", "EnemyWeapon", bullets, effects);
			bot.AddComponent(typeof(NetAI));

			Arena.CameraRig();

			// The joysticks, as in Arena; NetWarBallManager gives the fire stick the player's ball.
			JoystickMove move;
			JoystickRotate1 fire;
			GameObject sticks = Arena.Joysticks(out move, out fire);

			GameObject domination = Arena.Domination();
			domination.AddComponent(typeof(NetworkView));

			// The player's side: the ball made in warm-up goes under this object, which also holds
			// its controls and health circles.
			GameObject controller = new GameObject("PlayerControl");
			NetPlayerRelativeControl control = (NetPlayerRelativeControl)controller.AddComponent(typeof(NetPlayerRelativeControl));
			control.moveJoystick = move;
			control.rotateJoystick = fire;
			Arena.HealthCircles(controller);
			NetWarBallManager manager = (NetWarBallManager)controller.AddComponent(typeof(NetWarBallManager));
			manager.warBallPrefabs = balls;
			manager.bonusesPrefab = Arena.Bonuses();
			manager.DominationObject = domination;

			((NetAIManager)new GameObject("NetAIManager").AddComponent(typeof(NetAIManager))).enemyPrefabs = new[] { bot };
			GameObject network = new GameObject("NetworkManager", typeof(NetworkView));
			NetworkManager networkManager = (NetworkManager)network.AddComponent(typeof(NetworkManager));
			networkManager.bullets = bullets;
			networkManager.NetworkCommonPrefab = Prefab(new GameObject("NetworkCommon", typeof(NetworkView), typeof(NetCommonDatas)));
			network.AddComponent(typeof(NetworkDatasExchange));

			new GameObject("RespawnScript", typeof(NetworkView), typeof(RespawnScript));
			Arena.Managers(sticks);
		}
	}
}
