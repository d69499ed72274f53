/*
 * Holds the game's fixed numbers in one static class: per-stage speeds for the first and later
 * loops, player HP, zako beat patterns, attack powers, and the boss note strings with their HP.
 */
namespace Const {

	/**
	 * ゲームの定数
	 */
	public class Const {

		// ステージごとの音符と敵の速さ（1周目、2周目以降）
		public static readonly float[] CHARA_SPEED_1 = { 3.0f, 3.5f, 4.0f };
		public static readonly float[] CHARA_SPEED_2 = { 4.0f, 4.5f, 5.0f };

		public const int PLAYER_HP = 12;

		public const string IS_CLEARED_TAG = "isCleared";

		// ザコの譜面パターン。文字列ひとつが一拍で、その中の一文字が選ばれる
		public static readonly string[][] CHARA1_LOOP1 = {
			new string[] { "DR", "U", "L " },
			new string[] { "R", "DL", "U " },
		};
		/// <summary>
		/// Each LOOP2 pattern is one beat longer than its LOOP1 pattern, for example 3 to 4 beats
		/// for CHARA1 and 4 to 5 for CHARA3.
		/// </summary>
		public static readonly string[][] CHARA1_LOOP2 = {
			new string[] { "DR", "UL", "LR", "D " },
			new string[] { "U", "DR", "L", "RU" },
		};
		public static readonly string[][] CHARA2_LOOP1 = {
			new string[] { "L", "R", "UD" },
			new string[] { "U", "U", "DL" },
		};
		public static readonly string[][] CHARA2_LOOP2 = {
			new string[] { "L", "R", "UD", "L " },
			new string[] { "U", "DU", "DL", "R" },
		};
		public static readonly string[][] CHARA3_LOOP1 = {
			new string[] { "D", "RL", "U", "LR" },
			new string[] { "UD", "L", "R", "D" },
		};
		public static readonly string[][] CHARA3_LOOP2 = {
			new string[] { "D", "RL", "U", "LR", "DU" },
			new string[] { "UD", "L", "R", "D", "UL" },
		};

		// 攻撃力
		public const int ZAKO_POWER = 3;
		public const int NINZYA_POWER = 3;
		public const int SZAKO_POWER = 4;
		public const int GOTA_POWER = 1;

		// ボスの譜面。'|' で区切った一つずつが一回の組手
		public const string STAGE_NO_1_BOSS = "DRUL|LURD|UDUD|RLRL";
		/// <summary>
		/// Each boss stage adds one note to each of its four kumite, giving 4, 5, then 6 letters.
		/// </summary>
		public const string STAGE_NO_2_BOSS = "DRULD|LURDU|UDUDR|RLRLD";
		public const string STAGE_NO_3_BOSS = "DRULDR|LURDLU|UDUDUD|RLRLRL";
		// 復活した横綱の長い一列
		public const string STAGE_NO_4_BOSS = "DRULDRULLURDLURD";

		/// <summary>
		/// Boss HP rises by two a stage: 8, 10, 12.
		/// </summary>
		public const int STAGE_NO_1_BOSS_HP = 8;
		public const int STAGE_NO_2_BOSS_HP = 10;
		public const int STAGE_NO_3_BOSS_HP = 12;

		public const int BOSS_NO_1_POWER = 3;
		public const int BOSS_NO_2_POWER = 4;
		public const int BOSS_NO_3_POWER = 4;
	}
}
