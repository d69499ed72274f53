/*
 * Runs the game scene: Start finds the ring, player, HUD and score board by path, points static
 * delegates of Enemy, SwipeManager and the retry and next buttons at its own methods, and starts a
 * stage of three random zako and then a boss. Swipes reach the current enemy, and judge scores
 * each judgement and, at the end of a row, throws the enemy or takes damage. Animation callbacks
 * then bring the next enemy, the boss's next phase, a revival, stage clear or game over. stage and
 * loopStageCount are static, so they survive scene reloads.
 */
using UnityEngine;

/**
 * ゲームの進行　ゲームシーンの起点
 */
public class GameManager : MonoBehaviour, IGameManagerMessageTarget {

	// ステージ（1から）と周回数（1周目が1）
	public static int stage = 1;
	public static int loopStageCount = 1;
	public static bool isGameOver;
	public static bool isStageClear;
	// 剛太がためた攻撃力
	public static int GotaAttackDamage;

	// 判定の幅（リングの半分の幅が単位）
	public const float PERFECT_MAX_RANGE = 0.5f;
	public const float GREAT_MAX_RANGE = 1.0f;
	public const float GOOD_MAX_RANGE = 1.5f;
	public const float MISS_MAX_RANGE = 2.0f;

	// 1ステージのザコの数
	private const int ZAKO_COUNT = 3;
	// この成功率で投げられる
	private const float SUCCESS_RATE = 0.5f;
	// 忍者がリングからこの距離で現れる
	private const float NINJA_APPEAR_DISTANCE = 8.0f;
	// 判定ごとの点数 Bad, Good, Great, Perfect, Miss
	private static readonly int[] POINTS = { 0, 50, 80, 100, 0 };

	// 今戦っている敵
	public Enemy enemy;

	private GameObject ring;
	private Player player;
	private GameGUIManager gui;
	private GameObject clearCanvas;
	private StageScore stageScore;
	private int zakoCount;
	private int combo;
	private bool isKumite;

	void Start () {
		ring = GameObject.Find ("/gotaLing");
		player = GameObject.Find ("/gotaLing/gota").GetComponent<Player> ();
		gui = GameObject.Find ("/Canvas").GetComponent<GameGUIManager> ();
		clearCanvas = GameObject.Find ("/ClearCanvas");
		stageScore = GameObject.Find ("/ClearCanvas/ScoreBoard").GetComponent<StageScore> ();

		// The hooks are static, so each scene load's Start replaces the previous GameManager's
		// methods.
		Enemy.DelegateProcedure = judge;
		SwipeManager.DelegateProcedure = swipe;
		PauseTryButton.DelegateProcedure = retry;
		NextStageButton.DelegateProcedure = nextStage;

		startStage ();
	}

	void Update () {
		// The HUD is refreshed before the early return, so it keeps updating after game over or
		// clear.
		gui.SendMessage ("updateData", new PlayDatas (player.PLAYER_HP_MAX, enemy.ENEMY_HP_MAX, player.playerHP, enemy.enemyHP,
			player.playerName, enemy.enemyName, ScoreManager.myScore.score));

		if (isGameOver || isStageClear || enemy == null || enemy.isThrown) {
			return;
		}

		float distance = enemy.transform.position.x - ring.transform.position.x;

		// 隠れた忍者がリングに近づいたら現れる
		if (enemy.enemyType == Enemy.EnemyType.Type2 && !enemy.isAppeared && distance < NINJA_APPEAR_DISTANCE) {
			enemy.appearNinja ();
			enemy.showNotes (true);
		}

		// ボスはリングで止まって組む
		if (enemy.isBoss && distance <= 0) {
			enemy.stop ();
			// isKumite lets the Kumite trigger fire once per boss, while stop is repeated every
			// frame; addEnemy clears it.
			if (!isKumite) {
				isKumite = true;
				enemy.Animation (EnemyAnim.Kumite);
			}
		}
	}

	private void startStage () {
		isGameOver = false;
		isStageClear = false;
		GotaAttackDamage = 0;
		ScoreManager.myScore = new ComboScore ();
		// The score carries across stages through the tempScore pref, which stageClear writes and
		// TransitionButton.startGame sets to 0.
		ScoreManager.myScore.score = PlayerPrefs.GetInt ("tempScore", 0);
		zakoCount = 0;
		combo = 0;
		nextEnemy ();
	}

	// ザコを決まった数だけ出してからステージのボス
	private void nextEnemy () {
		if (zakoCount < ZAKO_COUNT) {
			zakoCount++;
			addEnemy ((Enemy.EnemyType)Random.Range ((int)Enemy.EnemyType.Type1, (int)Enemy.EnemyType.Type3 + 1));
		} else {
			// Boss1 + (stage - 1): stage 1 gives Boss1, and stage 2 gives the enum value right
			// after it.
			addEnemy (Enemy.EnemyType.Boss1 + (stage - 1));
		}
	}

	// 画面の右端、リングの高さに出す
	private void addEnemy (Enemy.EnemyType type) {
		isKumite = false;
		enemy = Enemy.AddEnemy (getScreenBottomRight ().x, ring.transform.position.y);
		enemy.ring = ring;
		enemy.gameManager = gameObject;
		enemy.setEnemyType (type);
	}

	private void swipe (string dir) {
		if (Time.timeScale == 0 || isGameOver || isStageClear || enemy == null) {
			return;
		}
		enemy.SwipeHandler (dir);
	}

	// 判定ごとに呼ばれる。isAnimate のときは一列（ボスは一回の組手）が終わった
	private void judge (Notes.Judgement judge, bool isAnimate) {
		ComboScore score = ScoreManager.myScore;
		if (judge == Notes.Judgement.Perfect) {
			score.countPerfect++;
		} else if (judge == Notes.Judgement.Great) {
			score.countGreat++;
		} else if (judge == Notes.Judgement.Good) {
			score.countGood++;
		} else if (judge == Notes.Judgement.Bad) {
			score.countBad++;
		} else {
			score.countMiss++;
		}
		// POINTS is indexed by the judgement's int value, so its order has to match
		// Notes.Judgement; a Great adds 80.
		score.score += POINTS[(int)judge];
		// Bad or Miss resets the combo: Perfect, Great, Bad, Good gives 1, 2, 0, 1 and a maxCombo
		// of 2.
		combo = (judge == Notes.Judgement.Bad || judge == Notes.Judgement.Miss) ? 0 : combo + 1;
		score.maxCombo = Mathf.Max (score.maxCombo, combo);

		if (!isAnimate) {
			return;
		}

		bool success = enemy.successRate >= SUCCESS_RATE;
		enemy.okJudgementCount = 0;
		if (enemy.isBoss) {
			enemy.pause ();
		} else {
			enemy.stop ();
		}

		if (success) {
			enemy.onAttackDamage ();
			GotaAttackDamage = 0;
			// 投げ技はどれか一つ
			player.GetComponent<Animator> ().SetTrigger (((Player.GotaAnim)Random.Range ((int)Player.GotaAnim.Oosoto, (int)Player.GotaAnim.Uchimata + 1)).ToString ());
			// A zako always flies off after a good row; a boss does only once its HP is down to 0.
			if (!enemy.isBoss || enemy.enemyHP <= 0) {
				enemy.flyAway ();
			}
		} else if (enemy.isBoss) {
			enemy.Animation (EnemyAnim.Throw);
		} else {
			enemy.Animation (EnemyAnim.Attack);
			// A zako hits at once; a failed boss row only starts the Throw animation, and its
			// damage comes later through OnBossThrow.
			damage (enemy.power);
		}
	}

	private void damage (int power) {
		// HP is clamped at 0; for example, HP 2 hit for 3 becomes 0 and ends the game.
		player.playerHP = Mathf.Max (player.playerHP - power, 0);
		if (player.playerHP == 0) {
			gameOver ();
		}
	}

	private void gameOver () {
		isGameOver = true;
		player.PlayGameOverAnimation ();
		HighScoreManager.saveScore (ScoreManager.myScore);
	}

	// ボスの次の組手。譜面が尽きてもボスが立っていればボスの勝ち
	private void nextPhase () {
		enemy.restart ();
		// The revived Boss3_2 gets no new notes, so once its list is empty here, the game is lost.
		if (enemy.enemyType != Enemy.EnemyType.Boss3_2) {
			enemy.addRemainingBossNotes ();
		}
		if (enemy.getNotesListCount () == 0) {
			gameOver ();
		}
	}

	private void stageClear () {
		isStageClear = true;
		PlayerPrefs.SetInt ("tempScore", ScoreManager.myScore.score);
		clearCanvas.GetComponent<Canvas> ().enabled = true;
		stageScore.move ();
	}

	private void nextStage () {
		stage++;
		// After stage 3, play wraps to stage 1 of the next loop: stage 3 of loop 1 becomes stage 1
		// of loop 2.
		if (stage > 3) {
			stage = 1;
			loopStageCount++;
		}
		TransitionManager.presentScene ("Game");
	}

	// PauseTryButton が isGameOver にして音符と敵を消したあと
	private void retry () {
		player.GameOverCanvas.gameObject.SetActive (false);
		player.GetComponent<SpriteRenderer> ().enabled = true;
		player.GetComponent<Animator> ().speed = 1;
		startStage ();
	}

	// 剛太の投げが終わった
	public void OnThrowEnd () {
		// After a throw, a zako brings the next enemy and a boss with HP left its next kumite; a
		// Boss3 at 0 HP gets its one revival as Boss3_2, and any other defeated boss clears the
		// stage.
		if (!enemy.isBoss) {
			nextEnemy ();
		} else if (enemy.enemyHP > 0) {
			nextPhase ();
		} else if (enemy.enemyType == Enemy.EnemyType.Boss3) {
			// 横綱は一度だけ復活する
			enemy.DestroyObj ();
			addEnemy (Enemy.EnemyType.Boss3_2);
		} else {
			stageClear ();
		}
	}

	public void OnBossThrow () {
		damage (enemy.power);
	}

	// ザコが攻撃を終えて去る
	public void OnEnemyMove () {
		enemy.restart ();
		nextEnemy ();
	}

	public void OnBossThrowAndRevival () {
		player.SendMessage ("EndThrowDamage");
		nextPhase ();
	}

	public void OnBossPlayKumite () {
		player.GetComponent<Animator> ().SetTrigger (Player.GotaAnim.Kumite.ToString ());
		ring.GetComponent<Animator> ().SetBool ("isBoss", true);
	}

	public static Vector3 getScreenTopLeft () {
		return Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height, 0));
	}

	public static Vector3 getScreenBottomRight () {
		return Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 0));
	}
}
