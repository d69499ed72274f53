/*
 * Resume control for the pause menu: Start hides the pause canvas, and Continue hides it and sets
 * timeScale back to 1, undoing PauseButton.Pause.
 */
using UnityEngine;

public class PauseContinueButton : MonoBehaviour {
	public GameObject pauseCanvas;

	// Delegate設定部分
	public delegate void ProcedureDelegate();
	public static ProcedureDelegate DelegateProcedure = null;

	GameObject gota;

	void Start () {
		gota = GameObject.Find ("/gotaLing/gota");
		// Keeps the menu hidden until PauseButton shows it.
		pauseCanvas.GetComponent<Canvas> ().enabled = false;
	}

	public void Continue(){
		pauseCanvas.GetComponent<Canvas>().enabled = false;
		Time.timeScale = 1;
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
