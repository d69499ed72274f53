using UnityEngine;

public class UpdateHighScore : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	/*
	 * 少し待ってからタイトルに戻る
	 */
	public void updateHighScore(){
		// Waits one second before going back to the root scene. With timeScale at 0 this would
		// never fire.
		Invoke ("DelayMethod", 1.0f);
	}

	private void DelayMethod() {
		Debug.Log ("Delay call");
		TransitionManager.popToRootScene ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
