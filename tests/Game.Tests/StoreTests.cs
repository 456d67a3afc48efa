/*
 * Tests drive the main menu's store through a Session and check the ints it saves to PlayerPrefs.
 * Each test writes a fresh PlayerPrefs file with its starting ints, opens the menu on that file
 * and taps the store button, element 104. It then taps and swipes list elements by id and reads
 * the prefs back. Pref reads the same file the session writes, because Play.Prefs makes it current
 * and Menu starts on its path.
 */
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests {
	public class StoreTests {
		// The main menu's store opened, over PlayerPrefs that start with these ints.
		static Session Store(params (string key, int value)[] prefs) {
			// Prefs must run before Menu, since its return value is the path Menu hands to Start.
			Session s = Play.Menu(Play.Prefs(prefs));
			s.Tap(104);
			return s;
		}

		// A goods cell (fractions of the list: 0.25 or 0.75 across and down), then YES.
		static void Buy(Session s, float x, float y) {
			s.Tap(157, x, y);
			s.Tap(157, 0.25f, 0.75f);
			// The two frames let the purchase be saved before a test reads the prefs.
			s.Run("frames 2");
		}

		static int Pref(string key) { return PlayerPrefs.GetInt(key); }
		static Mesh MeshOf(int id) { return ((MeshFilter)Play.Element(id).GetComponent(typeof(MeshFilter))).sharedMesh; }

		[Fact]
		public void CoinsBuyAGunAChargeArmourHealthAndAMapAndTheNextMatchHasTheGun() {
			Session s = Store(("coinsStore", 1000));
			s.Tap(157, 0.25f, 0.75f);
			Assert.Contains("Are you sure ?", s.Show());
			s.Tap(157, 0.25f, 0.75f);
			s.Run("frames 2");
			Assert.Equal(970, Pref("coinsStore"));
			Assert.Equal(1, Pref("GUN_minigun"));
			// The minigun's cell, the lower left, is grey now.
			Assert.Equal(Color.gray, MeshOf(157).colors[16]);
			Buy(s, 0.75f, 0.75f);
			Assert.Equal(1, Pref("charge_minigun"));
			// After a tap on element 158, the same lower left cell buys armour; after another tap
			// there, it buys a map.
			s.Tap(158);
			Buy(s, 0.25f, 0.75f);
			Assert.Equal(50, Pref("armorStore"));
			// One row on: health 50 comes to the lower left.
			s.Swipe(157, 0.5f, 0.75f, 0.5f, 0.35f, 4);
			s.Run("wait 1");
			Buy(s, 0.25f, 0.75f);
			Assert.Equal(50, Pref("healthStore"));
			s.Tap(158);
			Buy(s, 0.25f, 0.75f);
			Assert.Equal(32, Pref("mapquick"));
			// The five buys, in order, take 30, 3, 80, 80 and 100 coins, leaving 707.
			Assert.Equal(1000 - 30 - 3 - 80 - 80 - 100, Pref("coinsStore"));
			GameManager.StartQuickGame(0, 0, 0, BOT_COMPLEXITY_TYPES.EASY_BOT, 0, 0);
			s.Run("frames 2", "wait 3.5");
			WeaponScript weapon = Play.Health(Play.Player).playerWeapon;
			Assert.True(weapon.haveWeaponOfType(2));
			// The bought gun starts its match with 200 rounds, in slot 1 of weaponsAmmo.
			Assert.Equal(200, weapon.weaponsAmmo[1]);
			// The magazine is full, so the charge is kept.
			Assert.Equal(1, Pref("charge_minigun"));
		}

		[Fact]
		public void WithoutEnoughCoinsTheBoxSaysSoAndLeadsToTheCoinPacks() {
			Session s = Store(("coinsStore", 20));
			s.Tap(157, 0.25f, 0.75f);
			Assert.Contains("Not eonough money", s.Show());
			s.Tap(157, 0.25f, 0.75f);
			// Dismissing the box moves the goods list to offset 11, the coin packs.
			Assert.Equal(11, ((amGUIListGun)Play.Element(157)).elementOffset);
			Assert.DoesNotContain("Not eonough money", s.Show());
			Assert.Equal(20, Pref("coinsStore"));
			Assert.Equal(0, Pref("GUN_minigun"));
		}

		[Fact]
		public void TheInventoryShowsTheGunsTheirChargesArmourAndHealth() {
			Session s = Store(("coinsStore", 42), ("GUN_minigun", 1), ("update_minigun", 200), ("charge_minigun", 2), ("armorStore", 50), ("healthStore", 100));
			Mesh mesh = MeshOf(164);
			// Row one the minigun and its charges, row two the shotgun, not bought.
			Assert.Equal(Color.white, mesh.colors[12]);
			Assert.Equal(Color.white, mesh.colors[0]);
			Assert.NotEqual(Color.white, mesh.colors[16]);
			Assert.NotEqual(Color.white, mesh.colors[4]);
			// The charge counter shows the picture of two charges.
			Assert.Equal(2, (1 - mesh.uv[25].y) * 1024 / 27.8166f, 2);
			Assert.Contains("$ 42", s.Show());
			s.Tap(165);
			s.Run("frames 2");
			amGUIListPurchased inventory = (amGUIListPurchased)Play.Element(164);
			Assert.Equal("50", inventory.lables[1].text);
			Assert.Equal("100", inventory.lables[2].text);
		}

		[Fact]
		public void ACoinPackAddsItsCoinsOnlyWhenTheBillingAnswersPaid() {
			Session s = Store(("coinsStore", 5));
			// Three taps on 158 reach the coin packs; while answerPaid stays false, a buy there
			// leaves the coins at 5.
			for (int i = 0; i < 3; i++) s.Tap(158);
			s.Tap(157, 0.25f, 0.75f);
			s.Run("frames 2");
			Assert.Equal(5, Pref("coinsStore"));
			IW_Purchase.answerPaid = true;
			try {
				s.Tap(157, 0.25f, 0.75f);
				s.Run("frames 2");
			} finally {
				// The flag is static, so resetting it keeps later tests unpaid.
				IW_Purchase.answerPaid = false;
			}
			// The pack adds 100 to the starting 5.
			Assert.Equal(105, Pref("coinsStore"));
		}

		[Fact]
		public void TapjoyCallsGoToTheStandInWhichHasNoPoints() {
			Session s = Store();
			// The upper left cell's buy writes showOffers to the console, which Logged catches.
			Assert.Contains("showOffers", Play.Logged(() => Buy(s, 0.25f, 0.25f)));
			s = Play.Start("TapjoyPluginSample");
			s.Run("frames 10");
			Assert.Contains("Tap Points:0", s.Show());
			Assert.Contains("Tapjoy ShowOffers", s.Logged("click 240 155"));
		}
	}
}
