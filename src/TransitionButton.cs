/*
 * A title-screen button that records its level, resets stage, loop and carried score, then loads
 * the Game scene.
 */
using UnityEngine;

/**
 * タイトルの難易度ボタン
 */
public class TransitionButton : MonoBehaviour {

	// 選ばれた難易度。音符と敵の速さの倍率
	public static int selectLevel = 1;

	public int level = 1;

	// 押したら新しいゲームを始める
	public void startGame () {
		selectLevel = level;
		GameManager.stage = 1;
		GameManager.loopStageCount = 1;
		PlayerPrefs.SetInt ("tempScore", 0);
		TransitionManager.presentScene ("Game");
	}
}
