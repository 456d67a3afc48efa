using UnityEngine;
using System;

[Serializable]
public static class GamePlayOptions
{
	// Match settings. MenuItemScript.TouchUp copies the chosen level's values here before loading
	// it; the defaults are what an empty menu item would copy (no bots, no limits).
	public static bool isCampaignGame = false;
	public static bool isDominationGame = false;
	public static bool isTeamDeathmatch = false;
	public static int currentCampaignLevelNumber = 0;
	public static int currentGamePoints = 0;
	public static int easyBotsInLevel = 0;
	public static int mediumBotsInLevel = 0;
	public static int hardBotsInLevel = 0;
	public static int redBotsInLevel = 0;
	// Every bot plus 1 for the local player.
	public static int currentPlayersAmount = 1;
	public static int currentMaximumPlayers = 0;
	// Seconds; 1 or less means no time limit.
	public static float gameTimeAmount = 0;
	// 0 means no frag limit.
	public static int countOfFragsToEndLevel = 0;
	// Below 1 means no point limit.
	public static float targetDominationPoints = 0;
	// 1 is red, -1 is blue.
	public static int playerTeamNumber = 1;
	public static string[] botsNamesInLevel = null;
	public static GameObject currentBonusPrefab = null;
	public static DatabaseInterface database = null;

	// Weapon tables, indexed from 0: pistol, minigun, shotgun, grenade, rocket, acid, gravy, plasma.
	// Magazine sizes; the pistol is effectively unlimited.
	public static int[] WeaponsAmmoMax = new int[] { 10000, 200, 30, 20, 15, 30, 30, 1 };
	// Seconds between shots; all below 1 so the first shot after spawn fires at once.
	public static float[] WeaponsShootDelay = new float[] { 0.4f, 0.8f, 0.8f, 0.9f, 0.9f, 0.9f, 0.6f, 0.5f };
	// Units per second; grenade and acid fly a scripted arc and then fall at 12.
	public static float[] BulletsVelocitys = new float[] { 25f, 30f, 25f, 12f, 15f, 12f, 15f, 10f };
	public static float[] WeaponsDamagesMax = new float[] { 20f, 12f, 15f, 50f, 60f, 20f, 40f, 100f };
	public static float[] WeaponsDamagesMin = new float[] { 10f, 6f, 8f, 15f, 30f, 10f, 40f, 100f };
	// Seconds; for grenade and acid this includes the arc.
	public static float[] BulletsLifeTime = new float[] { 1.0f, 1.0f, 0.5f, 2.0f, 2.0f, 2.0f, 2.0f, 5.0f };

	// Bot firing ranges are multiples of this.
	public static float RadiusForWeapons = 5f;

	// Grenade and acid arcs: landing ring [r, R] around the shooter, peak height H, flight time.
	public static float grenadeShotr = 3f;
	public static float grenadeShotR = 8f;
	public static float grenadeShotH = 3f;
	public static float grenadeShotDeltaTime = 1.0f;
	public static float acidShotr = 3f;
	public static float acidShotR = 8f;
	public static float acidShotH = 3f;
	public static float acidShotDeltaTime = 1.0f;

	// Grenade splash rings; the small radius gets the big damage.
	public static float grenadeSmallRadius = 1.5f;
	public static float grenadeMiddleRadius = 2.5f;
	public static float grenadeBigRadius = 3.5f;
	public static float grenadeBigDamage = 50f;
	public static float grenadeMiddleDamage = 30f;
	public static float grenadeSmallDamage = 15f;
	// Rocket: max damage inside the small radius, min damage out to the big one.
	public static float rocketSmallRadius = 1.5f;
	public static float rocketBigRadius = 3f;
	public static float acidDamageRadius = 1.5f;
	public static float PlasmaAnimationDelay = 0.5f;
	// Plasma scale at the start and end of its growth.
	public static float PlasmaRadiusStart = 1f;
	public static float PlasmaRadiusEnd = 7f;

	// Taran (ram) power-up.
	public static float taranRadius = 1.5f;
	public static float taranDamage = 50f;
	// Seconds before the same ball can be rammed again.
	public static float taranApplyTimer = 1.0f;
	public static float taranSearchEnemyRadius = 15f;

	// Damage multipliers for tougher bots.
	public static float DamageAbsorbForMediumBot = 0.75f;
	public static float DamageAbsorbForHardBot = 0.5f;
	public static float EasyBotTimeToSearchEnemy = 5f;

	// Seconds of the warning sound played before a power-up ends.
	public static float BonusesDisapSoundLength = 2f;
	public static float autoAimRadius = 10f;
	public static float playerMovementSpeed = 6f;
	public static float RespawnTimeForBalls = 3f;
	// Respawn points this close to a ball are skipped.
	public static float deletionForRespawnRadius = 5f;
	public static float radiusOfDominationpointsOwningZone = 3f;

	// Bot names by complexity; each bot takes one, so a list limits how many bots of it a match has.
	public static string[] botsEasyNamesArray = new string[] { "Rookie", "Newbie", "Imp", "Dummy", "Noob", "Pinky", "Bubble", "Sleepy", "Lucky", "Tiny" };
	public static string[] botsMediumNamesArray = new string[] { "Gilly", "Sonny", "Redneck", "Rusty", "Biker", "Spike", "Brick", "Rocky", "Bolt", "Scout" };
	public static string[] botsHardNamesArray = new string[] { "Looser", "Hamster", "Slicky", "Killer", "Tank", "Reaper", "Viper", "Hunter", "Blade", "Titan" };
}
