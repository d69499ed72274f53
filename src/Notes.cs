/*
 * Note token that moves along a lane and shows its judgement. AddNotes spawns one under the root
 * "/Notes" object; Start sets its speed from stage, loop count and level and launches it along
 * angle. Update destroys it past the screen's left edge, stops it during game over and destroys it
 * once play resumes; Judge swaps sprite and sound by result.
 */
using UnityEngine;


public enum NotesAnim : int {
	Idol  = 0,
	Bad,
	Good,
	Great,
	Perfect,
	Miss,
}

public static class NotesAnimExt {

	public static string DisplayName(this NotesAnim anim){
		string[] names = new string[]{ "Idol", "Bad", "Good", "Great", "Perfect", "Miss" };
		// The enum value indexes this array, so its order must match NotesAnim; Miss (5) gives
		// "Miss".
		return names[(int)anim];
	}

}

public class Notes : Token {
	private SpriteRenderer MainSpriteRenderer;
	public Sprite normalTexture;
	public Sprite missTexture;
	public Sprite goodTexture;
	public Sprite greatTexture;
	public Sprite perfectTexture;
	public Sprite badTexture;
	public AudioClip[] audioClips;

	public enum Rotation
	{
		Down = 0,
		Right,
		Up,
		Left,
	}

	public enum Judgement
	{
		Bad = 0,
		Good,
		Great,
		Perfect,
		Miss,
	}

	public Rotation rotate;
	public string[] rotationStr = { "Down", "Right", "Up", "Left" };

	// アイテムの移動速度
	private float spd = 10f; 
	// 移動角度
	public float angle = 180f;
	//レーンの位置
	public int pipeIndex = -1;

	public bool isBeforeGame;

	// Use this for initialization
	void Start () {
		// Both speed tables are indexed by stage − 1, the second one used once loopStageCount
		// exceeds 1.
		if (GameManager.loopStageCount > 1) {
			spd = Const.Const.CHARA_SPEED_2[GameManager.stage-1];
		} else {
			spd = Const.Const.CHARA_SPEED_1[GameManager.stage-1];
		}
		//難易度によって音符の速さが変わる
		spd *= TransitionButton.selectLevel;
		MainSpriteRenderer = gameObject.GetComponent<SpriteRenderer> ();
		MainSpriteRenderer.sprite = normalTexture;

		SetVelocity (angle, spd);

	}

	// Update is called once per frame
	void Update () {

		// 自分が画面外に出たら壊す
		if (transform.position.x + GetComponent<SpriteRenderer>().bounds.size.x / 2 < GameManager.getScreenTopLeft().x)
		{
			// The note's right edge, centre x plus half the sprite width, is left of the screen's
			// left edge.
			DestroyObj();
		}

		if (GameManager.isGameOver) {
			pause ();
			isBeforeGame = true;
		}

		// A note flagged during game over removes itself as soon as isGameOver is cleared, instead
		// of resuming.
		if (!GameManager.isGameOver && isBeforeGame) {
			DestroyObj ();
		}
	}

	/**
	 * 全体の移動の停止
	 */
	public void pause(){
		SetVelocity (angle, 0f);
	}

	/**
	 * 再開する
	 */
	public void restart() {
		SetVelocity (angle, spd);
	}

	/** 
	 * 回転
 	 */
	public void setDirection(Rotation rotate)
	{
		this.rotate = rotate;
		// Adds 90 degrees per step to the current rotation, e.g. Up (2) turns 180; Judge later
		// resets it.
		transform.Rotate(new Vector3(0, 0, 90 * (int)rotate));
	}

	public Rotation getDirection () {
		return this.rotate;
	}

	public string getStringDirection () {
		return this.rotationStr[(int)this.rotate];
	}
	/**
	 *  判定を反映させ、画像を変更する
	 */
	public void Judge(Judgement judgement){
		transform.rotation = Quaternion.identity;
		if (judgement == Judgement.Bad) {
			MainSpriteRenderer.sprite = badTexture;
			// audioClips needs five entries in Judgement order: Bad, Good, Great, Perfect, Miss.
			GetComponent<AudioSource> ().PlayOneShot (audioClips [0]);
		} else if (judgement == Judgement.Good) {
			MainSpriteRenderer.sprite = goodTexture;
			GetComponent<AudioSource> ().PlayOneShot (audioClips [1]);
		} else if (judgement == Judgement.Great) {
			MainSpriteRenderer.sprite = greatTexture;
			GetComponent<AudioSource> ().PlayOneShot (audioClips [2]);
		} else if (judgement == Judgement.Perfect) {
			MainSpriteRenderer.sprite = perfectTexture;
			GetComponent<AudioSource> ().PlayOneShot (audioClips [3]);
		} else if (judgement == Judgement.Miss) {
			MainSpriteRenderer.sprite = missTexture;
			GetComponent<AudioSource> ().PlayOneShot (audioClips [4]);
			Animation (NotesAnim.Miss);
		}
	}
		

	public static Notes AddNotes(float x, float y){
		GameObject prefab = GetPrefab(null, "Notes");
		Notes token = CreateInstance2<Notes>(prefab, x, y, 0f, 0f);

		//親を設定
		GameObject parentObj = GameObject.Find ("/Notes");
		token.transform.parent = parentObj.transform;
		return token;
	}

	/*
	 * アニメーションを設定する
	 */
	public void Animation(NotesAnim anim){
		// The Animator must have a trigger named exactly as DisplayName returns, e.g. "Miss".
		GetComponent<Animator> ().SetTrigger (anim.DisplayName ());
	}


}
