// The arena every offline level builds: a walled floor with pillars, the path points, respawn
// points, two teleports and the pick-ups, the player's ball with its joysticks and camera, the
// bot prefab, the managers the scripts find by name or type, and the HUD. Art is blank. LanArena
// builds the LAN levels from its pieces.
using UnityEngine;

namespace GameHost {
	/// <summary>
	/// Every method here creates scene objects directly. Build is the offline entry point, and
	/// Setup has to run before any ball is made because Ball needs the bullets and effects that
	/// Setup returns. Size drives the floor and the walls only; the path points, pick-ups and
	/// teleports use fixed coordinates that fall inside it.
	/// </summary>
	public static class Arena {
		/// <summary>
		/// The floor is Size by Size, so with 40 the walls stand at x or z = ±20, and every fixed
		/// position in this file (at most ±16) lies within them.
		/// </summary>
		public const float Size = 40;

		/// <summary>
		/// Expire destroys the object after the given number of seconds. When moving is true, a
		/// Rigidbody with gravity off is added, so the effect can be given a velocity without
		/// falling; only the grenade and acid explosions ask for this.
		/// </summary>
		static GameObject Effect(string name, float seconds = 1, bool moving = false) {
			GameObject go = new GameObject(name);
			((Expire)go.AddComponent(typeof(Expire))).seconds = seconds;
			if (moving) ((Rigidbody)go.AddComponent(typeof(Rigidbody))).useGravity = false;
			return Engine.MakePrefab(go);
		}

		/// <summary>
		/// The box is placed in world space, not under a parent. A trigger box reports overlaps but
		/// does not block, which is how the gravi walls are made.
		/// </summary>
		static GameObject Box(string name, string tag, Vector3 position, Vector3 size, bool trigger = false) {
			GameObject go = new GameObject(name);
			go.tag = tag;
			go.transform.position = position;
			BoxCollider box = (BoxCollider)go.AddComponent(typeof(BoxCollider));
			box.size = size;
			box.isTrigger = trigger;
			return go;
		}

		/// <summary>
		/// The child sits at its parent's origin. Passing active = false hides it, which Body uses
		/// for every effect and halo.
		/// </summary>
		static GameObject Child(GameObject parent, string name, bool active = true) {
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.active = active;
			return go;
		}

		// A ball's body: the power-up effects and the three halos, all hidden.
		static GameObject Body() {
			GameObject body = new GameObject("Body", typeof(MeshRenderer));
			foreach (string part in new[] { "fx_shuriken", "fx_god", "fx_devil", "halo", "halo_red", "halo_blue" }) Child(body, part, false);
			return body;
		}

		/// <summary>
		/// There are eight bullets, one per weapon index 0 to 7, named Bullet1 to Bullet8. Bullet i
		/// takes its speed from GamePlayOptions.BulletsVelocitys[i], so that array needs at least
		/// eight entries. All bullets share the same hit, acid-hit and acid-pool effects.
		/// </summary>
		static Rigidbody[] Bullets(GameObject explosion, GameObject acidExplosion, GameObject acidPool) {
			Rigidbody[] bullets = new Rigidbody[8];
			for (int i = 0; i < bullets.Length; i++) {
				GameObject go = new GameObject("Bullet" + (i + 1));
				go.tag = "BulletTag";
				go.layer = LayerMask.NameToLayer("bullet");
				((SphereCollider)go.AddComponent(typeof(SphereCollider))).radius = 0.2f;
				// As a trigger, the bullet reports what it touches instead of bouncing off it.
				go.collider.isTrigger = true;
				bullets[i] = (Rigidbody)go.AddComponent(typeof(Rigidbody));
				// With gravity off, a bullet keeps flying straight at whatever velocity it is
				// given.
				bullets[i].useGravity = false;
				CleanUp cleanUp = (CleanUp)go.AddComponent(typeof(CleanUp));
				cleanUp.weaponType = i;
				cleanUp.bulletVelocity = GamePlayOptions.BulletsVelocitys[i];
				cleanUp.explosionPrefab = explosion;
				cleanUp.acidExplosionPrefab = acidExplosion;
				cleanUp.acidPoolPrefab = acidPool;
				Engine.MakePrefab(go);
			}
			return bullets;
		}

		// A ball: its collider, health and weapon; the player's gets a placeholder body that
		// WarBallManager swaps for the chosen one. A network ball (net) has its body and the
		// network's domination info.
		internal static GameObject Ball(string name, string tag, string weaponTag, Rigidbody[] bullets, GameObject[] effects, bool net = false) {
			GameObject ball = new GameObject(name);
			ball.tag = tag;
			ball.layer = LayerMask.NameToLayer("BallLayer");
			// A radius of 0.5 with a height of 1 makes the capsule a sphere one unit across.
			CharacterController character = (CharacterController)ball.AddComponent(typeof(CharacterController));
			character.radius = 0.5f;
			character.height = 1;
			BallHealthSystem health = (BallHealthSystem)ball.AddComponent(typeof(BallHealthSystem));
			health.explosionAnim = effects[0];
			health.bloodAnim = effects[1];
			health.taranEffectAnimation = effects[2];
			ball.AddComponent(net ? typeof(NetInfoForDomination) : typeof(InfoForDomination));
			// Only the offline player gets the empty BodyTemp. The bot (tag Enemy) and any net
			// ball get a full Body with its hidden effects.
			if (tag == "Player" && !net) Child(ball, "BodyTemp");
			else Body().transform.parent = ball.transform;
			// Build finds this child by the name "Weapon", so the name must not change.
			GameObject weapon = Child(ball, "Weapon");
			weapon.tag = weaponTag;
			WeaponScript weaponScript = (WeaponScript)weapon.AddComponent(typeof(WeaponScript));
			weaponScript.Bullets = bullets;
			weaponScript.grenadeExplosion = effects[3];
			weaponScript.acidExplosion = effects[4];
			return ball;
		}

		/// <summary>
		/// The pick-up is placed in its parent's local space, half a unit up, and is named after
		/// its tag. Its trigger sphere has a radius of 0.7.
		/// </summary>
		static GameObject Bonus(Transform parent, string tag, BonusLogic.BonusKind kind, int weaponType, float amount, float x, float z) {
			GameObject go = new GameObject(tag, typeof(MeshRenderer));
			go.tag = tag;
			go.transform.parent = parent;
			go.transform.localPosition = new Vector3(x, 0.5f, z);
			SphereCollider sphere = (SphereCollider)go.AddComponent(typeof(SphereCollider));
			sphere.radius = 0.7f;
			sphere.isTrigger = true;
			BonusLogic bonus = (BonusLogic)go.AddComponent(typeof(BonusLogic));
			bonus.kind = kind;
			bonus.weaponType = weaponType;
			bonus.amount = amount;
			return go;
		}

		/// <summary>
		/// This makes fourteen pick-ups: two health, one armour, seven weapons, and one each of
		/// ammo, ram, quad and invulnerability. All of them sit on multiples of 8, the path grid's
		/// spacing.
		/// </summary>
		internal static GameObject Bonuses() {
			GameObject all = new GameObject("Bonuses");
			Transform t = all.transform;
			Bonus(t, "HealthRespawnPoint", BonusLogic.BonusKind.Health, 0, 50, -8, 0);
			Bonus(t, "HealthRespawnPoint", BonusLogic.BonusKind.Health, 0, 50, 8, 0);
			Bonus(t, "ArmorRespawnPoint", BonusLogic.BonusKind.Armor, 0, 50, 0, 8);
			string[] weapons = { "TommyGunRespawnPoint", "ShortgunRespawnPoint", "gGunRespawnPoint", "RocketRespawnPoint", "AcidRespawnPoint", "GraviRespawnPoint", "PlasmaRespawnPoint" };
			// Row i holds the (x, z) position of weapons[i].
			float[,] at = { { 0, -8 }, { -16, 8 }, { 16, -8 }, { -8, -16 }, { 8, 16 }, { -16, -8 }, { 0, 0 } };
			for (int i = 0; i < weapons.Length; i++)
				Bonus(t, weapons[i], BonusLogic.BonusKind.Weapon, i + 2, GamePlayOptions.WeaponsAmmoMax[i + 1], at[i, 0], at[i, 1]);
			Bonus(t, "TommyGunAmmoRespawnPoint", BonusLogic.BonusKind.Ammo, 2, 100, 8, -16);
			Bonus(t, "TaranRespawnPoint", BonusLogic.BonusKind.Taran, 0, 0, -8, 16);
			Bonus(t, "QuadRespawnPoint", BonusLogic.BonusKind.Quad, 0, 0, 16, 8);
			Bonus(t, "InvulRespawnPoint", BonusLogic.BonusKind.Invul, 0, 0, -16, 0);
			return Engine.MakePrefab(all);
		}

		// A 5 x 5 grid of path points, 8 apart, each joined to its neighbours.
		static PointScript[,] Points() {
			// The points are parented under this root, which carries RoundPointsManager.
			GameObject root = new GameObject("RoundPoints", typeof(RoundPointsManager));
			PointScript[,] grid = new PointScript[5, 5];
			for (int i = 0; i < 5; i++)
				for (int j = 0; j < 5; j++) {
					GameObject go = new GameObject("Point" + i + j);
					go.transform.parent = root.transform;
					// Index (i, j) maps to x = -16 + 8i and z = -16 + 8j. So Point00 is at (-16,
					// -16), Point22 at the origin and Point44 at (16, 16).
					go.transform.position = new Vector3(-16 + 8 * i, 0.5f, -16 + 8 * j);
					grid[i, j] = (PointScript)go.AddComponent(typeof(PointScript));
				}
			// The linking is a second pass because every neighbour must exist before it can be
			// referenced. Neighbours are added in the order -x, +x, -z, +z. A corner gets two
			// links, an edge point three and an inner point four.
			for (int i = 0; i < 5; i++)
				for (int j = 0; j < 5; j++) {
					System.Collections.Generic.List<PointScript> next = new System.Collections.Generic.List<PointScript>();
					if (i > 0) next.Add(grid[i - 1, j]);
					if (i < 4) next.Add(grid[i + 1, j]);
					if (j > 0) next.Add(grid[i, j - 1]);
					if (j < 4) next.Add(grid[i, j + 1]);
					grid[i, j].connectedPoints = next.ToArray();
				}
			return grid;
		}

		/// <summary>
		/// The trigger sphere has a radius of 1. near is the path point the teleport belongs to,
		/// and destination is the point it sends the ball to, with a transfer time of 0.5 seconds.
		/// </summary>
		static void Teleport(string name, Vector3 position, PointScript near, PointScript destination) {
			GameObject go = new GameObject(name);
			go.tag = "Teleport";
			go.transform.position = position;
			SphereCollider sphere = (SphereCollider)go.AddComponent(typeof(SphereCollider));
			sphere.radius = 1;
			sphere.isTrigger = true;
			TeleportScript teleport = (TeleportScript)go.AddComponent(typeof(TeleportScript));
			teleport.timeOfTransfer = 0.5f;
			teleport.associatedRoundPoint = near;
			teleport.connectedPoint = destination;
		}

		static GUITexture Stick(Transform parent, string name, Rect inset) {
			GameObject go = new GameObject(name, typeof(GUITexture));
			go.transform.parent = parent;
			// At zero scale, the texture's size comes from pixelInset alone.
			go.transform.localScale = Vector3.zero;
			GUITexture texture = go.guiTexture;
			texture.texture = Scenes.Blank(name, 128, 128);
			texture.pixelInset = inset;
			return texture;
		}

		// The domination points with their control zones, under one object AIManager switches on
		// in domination games.
		internal static GameObject Domination() {
			GameObject all = new GameObject("DominationObject", typeof(DominationManager));
			// One material is shared by both renderer slots of every point and by each point's
			// pointMaterial.
			Material look = new Material((Shader)null) { name = "point", mainTexture = Scenes.Blank("point", 128, 128) };
			foreach (Vector3 at in new[] { new Vector3(-8, 0.5f, 8), new Vector3(8, 0.5f, -8), new Vector3(0, 0.5f, 16) }) {
				GameObject go = new GameObject("DominationPoint", typeof(MeshRenderer));
				go.transform.parent = all.transform;
				go.transform.position = at;
				go.renderer.materials = new[] { look, look };
				DominationPoint point = (DominationPoint)go.AddComponent(typeof(DominationPoint));
				point.pointMaterial = look;
				GameObject zone = Child(go, "DominationControlZone");
				// Flat on the floor: a ball on the point enters it, and a sight line between balls
				// passes over it.
				float reach = GamePlayOptions.radiusOfDominationpointsOwningZone * 2;
				BoxCollider area = (BoxCollider)zone.AddComponent(typeof(BoxCollider));
				area.size = new Vector3(reach, 0.1f, reach);
				// The zone sits at its point's height, 0.5. A centre of 0.05 - 0.5 = -0.45
				// therefore puts the box between world y 0 and 0.1. If the radius were 3, the box
				// would be 6 by 0.1 by 6.
				area.center = new Vector3(0, 0.05f - at.y, 0);
				area.isTrigger = true;
				((DominationControlZone)zone.AddComponent(typeof(DominationControlZone))).dominationPoint = point;
			}
			// The whole tree starts inactive, the points and zones included.
			all.SetActiveRecursively(false);
			return all;
		}

		// The ground: floor, walls and pillars, the path points, the respawn points and the teleports.
		static void Ground() {
			// The floor and the pillars stop grenades; the outer walls stop the gravi gun too.
			Box("Floor", "CollidingWall", new Vector3(0, -0.5f, 0), new Vector3(Size, 1, Size)).layer = LayerMask.NameToLayer("Ground");
			for (int side = 0; side < 4; side++) {
				// Sides 0 and 1 are at x = -20 and x = 20, and sides 2 and 3 at z = -20 and z =
				// 20. Each wall is 1 thick, 2 high (centred at y = 1) and 40 long.
				Vector3 at = side < 2 ? new Vector3(side == 0 ? -Size / 2 : Size / 2, 1, 0) : new Vector3(0, 1, side == 2 ? -Size / 2 : Size / 2);
				Vector3 size = side < 2 ? new Vector3(1, 2, Size) : new Vector3(Size, 2, 1);
				Box("Wall", "CollidingWall", at, size);
				// The trigger copy shares the solid wall's place and size and differs only in tag.
				Box("Wall", "WallsForGravi", at, size, true);
			}
			// There are four 2-unit pillars at (±4, ±4). Each spans 3 to 5 on both axes, so it
			// stays clear of the grid points at 0 and ±8.
			foreach (float x in new[] { -4f, 4f })
				foreach (float z in new[] { -4f, 4f })
					Box("Pillar", "CollidingWall", new Vector3(x, 1, z), new Vector3(2, 2, 2));

			PointScript[,] points = Points();
			// Only even indices are used, a 3 by 3 set, and the centre is skipped, which leaves
			// eight respawn points. commandNumber is 1 on the x = -16 column, -1 on x = 16 and 0
			// in between. For example, Respawn02 is at (-16, 0.5, 0) with team 1.
			for (int i = 0; i < 5; i += 2)
				for (int j = 0; j < 5; j += 2) {
					if (i == 2 && j == 2) continue;
					GameObject go = new GameObject("Respawn" + i + j);
					go.tag = "BallRespawnPoint";
					go.transform.position = points[i, j].transform.position;
					((RespawnPoint)go.AddComponent(typeof(RespawnPoint))).commandNumber = i < 2 ? 1 : i > 2 ? -1 : 0;
				}
			// The teleports stand in opposite corners. Each one is tied to its nearest corner
			// point and sends the ball to the far corner: A goes from Point00 to Point44, and B
			// does the reverse.
			Teleport("TeleportA", new Vector3(-12, 0.5f, -12), points[0, 0], points[4, 4]);
			Teleport("TeleportB", new Vector3(12, 0.5f, 12), points[4, 4], points[0, 0]);
		}

		// The balls' effects (explosion, blood, ram, grenade and acid explosions), the shots, and the
		// sound and fade managers.
		static Rigidbody[] Shots(out GameObject[] effects) {
			// The order of this array is the index contract that Ball reads. Only the grenade and
			// acid explosions get a Rigidbody.
			effects = new[] { Effect("explosion"), Effect("blood"), Effect("ram"), Effect("grenadeExplosion", 1, true), Effect("acidExplosion", 1, true) };
			GameObject acidPool = Engine.MakePrefab(new GameObject("acidPool"));
			acidPool.layer = LayerMask.NameToLayer("oilspot");
			((AcidScript)acidPool.AddComponent(typeof(AcidScript))).timeToCleanUp = 5;
			Rigidbody[] bullets = Bullets(Effect("hit"), Effect("acidHit"), acidPool);

			SoundManager sounds = (SoundManager)new GameObject("SoundManager").AddComponent(typeof(SoundManager));
			sounds.taranDisappearing = Effect("taranDisappearing");
			sounds.invulDisappearing = Effect("invulDisappearing");
			sounds.quadDisappearing = Effect("quadDisappearing");
			sounds.dieSound = Effect("dieSound");
			// This fills as many slots as SoundManager's array already has, named shot1, shot2 and
			// so on.
			for (int i = 0; i < sounds.shotsSounds.Length; i++) sounds.shotsSounds[i] = Effect("shot" + (i + 1));
			sounds.missionFinishSound = Effect("missionFinish");
			sounds.plasmaExplosion = Effect("plasmaExplosion");
			sounds.inTeleport = Effect("inTeleport");
			sounds.outTeleport = Effect("outTeleport");
			sounds.dominationTakingComplete = Effect("dominationTakingComplete");
			sounds.netPlayerConnect = Effect("netPlayerConnect");
			((FadeManager)new GameObject("FadeManager").AddComponent(typeof(FadeManager))).fadeEffect = Effect("fade", 0.7f);
			return bullets;
		}

		// The main camera, above and behind the ball it follows.
		internal static FollowTransform CameraRig() {
			// The camera sits 14 up and 7 behind the rig. Since atan(14 / 7) ≈ 63.4°, a 63° pitch
			// aims it almost exactly at the rig's origin.
			GameObject rig = new GameObject("CameraRig");
			FollowTransform follow = (FollowTransform)rig.AddComponent(typeof(FollowTransform));
			GameObject view = Child(rig, "Main Camera");
			view.tag = "MainCamera";
			view.AddComponent(typeof(Camera));
			view.AddComponent(typeof(RotateScreen));
			view.transform.localPosition = new Vector3(0, 14, -7);
			view.transform.localRotation = Quaternion.Euler(63, 0, 0);
			return follow;
		}

		// What every level makes first: the HUD, GameManager, the level files, the ground, and the
		// effects and shots.
		internal static Rigidbody[] Setup(out GameObject[] effects) {
			// The ground comes before Shots, and Shots must finish before any ball exists, because
			// Ball reads the bullets and effects it returns.
			Hud.Build();
			MainMenu.BuildGameManager();
			Extras.LevelFiles();
			Ground();
			return Shots(out effects);
		}

		// The health and ammo circles: parent gets the HealthControls and holds them.
		internal static HealthControls HealthCircles(GameObject parent) {
			HealthControls controls = (HealthControls)parent.AddComponent(typeof(HealthControls));
			// The two 64-pixel circles share the same y. The ammo circle starts 70 pixels right of
			// the health circle, leaving a 6-pixel gap.
			controls.healthCircle = Stick(parent.transform, "healthCircle", new Rect(10, -74, 64, 64));
			controls.ammoCircle = Stick(parent.transform, "ammoCircle", new Rect(80, -74, 64, 64));
			return controls;
		}

		// The joysticks, in layout pixels: the move stick bottom left, the fire stick bottom right.
		internal static GameObject Joysticks(out JoystickMove move, out JoystickRotate1 fire) {
			GameObject sticks = new GameObject("DualJoysticks");
			// Both sticks are 200 pixels square. The cross is 64 pixels, centred on its own origin
			// by the -32 offset.
			move = (JoystickMove)Stick(sticks.transform, "JoystickMove", new Rect(60, 60, 200, 200)).gameObject.AddComponent(typeof(JoystickMove));
			fire = (JoystickRotate1)Stick(sticks.transform, "JoystickFire", new Rect(-260, 60, 200, 200)).gameObject.AddComponent(typeof(JoystickRotate1));
			fire.crossTexture = Stick(sticks.transform, "Cross", new Rect(-32, -32, 64, 64));
			return sticks;
		}

		// The last managers: the pause manager, which hides the joysticks, and the frags system.
		internal static void Managers(GameObject sticks) {
			((PauseManagerScript)new GameObject("PauseManagerScript").AddComponent(typeof(PauseManagerScript))).DualJoysticks = sticks;
			new GameObject("FragsSystem", typeof(FragsSystemScript));
		}

		/// <summary>
		/// The player stays in the scene, while the bot becomes a prefab that AIManager spawns.
		/// Both use the same bullets and effects. Managers runs last because the pause manager
		/// needs the joystick root created above.
		/// </summary>
		public static void Build() {
			GameObject[] effects;
			Rigidbody[] bullets = Setup(out effects);

			GameObject player = Ball(GUIManagerMainScene.GetPlayerName(), "Player", "PlayerWeapon", bullets, effects);
			GameObject bot = Engine.MakePrefab(Ball("Bot", "Enemy", "EnemyWeapon", bullets, effects));
			// AI goes on the object returned by MakePrefab, not on the one Ball built.
			bot.AddComponent(typeof(AI));

			CameraRig().targetTransform = player.transform;

			((BallHealthSystem)player.GetComponent(typeof(BallHealthSystem))).healthControls = HealthCircles(new GameObject("HealthControls"));

			JoystickMove move;
			JoystickRotate1 fire;
			GameObject sticks = Joysticks(out move, out fire);
			fire.warBall = player.transform;
			// This lookup depends on the child name set in Ball.
			fire.playerWeapon = (WeaponScript)player.transform.Find("Weapon").GetComponent(typeof(WeaponScript));

			GameObject controller = new GameObject("PlayerControl");
			PlayerRelativeControl prc = (PlayerRelativeControl)controller.AddComponent(typeof(PlayerRelativeControl));
			prc.warBall = player.transform;
			prc.moveJoystick = move;
			prc.rotateJoystick1 = fire;
			WarBallManager balls = (WarBallManager)controller.AddComponent(typeof(WarBallManager));
			// Each of the four bodies is a fresh Body, and all four use the same blood effect.
			balls.bodyPrefabs = new GameObject[4];
			for (int i = 0; i < balls.bodyPrefabs.Length; i++) balls.bodyPrefabs[i] = Engine.MakePrefab(Body());
			balls.bloodPrefabs = new[] { effects[1], effects[1], effects[1], effects[1] };
			// The fourteen pick-ups from Bonuses become the default set handed to WarBallManager.
			balls.defaultBonusPrafab = Bonuses();

			AIManager ai = (AIManager)new GameObject("AIManager").AddComponent(typeof(AIManager));
			ai.enemyPrefabs = new[] { bot };
			ai.DominationObject = Domination();
			new GameObject("RespawnScript", typeof(RespawnScript));
			Managers(sticks);
		}
	}
}
