// The store in the main menu (menu 4): STORE with its coin label, the goods list 157 with its
// confirm box and page button 158, the inventory list 164 with its page button 165, and IW_Test,
// which hands the coin packs to the App Store bridge. Also the bridge's and Tapjoy's test screens.
using UnityEngine;

namespace GameHost {
	public static class StoreMenu {
		// A picture per row of the lists: 0-7 guns, 8-11 armour and health, 12-13 maps, 14-16 coin
		// packs (one past the last is read too).
		static int[] Frames() {
			int[] frames = new int[18];
			for (int i = 0; i < frames.Length; i++) frames[i] = i;
			return frames;
		}

		public static void Build(GUIManagerMainScene gui, amGUIElement menu) {
			STORE store = (STORE)new GameObject("STORE").AddComponent(typeof(STORE));
			store.Manager = gui;
			store.lables = new[] { Gui.Label(menu, "Coins", 0, 300, -290, "") };
			new GameObject("IW_Test", typeof(IW_Test));

			// Both lists draw two rows of two 300 x 130 cells, at 40 and 360 across and 135 apart;
			// a tap picks the cell by its side of 300 across and 130 down, and with the goods'
			// box open the lower left is its left button (YES) and the lower right its right (NO).
			Gui.Choice(menu, "Goods page", 158, new Rect(340, -220, 130, 60), 4);
			amGUIListGun goods = Gui.Add<amGUIListGun>(menu, "Goods", 157, new Rect(-330, -260, 660, 265));
			goods.frameRect = new Rect(0, 0, 256, 56);
			goods.frameCount = 7;
			goods.elementFrame = Frames();
			goods.lables = new[] {
				Gui.Label(goods, "Box text", 0, -180, -190, ""),
				Gui.Label(goods, "Box left", 0, -130, -90, ""),
				Gui.Label(goods, "Box right", 0, 80, -90, ""),
			};

			Gui.Choice(menu, "Inventory page", 165, new Rect(340, 60, 130, 60), 3);
			amGUIListPurchased inventory = Gui.Add<amGUIListPurchased>(menu, "Inventory", 164, new Rect(-330, 15, 660, 265));
			inventory.frameRect = new Rect(0, 0, 256, 56);
			inventory.frameCount = 6;
			inventory.elementFrame = Frames();
			inventory.elementpur = menu.gameObject;
			inventory.lables = new[] {
				Gui.Label(inventory, "Inventory coins", 0, 340, 20, ""),
				Gui.Label(inventory, "Armour", 0, 50, 115, ""),
				Gui.Label(inventory, "Health", 0, -270, 115, ""),
			};
			inventory.arrows = new[] {
				Gui.Picture(inventory, "Up", 0, new Rect(290, 15, 32, 32)),
				Gui.Picture(inventory, "Down", 0, new Rect(290, 248, 32, 32)),
			};
		}

		public static void PurchaseTests() {
			new GameObject("IW_Tests", typeof(IW_Tests));
		}

		public static void TapjoySample() {
			new GameObject("TapjoyPluginSample", typeof(TapjoyPluginSample));
		}
	}
}
