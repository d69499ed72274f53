/*
 * Result board that slides into view, writes the current play's counts and total one character per
 * cell, and links the cells into a chain that flip starts and ScoreNumberText passes along.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class StageScore : MonoBehaviour {


	public Text[] totalScoreNumberTexts;
	public Text[] perfectCountTexts;
	public Text[] greatCountTexts;
	public Text[] goodCountTexts;
	public Text[] badCountTexts;
	public Text[] missCountTexts;
	public Text[] maxComboCountTexts;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	/*
	* すくろーるして，結果表示
	*/
	public void move(){
		Debug.Log ("Down Scoreboard");
		// Moves to one unit below the camera's y after 0.1 s; iTween then calls setup by name, so
		// that method name must stay.
		iTween.MoveTo (gameObject, iTween.Hash ("y", Camera.main.transform.position.y - 1, "easeType", "easeInOutExpo", "delay", .1, "oncomplete", "setup", "oncompleteparams", gameObject));
	}
		
	private void setup() {
		prepare ();
		flip ();
	}

	private void flip() {
		perfectCountTexts[perfectCountTexts.Length - 1].GetComponent<Animator> ().SetTrigger ("Flip");
	}

	private void prepare() {
		string totalScore = string.Format ("{0:#,0}", ScoreManager.myScore.score);

		Text[][] textLists = {
			perfectCountTexts,
			greatCountTexts,
			goodCountTexts,
			badCountTexts,
			missCountTexts,
			maxComboCountTexts,
			totalScoreNumberTexts,
		};

		String[] scores = {
			ScoreManager.myScore.countPerfect.ToString(),
			ScoreManager.myScore.countGreat.ToString(),
			ScoreManager.myScore.countGood.ToString(),
			ScoreManager.myScore.countBad.ToString(),
			ScoreManager.myScore.countMiss.ToString(),
			ScoreManager.myScore.maxCombo.ToString(),
			totalScore
		};

		int fi = 0;
		foreach (Text[] textList in textLists) {

			int si = 0;
			foreach (Text scoreText in textList) {
				if (si < scores[fi].Length) {
					// Cell 0 takes the last character: 42 in three cells gives "2", "4", " "; a
					// grouped total like "12,345" gives the separator its own cell.
					char c = scores[fi][scores[fi].Length - si - 1];
					scoreText.text = c.ToString();
				} else {
					scoreText.text = " ";
				}

				if (si > 0) {
					scoreText.GetComponent<ScoreNumberText>().nextText = textList[si - 1];
				} else {
					if (fi + 1 < textLists.Length) {
						Text[] nextTextList = textLists[fi + 1];
						scoreText.GetComponent<ScoreNumberText>().nextText = nextTextList[nextTextList.Length - 1];
						// Only the max-combo row's cell 0 counts as just before last; cell 0 of
						// earlier rows is marked isLast, and the total row's is not linked here.
						scoreText.GetComponent<ScoreNumberText>().isJustBeforeLast = fi + 2 == textLists.Length;
						scoreText.GetComponent<ScoreNumberText>().isLast = !scoreText.GetComponent<ScoreNumberText>().isJustBeforeLast;
					}
				}
				si++;
			}
		fi++;
		}
	}
}
