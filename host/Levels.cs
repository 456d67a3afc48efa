// The levels the menu items carry: the maps, and the campaign's 32 levels as its hints describe
// them (map, mode, enemies, frag or point limit, seconds).
namespace GameHost {
	public static class Levels {
		public static readonly string[] Maps = { "level_01_nik", "level_02s", "level_03s", "level_04s", "level_01m", "level_02m", "level_03m", "level_04m", "level_05m" };
		public static readonly string[] MapNames = { "Temple Ruins", "Riverbed", "Old Mine", "Space Station", "Mansion", "Deep Forest", "Office Cells", "Sattelite", "Arena" };
		public static readonly int[] MaxPlayers = { 6, 6, 6, 6, 8, 8, 8, 8, 8 };

		// The level names of LAN games.
		public static string Net(int map) { return Maps[map] + "NET"; }

		// map, mode (0 deathmatch, 1 team deathmatch, 2 domination), enemies, frags or points, seconds
		public static readonly int[,] Campaign = {
			{ 0, 0, 2, 5, 0 },
			{ 0, 0, 2, 0, 180 },
			{ 1, 1, 2, 15, 0 },
			{ 2, 2, 2, 50, 0 },
			{ 0, 0, 3, 15, 0 },
			{ 2, 1, 2, 25, 0 },
			{ 1, 0, 4, 20, 600 },
			{ 0, 2, 2, 150, 0 },
			{ 1, 1, 3, 30, 0 },
			{ 2, 0, 4, 20, 0 },
			{ 1, 2, 3, 0, 300 },
			{ 2, 0, 4, 20, 0 },
			{ 3, 0, 3, 15, 0 },
			{ 4, 2, 3, 200, 0 },
			{ 5, 0, 5, 25, 0 },
			{ 6, 1, 3, 40, 0 },
			{ 3, 2, 2, 250, 0 },
			{ 4, 0, 5, 25, 0 },
			{ 5, 1, 3, 0, 420 },
			{ 6, 0, 5, 30, 0 },
			{ 3, 1, 3, 40, 0 },
			{ 4, 0, 3, 30, 900 },
			{ 5, 0, 5, 0, 600 },
			{ 6, 2, 3, 300, 0 },
			{ 3, 0, 4, 20, 0 },
			{ 4, 1, 3, 50, 0 },
			{ 5, 2, 3, 400, 900 },
			{ 6, 0, 3, 30, 0 },
			{ 7, 0, 3, 20, 900 },
			{ 7, 0, 5, 30, 0 },
			{ 7, 1, 4, 70, 0 },
			{ 7, 2, 4, 500, 0 },
		};
	}
}
