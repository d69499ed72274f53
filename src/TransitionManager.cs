/*
 * Scene-loading helpers that load a scene by name or go back to build index 0.
 */
using UnityEngine.SceneManagement;

public class TransitionManager {

	public static void presentScene (string sceneName) {
		SceneManager.LoadScene (sceneName);
	}

	// ビルド順の最初のシーン（タイトル）に戻る
	public static void popToRootScene () {
		SceneManager.LoadScene (0);
	}
}
