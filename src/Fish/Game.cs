/*
 * Static hub for the current match. Init fills the ids and builds table, players, play state, fish
 * and bullet managers from a table message; InitSingleMode sets up the single-player variants
 * instead; Release clears the table-mode references and ids. Other code reads these fields
 * directly, so they hold values only between an init call and Release.
 */
namespace Fish {
	public class Game {
		public static Table table;
		public static Players players;
		public static Play play;
		public static FishManager fishManager;
		public static FishManagerSingleMode fishManagerSingleMode;
		public static BulletManager bulletManager;
		public static bool playing = false;
		public static int roomId = 0;
		public static long tableId = 0;
		public static int seatId = 0;
		public static bool isNewbiePlayer = false;
		public static int fireCount = 0;
		public static bool isFirstBullet = true;

		public static bool isSingleMode = false;
		public static bool isLzlAudioOpen = false;
		public static bool isBossEvent = false;

		public static void Init(MsgTableInfo tableInfo) {
			roomId = tableInfo.roomId;
			tableId = tableInfo.tableId;
			seatId = tableInfo.seatId;
			isNewbiePlayer = tableInfo.isNewbiePlayer;
			fireCount = tableInfo.fireCount;
			table = new Table (tableInfo);
			players = new Players (tableInfo);
			play = new Play (tableInfo);
			fishManager = new FishManager (tableInfo);
			bulletManager = new BulletManager ();
			Lottery.inst.UpdateDataFromTableInfo (tableInfo);
			playing = true;
			isFirstBullet = true;
			isBossEvent = false;
		}

		public static void InitSingleMode() {
			isSingleMode = true;
			// The server clock is read in milliseconds; dividing by 1000 sets both server time
			// values to the same seconds figure.
			double now = Utils.GetServerNowTime() / 1000; 
			Utils.SetServerTime (now, now);
			seatId = 1;
			GameSingleMode.Init ();
			play = new Play();
			fishManagerSingleMode = GameSingleMode.InitFishManagerSingleMode ();
			players = GameSingleMode.InitPlayer();
			bulletManager = new BulletManager();
			playing = true;
			isFirstBullet = true;

			// Fired last, after players exists, because it passes players.me.
			EventCenter.Trigger ("player_enter", new object[]{players.me});
		}

		public static void Release() {
			playing = false;
			roomId = 0;
			tableId = 0;
			seatId = 0;
			table = null;
			players = null;
			play = null;
			fishManager = null;
			bulletManager = null;

			NewbieTaskModel.inst.Release ();
		}

	}
}
