/*
 * Keeps a top-three ranking of ComboScore records in PlayerPrefs, each rank stored under seven
 * keys that are unprefixed for first place and prefixed "2nd" or "3rd" below it. saveScore writes
 * a new record at the first rank whose score it strictly beats, then feeds the record it displaced
 * back into itself so that record moves down one rank; whatever leaves third place is lost.
 * getScore reads one rank back, and moveScore uses it to fill the result screen.
 */
using UnityEngine;

public class HighScoreManager : MonoBehaviour {

	/**
	 * 今回のスコアと各順位のスコアを見較べて、
	 * 必要なら順位を１つ下げて情報を保存する
	 */
	public static bool saveScore(ComboScore comboScore){
		//保存してある登録データを読み込みます
		int highScore = PlayerPrefs.GetInt ("HighScore", 0);
		// These snapshots decide which branch runs; the recursive call below reads them again
		// after the write, so it sees the new ordering.
		int secondScore = PlayerPrefs.GetInt ("2ndHighScore", 0);
		int thirdScore = PlayerPrefs.GetInt ("3rdHighScore", 0);

		//ハイスコアを越えていたら、今回のスコアでハイスコアを登録します
		if (highScore < comboScore.score) {
			Debug.Log ("1位更新");
			// Copy of the first-place record taken before it is overwritten. Example: ranks
			// 500/300/100 and a new 600 store 600 first, then saveScore(500) lands second and
			// saveScore(300) lands third, so 100 is dropped.
			ComboScore tmp = new ComboScore();
			tmp.score = PlayerPrefs.GetInt ("HighScore", 0);
			tmp.countPerfect = PlayerPrefs.GetInt ("PerfectCount", 0);
			tmp.countGreat = PlayerPrefs.GetInt ("GreatCount", 0);
			tmp.countGood = PlayerPrefs.GetInt ("GoodCount", 0);
			tmp.countBad = PlayerPrefs.GetInt ("BadCount", 0);
			tmp.countMiss = PlayerPrefs.GetInt ("MissCount", 0);
			tmp.maxCombo = PlayerPrefs.GetInt ("MaxCombo", 0);

			PlayerPrefs.SetInt ("HighScore", comboScore.score);
			PlayerPrefs.SetInt ("PerfectCount", comboScore.countPerfect);
			PlayerPrefs.SetInt ("GreatCount", comboScore.countGreat);
			PlayerPrefs.SetInt ("GoodCount", comboScore.countGood);
			PlayerPrefs.SetInt ("BadCount", comboScore.countBad);
			PlayerPrefs.SetInt ("MissCount", comboScore.countMiss);
			PlayerPrefs.SetInt ("MaxCombo", comboScore.maxCombo);
			//セーブ
			PlayerPrefs.Save ();

			//2位以下は一つ下の順位にもっていく
			saveScore (tmp);

			// Only a new first place returns true; the result of the cascading call is ignored.
			return true;
		}

		//２位ハイスコアを越えていたら、今回のスコアを２位のベストスコアに登録
		if (secondScore < comboScore.score) {
			Debug.Log ("2位更新");
			ComboScore tmp = new ComboScore();
			tmp.score = PlayerPrefs.GetInt ("2ndHighScore", 0);
			tmp.countPerfect = PlayerPrefs.GetInt ("2ndPerfectCount", 0);
			tmp.countGreat = PlayerPrefs.GetInt ("2ndGreatCount", 0);
			tmp.countGood = PlayerPrefs.GetInt ("2ndGoodCount", 0);
			tmp.countBad = PlayerPrefs.GetInt ("2ndBadCount", 0);
			tmp.countMiss = PlayerPrefs.GetInt ("2ndMissCount", 0);
			tmp.maxCombo = PlayerPrefs.GetInt ("2ndMaxCombo", 0);

			PlayerPrefs.SetInt ("2ndHighScore", comboScore.score);
			PlayerPrefs.SetInt ("2ndPerfectCount", comboScore.countPerfect);
			PlayerPrefs.SetInt ("2ndGreatCount", comboScore.countGreat);
			PlayerPrefs.SetInt ("2ndGoodCount", comboScore.countGood);
			PlayerPrefs.SetInt ("2ndBadCount", comboScore.countBad);
			PlayerPrefs.SetInt ("2ndMissCount", comboScore.countMiss);
			PlayerPrefs.SetInt ("2ndMaxCombo", comboScore.maxCombo);
			//セーブ
			PlayerPrefs.Save ();

			//3位以下は一つ下の順位にもっていく
			saveScore (tmp);

			// Placing second returns false, as does placing third or not placing.
			return false;
		}

		//３位ハイスコアを越えていたら、今回のスコアを３位のベストスコアに登録
		if (thirdScore < comboScore.score) {
			Debug.Log ("3位更新");
			// The old third-place record is overwritten and not kept anywhere.
			PlayerPrefs.SetInt ("3rdHighScore", comboScore.score);
			PlayerPrefs.SetInt ("3rdPerfectCount", comboScore.countPerfect);
			PlayerPrefs.SetInt ("3rdGreatCount", comboScore.countGreat);
			PlayerPrefs.SetInt ("3rdGoodCount", comboScore.countGood);
			PlayerPrefs.SetInt ("3rdBadCount", comboScore.countBad);
			PlayerPrefs.SetInt ("3rdMissCount", comboScore.countMiss);
			PlayerPrefs.SetInt ("3rdMaxCombo", comboScore.maxCombo);
			return false;
		}

		// Reached when the score is at or below every rank; because comparisons are strict, a tie
		// never displaces an existing record.
		return false;
	}

	/*
	 * i 指定された順位
	 * 指定された順位のスコアを返す
	 */
	public static ComboScore getScore(int i){

		ComboScore tmp = new ComboScore ();

		// A rank other than 1, 2 or 3, or one never saved, yields all zeros, from the new object's
		// defaults and GetInt's fallback of 0.
		if (i == 1) {
			tmp.score = PlayerPrefs.GetInt ("HighScore", 0);
			tmp.countPerfect = PlayerPrefs.GetInt ("PerfectCount", 0);
			tmp.countGreat = PlayerPrefs.GetInt ("GreatCount", 0);
			tmp.countGood = PlayerPrefs.GetInt ("GoodCount", 0);
			tmp.countBad = PlayerPrefs.GetInt ("BadCount", 0);
			tmp.countMiss = PlayerPrefs.GetInt ("MissCount", 0);
			tmp.maxCombo = PlayerPrefs.GetInt ("MaxCombo", 0);
		} else if (i == 2) {
			tmp.score = PlayerPrefs.GetInt ("2ndHighScore", 0);
			tmp.countPerfect = PlayerPrefs.GetInt ("2ndPerfectCount", 0);
			tmp.countGreat = PlayerPrefs.GetInt ("2ndGreatCount", 0);
			tmp.countGood = PlayerPrefs.GetInt ("2ndGoodCount", 0);
			tmp.countBad = PlayerPrefs.GetInt ("2ndBadCount", 0);
			tmp.countMiss = PlayerPrefs.GetInt ("2ndMissCount", 0);
			tmp.maxCombo = PlayerPrefs.GetInt ("2ndMaxCombo", 0);
		} else if (i == 3) {
			tmp.score = PlayerPrefs.GetInt ("3rdHighScore", 0);
			tmp.countPerfect = PlayerPrefs.GetInt ("3rdPerfectCount", 0);
			tmp.countGreat = PlayerPrefs.GetInt ("3rdGreatCount", 0);
			tmp.countGood = PlayerPrefs.GetInt ("3rdGoodCount", 0);
			tmp.countBad = PlayerPrefs.GetInt ("3rdBadCount", 0);
			tmp.countMiss = PlayerPrefs.GetInt ("3rdMissCount", 0);
			tmp.maxCombo = PlayerPrefs.GetInt ("3rdMaxCombo", 0);

		}

		return tmp;
	}
}
