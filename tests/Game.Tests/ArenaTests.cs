/*
 * Plays whole matches and checks rules of play against the game's own objects. Each test starts
 * from Play.Menu or Play.Match, drives input and game time through Session.Run and Session.Tap,
 * and then reads positions, health and weapon fields, PlayerPrefs, static flags and HUD numbers.
 * Tests that move a ball set its position directly and run some frames before asserting.
 */
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests {
	public class ArenaTests {
		/// <summary>
		/// The tests count as a ball's shots the CleanUp objects still in the scene whose Emmiter
		/// is that ball's transform.
		/// </summary>
		static CleanUp[] Shots(GameObject from) {
			return Object.FindObjectsOfType(typeof(CleanUp)).Cast<CleanUp>().Where(c => c.Emmiter == from.transform).ToArray();
		}

		/// <summary>
		/// Always passes 24 as the third argument; the tests read vertex 104 against health and
		/// vertex 120 against armour.
		/// </summary>
		static int HudNumber(int vertex) { return Session.HudNumber(GameElements.@object, vertex, 24); }

		[Fact]
		public void AQuickDeathmatchCountsDownThenItsBotsSpawnHuntAndShoot() {
			Session s = Play.Menu();
			// These two taps must lead to the first map of Levels.Maps.
			s.Tap(102);
			s.Tap(206);
			s.Run("frames 3");
			Assert.Equal(Levels.Maps[0], Application.loadedLevelName);
			Assert.True(Play.Shown(5));
			Vector3[] spawns = GameObject.FindGameObjectsWithTag("BallRespawnPoint").Select(g => g.transform.position).ToArray();
			Assert.Equal(3, Play.Bots.Length);
			// xUnit compares Vector3 with Equals, so every ball must stand exactly on a
			// BallRespawnPoint.
			Assert.All(Play.Bots.Append(Play.Player), b => Assert.Contains(b.transform.position, spawns));
			Vector3 start = Play.Player.transform.position;
			// The drag before the three-second wait must leave the player exactly at start.
			s.Run("down 80 240", "move 130 240", "wait 1", "up");
			Assert.Equal(start, Play.Player.transform.position);
			s.Run("wait 3");
			Assert.True(Play.Shown(0));
			// LINQ Contains uses Equals too, so a bot that is off its spawn by any amount counts
			// as moved.
			Assert.Contains(Play.Bots, b => !spawns.Contains(b.transform.position));
			s.Run("wait 10");
			Assert.Contains(Play.Bots, b => Shots(b).Length > 0 || Play.Health(b).fragCount > 0 || Play.Health(b).healthPoints < 100);
			Assert.Equal(0, Engine.ExceptionCount);
		}

		[Fact]
		public void TheSticksMoveAndFireAndEachWeaponFiresItsOwnWay() {
			string[] guns = { "minigun", "shotgun", "grenade", "rocket", "acid", "gravy", "plasma" };
			// Each update_<gun> pref takes WeaponsAmmoMax at the gun's index plus one, so the
			// minigun reads slot 1 and the plasma gun slot 7.
			string prefs = Play.Prefs(guns.SelectMany((gun, i) => new[] { ("GUN_" + gun, 1), ("update_" + gun, GamePlayOptions.WeaponsAmmoMax[i + 1]) }).ToArray());
			Session s = Play.Match(0, 0, 0, prefs);
			GameObject player = Play.Player;
			Vector3 start = player.transform.position;
			s.Run("down 80 240", "move 130 240", "wait 0.5", "up");
			Assert.True(player.transform.position.x > start.x + 1);
			player.transform.position = new Vector3(0, 0.5f, -12);
			player.transform.rotation = Quaternion.identity;
			WeaponScript weapon = Play.Health(player).playerWeapon;
			// Pistol: one shot from a tap on the fire stick, straight ahead.
			s.Run("tap 400 240");
			Assert.Single(Shots(player));
			// A tap on the HUD strip takes the minigun: a burst of five that costs five rounds.
			s.Run("wait 2", "tap " + Play.At(7, 1.5f / 8));
			Assert.Equal(2, weapon.weaponType);
			s.Run("tap 400 240", "wait 1");
			Assert.Equal(195, PlayerPrefs.GetInt("update_minigun"));
			// weaponsAmmo is indexed by weaponType - 1, so the minigun, type 2, is slot 1.
			Assert.Equal(195, weapon.weaponsAmmo[1]);
			// Read as expected[type - 1]: type 3 expects five shots, and types 4 to 8 expect one
			// each.
			int[] expected = { 0, 0, 5, 1, 1, 1, 1, 1 };
			for (int type = 3; type <= 8; type++) {
				s.Run("wait 3");
				weapon.changeWeaponTo(type);
				s.Run("key JoystickButton0");
				// The All check needs the previous weapon's shots to be gone by now, because Shots
				// counts every one still present.
				CleanUp[] shots = Shots(player);
				Assert.Equal(expected[type - 1], shots.Length);
				// A shot carries a weaponType one lower than its weapon's, so a type 3 weapon
				// fires shots marked 2.
				Assert.All(shots, c => Assert.Equal(type - 1, c.weaponType));
				if (type == 4 || type == 6) Assert.Equal("ShotHigh", shots[0].name);
			}
			Assert.False(weapon.haveWeaponOfType(8));
		}

		[Fact]
		public void ABonusIsTakenAndATeleportCarriesTheBallAcross() {
			Session s = Play.Match(0, 0, 0);
			GameObject player = Play.Player;
			BonusLogic armour = Object.FindObjectsOfType(typeof(BonusLogic)).Cast<BonusLogic>().First(b => b.kind == BonusLogic.BonusKind.Armor);
			player.transform.position = armour.transform.position;
			s.Run("frames 3");
			// The armour pick-up lands in ammoPoints, 50 here, and HUD vertex 120 shows the same
			// number.
			Assert.Equal(50f, Play.Health(player).ammoPoints);
			Assert.Equal(50, HudNumber(120));
			Assert.False(armour.isAvailable);
			// The test relies on this spot carrying the ball to within one unit of (16, 0.9, 16)
			// in two seconds; moving either point in the map breaks it.
			player.transform.position = new Vector3(-12, 0.5f, -12);
			s.Run("wait 2");
			Assert.True(Vector3.Distance(new Vector3(16, 0.9f, 16), player.transform.position) < 1);
		}

		// The store's health adds 50 to the player's most; a copy told of a pick-up adds what it is sent.
		[Fact]
		public void AHealthBoxHealsABallUpToItsOwnMostAndABotKeepsTheRoundsOfAGunItTakes() {
			Session s = Play.Match(1, 0, 0, Play.Prefs(("healthStore", 50)));
			GameObject player = Play.Player, bot = Play.Bots[0];
			((BaseAI)bot.GetComponent(typeof(BaseAI))).StopAllInvokesAfterDie();
			BallHealthSystem mine = Play.Health(player), its = Play.Health(bot);
			BonusLogic[] boxes = Object.FindObjectsOfType(typeof(BonusLogic)).Cast<BonusLogic>().Where(b => b.kind == BonusLogic.BonusKind.Health).ToArray();
			mine.StartCoroutine(mine.ApplyDamage(40, bot, 0, false));
			its.StartCoroutine(its.ApplyDamage(60, player, 0, false));
			s.Run("frames 2");
			// 110 = 150 - 40: healthStore lifts the player's most to 150, while the bot drops from
			// 100 to 40.
			Assert.Equal(110f, mine.healthPoints);
			player.transform.position = boxes[0].transform.position;
			bot.transform.position = boxes[1].transform.position;
			s.Run("frames 3");
			// A box adds up to 50 but stops at the ball's most, so the player goes from 110 to 150
			// and the bot from 40 to 90.
			Assert.Equal(150f, mine.healthPoints);
			Assert.Equal(90f, its.healthPoints);
			mine.RPCAddHealth(20);
			its.RPCAddHealth(5);
			// RPCAddHealth caps the same way and takes effect at once: 150 + 20 stays 150, and 90
			// + 5 gives 95.
			Assert.Equal(150f, mine.healthPoints);
			Assert.Equal(95f, its.healthPoints);
			BonusLogic gun = Object.FindObjectsOfType(typeof(BonusLogic)).Cast<BonusLogic>().First(b => b.kind == BonusLogic.BonusKind.Weapon);
			bot.transform.position = gun.transform.position;
			s.Run("frames 3");
			Assert.True(its.playerWeapon.haveWeaponOfType(gun.weaponType));
			Assert.Equal((int)gun.amount, its.playerWeapon.weaponsAmmo[gun.weaponType - 1]);
		}

		[Fact]
		public void HitsLowerArmourThenHealthAndAKillCountsAFragAndTheBotRespawns() {
			Session s = Play.Match(1, 0, 0);
			GameObject player = Play.Player;
			BallHealthSystem mine = Play.Health(player);
			mine.ammoPoints = 30;
			// The 30 armour absorbs 30 of the 50 damage, and the other 20 comes off health, taking
			// it from 100 to 80.
			mine.StartCoroutine(mine.ApplyDamage(50, Play.Bots[0], 0, false));
			s.Run("frames 2");
			Assert.Equal(0f, mine.ammoPoints);
			Assert.Equal(80f, mine.healthPoints);
			Assert.Equal(80, HudNumber(104));
			GameObject bot = Play.Kill(s);
			Assert.Equal(1, mine.fragCount);
			Assert.False(Play.Health(bot).bodyObject.active);
			Assert.Contains("YOU", Play.KillBanner.text);
			// 3.5 seconds must cover the bot's respawn, after which it is back at 100 health.
			s.Run("wait 3.5");
			Assert.True(Play.Health(bot).bodyObject.active);
			Assert.Equal(100f, Play.Health(bot).healthPoints);
		}

		[Fact]
		public void PauseHoldsTheMatchAndLeaveReturnsToTheMenu() {
			Session s = Play.Match(3, 0, 0);
			// Element 10 pauses the match, 20 resumes it, and 10 followed by 21 leaves for the
			// main menu.
			s.Tap(10);
			Assert.True(Play.Shown(2));
			Vector3[] before = Play.Bots.Select(b => b.transform.position).ToArray();
			s.Run("wait 2");
			Assert.Equal(before, Play.Bots.Select(b => b.transform.position).ToArray());
			s.Tap(20);
			s.Run("wait 1");
			Assert.True(Play.Shown(0));
			Assert.NotEqual(before, Play.Bots.Select(b => b.transform.position).ToArray());
			s.Tap(10);
			s.Tap(21);
			s.Run("frames 2");
			Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
		}

		[Fact]
		public void TheMatchEndsAtTheFragLimitWithTheScoreboard() {
			Session s = Play.Match(1, 1, 0);
			Play.Kill(s);
			s.Run("wait 1.5");
			Assert.True(WarBallManager.endOfGame);
			Assert.True(Play.Shown(2));
			Assert.True(Play.Shown(32));
			Assert.StartsWith(" 1. " + GUIManagerMainScene.GetPlayerName(), ((amGUILabel)Play.Element(52)).text);
			// " 01" is the single frag written with two digits.
			Assert.StartsWith(" 01", ((amGUILabel)Play.Element(53)).text);
		}

		[Fact]
		public void TheRightBarFollowsTheBestEnemyDeadOrAlive() {
			Session s = Play.Match(1, 5, 0);
			BallHealthSystem mine = Play.Health(Play.Player);
			// 200 damage against 100 health lets the bot kill the player; vertex 168, read with
			// 30, must still show that 1 while the bot lies dead.
			mine.StartCoroutine(mine.ApplyDamage(200, Play.Bots[0], 0, false));
			s.Run("wait 3.5");
			Play.Kill(s);
			s.Run("wait 1.5");
			Assert.False(Play.Health(Play.Bots[0]).bodyObject.active);
			Assert.Equal(1, Session.HudNumber(GameElements.@object, 168, 30));
		}

		[Fact]
		public void BotsSeeAndShootABallStandingWhereItTookAPickUp() {
			Session s = Play.Match(1, 0, 0);
			GameObject player = Play.Player, bot = Play.Bots[0];
			BonusLogic armour = Object.FindObjectsOfType(typeof(BonusLogic)).Cast<BonusLogic>().First(b => b.kind == BonusLogic.BonusKind.Armor);
			player.transform.position = armour.transform.position;
			s.Run("frames 3");
			// The bot is placed six units off along x; it must target the player and bring health
			// plus armour, 100 + 50, below 150.
			bot.transform.position = player.transform.position + new Vector3(6, 0, 0);
			s.Run("wait 3");
			Assert.Same(player.transform, ((BaseAI)bot.GetComponent(typeof(BaseAI))).target);
			Assert.True(Play.Health(player).healthPoints + Play.Health(player).ammoPoints < 150);
		}

		// Bots at 0, 0.5 and -0.3 around the player: the nearest is taken, then the arrows step on.
		[Fact]
		public void TheTargetKeysStepFromTheNearestBotToTheNextOneEachWay() {
			Session s = Play.Match(3, 0, 0);
			GameObject player = Play.Player;
			GameObject[] bots = Play.Bots;
			float[] angles = { 0, 0.5f, -0.3f };
			for (int i = 0; i < 3; i++) {
				((BaseAI)bots[i].GetComponent(typeof(BaseAI))).StopAllInvokesAfterDie();
				// Distances of 4, 5 and 6 make bot 0 the nearest. By angle the order is bot 2, bot
				// 0, bot 1, so UpArrow reaches bot 1 and two DownArrows reach bot 2.
				bots[i].transform.position = player.transform.position + new Vector3(Mathf.Cos(angles[i]), 0, Mathf.Sin(angles[i])) * (4 + i);
			}
			WeaponScript weapon = Play.Health(player).playerWeapon;
			s.Run("frames 2");
			Assert.Same(bots[0].transform, weapon.targetTransform);
			s.Run("key UpArrow");
			Assert.Same(bots[1].transform, weapon.targetTransform);
			s.Run("key DownArrow", "key DownArrow");
			Assert.Same(bots[2].transform, weapon.targetTransform);
		}

		[Fact]
		public void TheMatchEndsWhenTheTimeRunsOut() {
			Session s = Play.Match(1, 0, 10);
			// Waits one second past the 10 given as Match's third argument.
			s.Run("wait 11");
			Assert.True(WarBallManager.endOfGame);
			Assert.True(Play.Shown(2));
		}
	

		[Fact]
		public void BotsPathAroundAMissingLinkByTheShortestWay() {
			Play.Match(0, 0, 0);
			PointScript[] points = RoundPointsManager.roundPointList;
			PointScript Point(int i, int j) { return points.Single(p => p.name == "Point" + i + j); }
			// Cut the direct way along the bottom row between columns 1 and 2.
			Point(1, 0).connectedPoints = Point(1, 0).connectedPoints.Where(p => p != Point(2, 0)).ToArray();
			BaseAStarResult result = new BaseAStarResult();
			BaseAStarAlgorythm.FindPath(Point(0, 0), Point(3, 0), result);
			string[] path = result.pathList.Cast<PointScript>().Select(p => p.name).ToArray();
			// Along the row the path would be 4 points, 00-10-20-30; the cut adds a two-point
			// detour, for 6 in all.
			Assert.Equal(6, path.Length);
			Assert.Equal("Point00", path[0]);
			Assert.Equal("Point30", path[5]);
			// Zip with Skip(1) pairs each point with the next, so every step of the path is
			// checked.
			Assert.DoesNotContain(path.Zip(path.Skip(1)), step => step.First == "Point10" && step.Second == "Point20");
		}
	}
}
