/*
 * Pause button handler: sets Unity's timeScale to 0, shows the pause menu canvas and plays this
 * object's own audio clip.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

	public GameObject pauseMenu;

	public delegate void ProcedureDelegate();
	public static ProcedureDelegate DelegateProcedure = null;

	// Use this for initialization
	void Start () {
	
	}

	public void Pause() {
		Time.timeScale = 0;
		pauseMenu.GetComponent<Canvas>().enabled = true;
		GetComponent<AudioSource>().PlayOneShot (GetComponent<AudioSource>().clip);
	}
}
