/*
 * ComboScore holds one play's score and judgement counts; static myScore holds the current play's
 * totals.
 */
using UnityEngine;

// 各行点数格納するためのクラス
public class ComboScore
{
	public int score;
	public int countPerfect;
	public int countGreat;
	public int countGood;
	public int countBad;
	public int countMiss;
	public int maxCombo;
}


public class ScoreManager : MonoBehaviour
{
	public static ComboScore myScore = new ComboScore();
}
