/*
 * Player character holding HP and sounds; Start resets HP to the constant maximum,
 * PlayGameOverAnimation freezes it and starts the game-over canvas, and OnThrowEnd reports to the
 * game manager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Player : Token {

	public enum GotaAnim : int {
		Attack=0,
		Oosoto,
		Tomoe,
		Seoi,
		Uchimata,
		EndAttack,
		Hold,
		Walk,
		Kumite
	}

	public int playerHP;

	public int PLAYER_HP_MAX = Const.Const.PLAYER_HP;

	public string playerName = "剛太";

	public AudioClip ThrowDown;
	public AudioClip ThrowUp;
	public AudioClip[] GotaDamageSEList;
	public AudioClip gotaDown;
	public Canvas GameOverCanvas;
	public GameObject gameManager;

	// Use this for initialization
	void Start () {
		PLAYER_HP_MAX = Const.Const.PLAYER_HP;
		playerHP = PLAYER_HP_MAX;
	}
		
	public void PlayGameOverAnimation(){
		GetComponent<Animator> ().speed = 0;
		// Turning the canvas object off and on re-runs its enable step before the game-over flag
		// is set.
		GameOverCanvas.gameObject.SetActive (false);
		GameOverCanvas.gameObject.SetActive (true);
		GameOverCanvas.GetComponent<AudioSource>().PlayOneShot(GameOverCanvas.GetComponent<GameOver>().gameOver);
		GameOverCanvas.GetComponent<Animator> ().SetBool ("isGameOver", true);
	}

	private void EndThrowDamage() {
		GetComponent<Animator> ().SetBool ("EndThrowDamage", true);
	}

	private void OnThrowEnd(){
		// Calls OnThrowEnd on the gameManager object's components implementing
		// IGameManagerMessageTarget, with null event data.
		ExecuteEvents.Execute<IGameManagerMessageTarget>(gameManager, null, (receiver, eventData) => {
			receiver.OnThrowEnd();
		});
	}
}
