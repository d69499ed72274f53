/*
 * Give-up control for the pause menu that resets run state and opens the Title scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseGiveUpButton : MonoBehaviour {

	// Delegate設定部分
	public delegate void ProcedureDelegate();
	public static ProcedureDelegate DelegateProcedure = null;

	void Start () {

	}

	public void giveUp(){
		// timeScale is global and survives scene changes, so the 0 left by pausing is undone
		// first.
		Time.timeScale = 1;
		GameManager.loopStageCount = 1;
		PlayerPrefs.SetInt("tempScore", 0);
		PlayerPrefs.DeleteKey(Const.Const.IS_CLEARED_TAG);
		TransitionManager.presentScene("Title");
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
