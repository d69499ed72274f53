/*
 * Shows the three stored best records on the result screen. Start slides this object to the
 * camera's height, finds each panel's Text labels by absolute scene path, groups them per field
 * into rank-ordered arrays and fills slot i from HighScoreManager.getScore(i + 1), so Canvas2
 * shows first place, Canvas3 second and Canvas4 third.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class moveScore : MonoBehaviour {

	/// <summary>
	/// First-place labels, found under Canvas2; the sets numbered 2 and 3 come from Canvas3 and
	/// Canvas4.
	/// </summary>
	private Text perfectLabel1;
	private Text greatLabel1;
	private Text goodLabel1;
	private Text badLabel1;
	private Text missLabel1;
	private Text maxComboLabel1;

	private Text perfectLabel2;
	private Text greatLabel2;
	private Text goodLabel2;
	private Text badLabel2;
	private Text missLabel2;
	private Text maxComboLabel2;

	private Text perfectLabel3;
	private Text greatLabel3;
	private Text goodLabel3;
	private Text badLabel3;
	private Text missLabel3;
	private Text maxComboLabel3;

	/// <summary>
	/// Total-score labels for ranks 1, 2 and 3, filled with group separators.
	/// </summary>
	private Text scoreLabel1;
	private Text scoreLabel2;
	private Text scoreLabel3;

	public AudioClip result;
	public AudioClip[] evaluateSEList;		//全てスコア追加SEは共用
	public AudioClip highScore;

	// Use this for initialization
	void Start () {
		// No completion callback is given, so the labels below are filled at once while the slide
		// runs.
		iTween.MoveTo (gameObject, iTween.Hash ("y", Camera.main.transform.position.y, "easeType", "easeInOutExpo", "delay", .1));


		// Find needs the exact path from the scene root; if any object on it is renamed or moved,
		// Find returns null and GetComponent fails.
		scoreLabel1 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas2/Image/Score").GetComponent<Text>();
		perfectLabel1 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas2/Image/perfect").GetComponent<Text>();
		greatLabel1 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas2/Image/great").GetComponent<Text>();
		goodLabel1 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas2/Image/good").GetComponent<Text>();
		badLabel1 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas2/Image/bad").GetComponent<Text>();
		missLabel1 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas2/Image/miss").GetComponent<Text>();
		maxComboLabel1 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas2/Image/maxCombo").GetComponent<Text>();

		scoreLabel2 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas3/Image/Score").GetComponent<Text>();
		perfectLabel2 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas3/Image/perfect").GetComponent<Text>();
		greatLabel2 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas3/Image/great").GetComponent<Text>();
		goodLabel2 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas3/Image/good").GetComponent<Text>();
		badLabel2 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas3/Image/bad").GetComponent<Text>();
		missLabel2 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas3/Image/miss").GetComponent<Text>();
		maxComboLabel2 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas3/Image/maxCombo").GetComponent<Text>();

		scoreLabel3 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas4/Image/Score").GetComponent<Text>();
		perfectLabel3 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas4/Image/perfect").GetComponent<Text>();
		greatLabel3 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas4/Image/great").GetComponent<Text>();
		goodLabel3 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas4/Image/good").GetComponent<Text>();
		badLabel3 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas4/Image/bad").GetComponent<Text>();
		missLabel3 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas4/Image/miss").GetComponent<Text>();
		maxComboLabel3 = GameObject.Find ("/Canvas/Panel/ScrollSnap/Contents/Canvas4/Image/maxCombo").GetComponent<Text>();

		// Every array is ordered rank 1, 2, 3, so index i matches getScore(i + 1).
		Text[] scoreList = {scoreLabel1, scoreLabel2, scoreLabel3};
		Text[] perfectList = {perfectLabel1, perfectLabel2, perfectLabel3};
		Text[] greatList = {greatLabel1, greatLabel2, greatLabel3};
		Text[] goodList = {goodLabel1, goodLabel2, goodLabel3};
		Text[] badList = {badLabel1, badLabel2, badLabel3};
		Text[] missList = {missLabel1, missLabel2, missLabel3};
		Text[] maxComboList = {maxComboLabel1, maxComboLabel2, maxComboLabel3};

		// Three iterations, one per rank HighScoreManager stores.
		for (int i = 0; i < 3; i++) {
			ComboScore comboScore = HighScoreManager.getScore (i + 1);

			// Example: 1234567 shows as "1,234,567"; a rank never saved shows "0", since getScore
			// defaults every field to 0.
			string s = string.Format ("{0:#,0}", comboScore.score);
			scoreList [i].text = s;
			// Counts are written without digit grouping, unlike the score.
			perfectList [i].text = comboScore.countPerfect.ToString ();
			greatList [i].text = comboScore.countGreat.ToString ();
			goodList [i].text = comboScore.countGood.ToString ();
			badList [i].text = comboScore.countBad.ToString ();
			missList [i].text = comboScore.countMiss.ToString ();
			maxComboList [i].text = comboScore.maxCombo.ToString ();
		}
	}
}
