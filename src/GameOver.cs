/*
 * Holds the game-over canvas's sound clips; Start finds the GiveUp child and loads its audio
 * source with the sound effect for the current stage.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	private GameObject giveUpBtn;
	public AudioClip spotLight;
	public AudioClip gameOver;
	public AudioClip gameOverVoice;
	public AudioClip[] gameOverSE;

	// Use this for initialization
	void Start () {
		giveUpBtn = transform.Find("GiveUp").gameObject;
		// GameManager.stage is 1-based, so stage 1 uses gameOverSE[0].
		giveUpBtn.GetComponent<AudioSource>().clip = gameOverSE[GameManager.stage - 1];
	}

	private void PlaySpotLightSE(){
		GetComponent<AudioSource>().PlayOneShot (spotLight);
	}

	private void PlayGameOverVoiceSE(){
		GetComponent<AudioSource>().PlayOneShot (gameOverVoice);
	}

	// Update is called once per frame
	void Update () {

	}
}
