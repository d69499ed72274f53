// The engine's part, as the editor's scene and prefab files would hold it: builds the scenes, prefabs
// and animator controllers that the scripts look up, by their paths and fields. Art and sound are
// blank named placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes {

	// ビルド順にシーンを、資産をそのパスに登録する
	public static void Register () {
		// Prefabs are registered first; Resources.Add takes a GameObject out of the scene's object
		// list, so the prefab itself never updates and survives each scene load, which only kills
		// the listed roots.
		Resources.Add ("Prefabs/Notes", NotesPrefab ());
		Resources.Add ("Prefabs/Enemy", EnemyPrefab ());
		// One controller serves all three zako paths: the Attack trigger runs one second and sends
		// OnAttackEnd at its end.
		var zako = new RuntimeAnimatorController ().Clip ("Attack", 1, "OnAttackEnd");
		foreach (var name in new[] { "BattleZako1", "BattleNinzyaZako1", "BattleSZako1" }) {
			Resources.Add ("Animations/Animator Controllers/Zako/" + name, zako);
		}
		// Kumite sends OnPlayKumite after one second; Throw spreads its two events evenly, OnThrow
		// at 0.5 s and OnThrowAndRevival at 1 s.
		var boss = new RuntimeAnimatorController ().Clip ("Kumite", 1, "OnPlayKumite").Clip ("Throw", 1, "OnThrow", "OnThrowAndRevival");
		foreach (var name in new[] { "Kuma", "Kanhu", "Yokoduna" }) {
			Resources.Add ("Animations/Animator Controllers/Boss/" + name, boss);
		}
		// Registration order is build order, so Title is index 0, the scene that Program.Main and
		// TransitionManager.popToRootScene load.
		SceneManager.Add ("Title", Title);
		SceneManager.Add ("Game", Game);
	}

	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0) {
		var g = new GameObject (name);
		// The position is set before parenting, and parenting here does not move the object, so x
		// and y are absolute world values, not relative to the parent.
		g.transform.position = new Vector3 (x, y);
		g.transform.parent = parent?.transform;
		return g;
	}

	static Sprite Art (string name) {
		return new Sprite (name);
	}

	static AudioClip Se (string name) {
		return new AudioClip (name);
	}

	static SpriteRenderer Renderer (GameObject g, string sprite) {
		var r = g.AddComponent<SpriteRenderer> ();
		r.sprite = Art (sprite);
		return r;
	}

	// インスペクタで onClick にメソッドをつないだボタン
	static void Click (Component c, UnityAction call) {
		// The Button sits on the component's own object, which is where Program.Run's click
		// command looks for it by path.
		c.gameObject.AddComponent<Button> ().onClick.AddListener (call);
	}

	static GameObject NotesPrefab () {
		var g = Obj ("Notes");
		Renderer (g, "note");
		g.AddComponent<Animator> ();
		g.AddComponent<AudioSource> ();
		g.AddComponent<Rigidbody2D> ().isKinematic = true;
		var notes = g.AddComponent<Notes> ();
		notes.normalTexture = Art ("note");
		notes.badTexture = Art ("bad");
		notes.goodTexture = Art ("good");
		notes.greatTexture = Art ("great");
		notes.perfectTexture = Art ("perfect");
		notes.missTexture = Art ("miss");
		// The clip order follows this name list: bad, good, great, perfect, miss.
		notes.audioClips = new[] { "bad", "good", "great", "perfect", "miss" }.Select (Se).ToArray ();
		return g;
	}

	static GameObject EnemyPrefab () {
		var g = Obj ("Enemy");
		Renderer (g, "enemy");
		g.AddComponent<Animator> ();
		g.AddComponent<AudioSource> ();
		g.AddComponent<Rigidbody2D> ().isKinematic = true;
		g.AddComponent<BoxCollider2D> ();
		var enemy = g.AddComponent<Enemy> ();
		enemy.enemyHP = enemy.ENEMY_HP_MAX;
		enemy.damageSEList = new[] { Se ("damage1"), Se ("damage2"), Se ("damage3") };
		enemy.ninjaSE = Se ("ninja");
		enemy.boss1Img = Art ("boss1");
		enemy.boss2Img = Art ("boss2");
		enemy.boss3Img = Art ("boss3");
		return g;
	}

	static void Camera () {
		// Adding the Camera to an active object runs its OnEnable, which makes it Camera.main,
		// needed by GameManager's screen-corner helpers.
		Obj ("Main Camera").AddComponent<Camera> ();
	}

	static void Title () {
		Camera ();
		var canvas = Obj ("Canvas");
		canvas.AddComponent<Canvas> ();
		for (int level = 1; level <= 3; level++) {
			// Three buttons, Canvas/Level1 to Canvas/Level3, each carry their own level, so
			// clicking Canvas/Level2 starts level 2.
			var button = Obj ("Level" + level, canvas).AddComponent<TransitionButton> ();
			button.level = level;
			Click (button, button.startGame);
		}
		// ランキングは画面の下から上がってくる
		var panel = Obj ("Panel", canvas, 0, -12);
		panel.AddComponent<moveScore> ();
		var contents = Obj ("Contents", Obj ("ScrollSnap", panel, 0, -12), 0, -12);
		for (int rank = 0; rank < 3; rank++) {
			// Each rank gets a holder from Canvas2 to Canvas4, with an Image at y −11, −12 and
			// −13, and seven labelled Text children under it.
			var image = Obj ("Image", Obj ("Canvas" + (rank + 2), contents, 0, -12), 0, -11 - rank);
			foreach (var label in new[] { "Score", "perfect", "great", "good", "bad", "miss", "maxCombo" }) {
				Obj (label, image, 0, -11 - rank).AddComponent<Text> ();
			}
		}
	}

	static void Game () {
		Camera ();
		// The ring sits at (−5, −2) with gota as its child, which forms the /gotaLing/gota path
		// that GameManager.Start looks up.
		var ring = Obj ("gotaLing", null, -5, -2);
		Renderer (ring, "ring");
		ring.AddComponent<Animator> ();
		var gota = Obj ("gota", ring, -5.5f, -2);
		Renderer (gota, "gota");
		var throws = new RuntimeAnimatorController ();
		// Each throw runs one second and sends OnThrowEnd; GameManager triggers one of these by
		// its Player.GotaAnim name.
		foreach (var name in new[] { "Oosoto", "Tomoe", "Seoi", "Uchimata" }) throws.Clip (name, 1, "OnThrowEnd");
		gota.AddComponent<Animator> ().runtimeAnimatorController = throws;
		gota.AddComponent<AudioSource> ();
		var player = gota.AddComponent<Player> ();
		Obj ("Notes");
		Obj ("Enemies");

		// HUD
		var canvas = Obj ("Canvas");
		canvas.AddComponent<Canvas> ();
		var gui = canvas.AddComponent<GameGUIManager> ();
		gui.stageImages = new[] { Art ("stage1"), Art ("stage2"), Art ("stage3") };
		gui.redHPGuage = Art ("redHPGauge");
		gui.yellowHPGuage = Art ("yellowHPGauge");
		var panel = Obj ("Panel", canvas);
		Obj ("gotaName", panel).AddComponent<Text> ();
		Obj ("enemyName", panel).AddComponent<Text> ();
		Obj ("Score", panel).AddComponent<Text> ();
		Obj ("StageImg", panel).AddComponent<Image> ();
		foreach (var name in new[] { "gotaHP", "enemyHP" }) {
			var back = Obj (name + "Back", panel);
			back.AddComponent<Image> ().sprite = Art ("HPBack");
			var gauge = Obj (name, back);
			gauge.AddComponent<Image> ().sprite = gui.yellowHPGuage;
			// Both gauges begin 230 wide with the yellow sprite; look prints this as width 230.
			gauge.AddComponent<RectTransform> ().sizeDelta = new Vector2 (230, 20);
		}

		var manager = Obj ("GameManager");
		manager.AddComponent<GameManager> ();
		manager.AddComponent<SwipeManager> ();
		player.gameManager = manager;

		// ポーズ
		var pause = Obj ("PauseCanvas");
		pause.AddComponent<Canvas> ();
		var pauseButton = Obj ("Pause", canvas).AddComponent<PauseButton> ();
		pauseButton.gameObject.AddComponent<AudioSource> ().clip = Se ("pause");
		pauseButton.pauseMenu = pause;
		// Pause sits on the HUD canvas, while its menu is the separate PauseCanvas root that
		// Continue, Retry and GiveUp hang under.
		Click (pauseButton, pauseButton.Pause);
		var cont = Obj ("Continue", pause).AddComponent<PauseContinueButton> ();
		cont.pauseCanvas = pause;
		Click (cont, cont.Continue);
		var retry = Obj ("Retry", pause).AddComponent<PauseTryButton> ();
		retry.pauseCanvas = pause;
		Click (retry, retry.PauseTry);
		var giveUp = Obj ("GiveUp", pause).AddComponent<PauseGiveUpButton> ();
		Click (giveUp, giveUp.giveUp);

		// ゲームオーバー
		var over = Obj ("GameOverCanvas");
		player.GameOverCanvas = over.AddComponent<Canvas> ();
		over.AddComponent<AudioSource> ();
		// isGameOver lasts two seconds: PlaySpotLightSE comes at 1 s and PlayGameOverVoiceSE at 2
		// s.
		over.AddComponent<Animator> ().runtimeAnimatorController = new RuntimeAnimatorController ().Clip ("isGameOver", 2, "PlaySpotLightSE", "PlayGameOverVoiceSE");
		var gameOver = over.AddComponent<GameOver> ();
		gameOver.spotLight = Se ("spotLight");
		gameOver.gameOver = Se ("gameOver");
		gameOver.gameOverVoice = Se ("gameOverVoice");
		gameOver.gameOverSE = new[] { Se ("gameOver1"), Se ("gameOver2"), Se ("gameOver3") };
		var overGiveUp = Obj ("GiveUp", over);
		var giveUpSE = overGiveUp.AddComponent<AudioSource> ();
		var updateHighScore = overGiveUp.AddComponent<UpdateHighScore> ();
		// The game-over GiveUp plays its own sound and then calls updateHighScore.
		Click (updateHighScore, () => { giveUpSE.Play (); updateHighScore.updateHighScore (); });
		var overRetry = Obj ("Retry", over).AddComponent<PauseTryButton> ();
		overRetry.pauseCanvas = pause;
		Click (overRetry, overRetry.PauseTry);
		// Deactivating the root hides it from GameObject.Find and stops updates on everything
		// under it until it is activated.
		over.SetActive (false);

		// ステージクリアと結果の掲示板。掲示板は画面の上から下りてくる
		var clear = Obj ("ClearCanvas");
		clear.AddComponent<Canvas> ();
		clear.AddComponent<GameClear> ();
		var next = Obj ("Next", clear).AddComponent<NextStageButton> ();
		Click (next, next.nextStage);
		// The board starts at y 12, and its digits sit at 12 plus their row offset.
		var board = Obj ("ScoreBoard", clear, 0, 12).AddComponent<StageScore> ();
		// One Flip controller is shared by every digit: it runs 0.1 s, then sends
		// OnShouldPlayNextAnimation.
		var flip = new RuntimeAnimatorController ().Clip ("Flip", 0.1f, "OnShouldPlayNextAnimation");
		Text[] Digits (string row, int count, int y) {
			return Enumerable.Range (0, count).Select (i => {
				// Digit i sits at x = 2 − 0.5·i, so index 0 is rightmost: a four-digit row spans x
				// 2 down to 0.5, and the nine-digit total reaches −2.
				var digit = Obj (row + i, board.gameObject, 2 - i * 0.5f, 12 + y);
				digit.AddComponent<ScoreNumberText> ();
				digit.AddComponent<Animator> ().runtimeAnimatorController = flip;
				return digit.AddComponent<Text> ();
			}).ToArray ();
		}
		// Rows go from perfect at y 15 down to the total at y 9.
		board.perfectCountTexts = Digits ("perfect", 4, 3);
		board.greatCountTexts = Digits ("great", 4, 2);
		board.goodCountTexts = Digits ("good", 4, 1);
		board.badCountTexts = Digits ("bad", 4, 0);
		board.missCountTexts = Digits ("miss", 4, -1);
		board.maxComboCountTexts = Digits ("maxCombo", 4, -2);
		board.totalScoreNumberTexts = Digits ("total", 9, -3);
	}
}
