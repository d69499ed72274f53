/*
 * Retry control for the pause menu: PauseTry closes the menu, resumes time, resets score, player
 * sprite and HP, restarts gotaLing, then runs the registered DelegateProcedure callbacks 0.2 s
 * later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseTryButton : MonoBehaviour {

	// Delegate設定部分
	public delegate void ProcedureDelegate();
	public static ProcedureDelegate DelegateProcedure = null;

	public GameObject pauseCanvas;
	GameObject gota;
	GameObject gotaLing;

	void Start () {
		gota = GameObject.Find ("/gotaLing/gota");
		gotaLing = GameObject.Find ("/gotaLing");
	}

	/**
	 * やり直すを押したとき
	 */
	public void PauseTry(){
		//必要な情報を書き戻す

		pauseCanvas.GetComponent<Canvas>().enabled = false;
		Time.timeScale = 1;
		//tempScoreなどを書き戻してもう一度ステージをやり直す
		PlayerPrefs.SetInt ("tempScore", 0);
		// Makes each live note stop and flag itself, so Notes.Update destroys it once isGameOver
		// is cleared.
		GameManager.isGameOver = true;
		gotaLing.GetComponent<Animator> ().SetBool ("isBoss", false);
		gota.GetComponent<SpriteRenderer> ().enabled = false;
		gota.GetComponent<Player> ().PLAYER_HP_MAX = Const.Const.PLAYER_HP;
		gota.GetComponent<Player> ().playerHP = Const.Const.PLAYER_HP;

		gotaLing.SetActive (false);
		gotaLing.SetActive (true);
		// Invoke runs on scaled time, which is why timeScale is restored above first.
		Invoke ("delayMethod", 0.2f);
	}

	private void delayMethod()
	{

		// 「DelegateProcedure」に登録されているメソッドが存在していれば、
		if (DelegateProcedure != null) {
			
			// 「DelegateProcedure」に登録されている全てのメソッドを実行する。
			DelegateProcedure ();
		}
	}
}
