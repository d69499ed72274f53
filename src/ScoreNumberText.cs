/*
 * Digit cell in StageScore's chain that passes a Flip trigger to nextText unless marked last.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreNumberText : MonoBehaviour {

	public Text nextText;
	public bool isLast;
	public bool isJustBeforeLast;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void OnShouldPlayNextAnimation() {
		Debug.Log ("OKOKOKOKOKOKOK");
		if (!isLast) {
			playNextAnimation ();
		}
	}

	public void playNextAnimation() {
		if (nextText != null) {
			nextText.GetComponent<Animator>().SetTrigger("Flip");
			ScoreNumberText nextScoreNumberText = nextText.GetComponent<ScoreNumberText>();

			// A blank next cell is marked last, and a last next cell passes the flip on at once,
			// so blanks flip together.
			if (nextText.text.Equals(" ")) {
				nextScoreNumberText.isLast = true;
			}

			if (nextScoreNumberText.isLast) {
				nextScoreNumberText.playNextAnimation();
			}
		}
	}
}
