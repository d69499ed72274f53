/*
 * These tests check the game's screens: the title level buttons, pause and continue, retry, give
 * up, the game-over audio and its delay, the results board, and the title ranking. Buttons are
 * pressed with "click" commands through Program.Run, and frames are run to let timers and
 * animations finish. The GameOver helper drops Gota to 1 HP and lets a row pass, then runs one
 * extra frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// タイトル、ポーズ、ゲームオーバー、結果の掲示板、ランキング
public class ScreenTests : SceneTest {

	/// <summary>
	/// The Level1 button exists only on the title screen, so finding it means the title is loaded.
	/// </summary>
	static bool AtTitle => GameObject.Find ("/Canvas/Level1") != null;

	static void GameOver () {
		Gota.playerHP = 1;
		Play (() => GameManager.isGameOver, false);
		Frames (1);
	}

	[Fact]
	public void LevelButtonSetsTheSpeedAndStartsANewGame () {
		PlayerPrefs.SetInt ("tempScore", 700);
		GameManager.stage = 2;
		Load ("Title");
		// Choosing Level2 starts a new game at stage 1 with score 0, even though the stage was set
		// to 2 and tempScore to 700 beforehand; the speed doubles.
		Program.Run ("click Canvas/Level2");
		Frames (1);

		Assert.Equal (2, TransitionButton.selectLevel);
		Assert.Equal (1, GameManager.stage);
		Assert.Equal (0, ScoreManager.myScore.score);
		AssertSpeed (Const.Const.CHARA_SPEED_1[0] * 2);
	}

	[Fact]
	public void PauseHoldsTheNotesUntilContinue () {
		Load ("Game");
		Transform note = AllNotes ()[0].transform;
		Program.Run ("click Canvas/Pause");
		float x = note.position.x;
		// Sixty paused frames leave the note exactly where it was.
		Frames (60);
		Assert.Equal (x, note.position.x);
		Assert.True (At<Canvas> ("PauseCanvas").enabled);
		// The pause button plays its own clip.
		Assert.Contains (At<AudioSource> ("Canvas/Pause").clip, At<AudioSource> ("Canvas/Pause").played);

		Program.Run ("click PauseCanvas/Continue");
		Frames (59);
		// After Continue the note moves again, and 59 frames bring it one speed unit left of where
		// it stopped.
		Assert.Equal (x - Const.Const.CHARA_SPEED_1[0], note.position.x, 2);
		Assert.False (At<Canvas> ("PauseCanvas").enabled);
	}

	[Fact]
	public void RetryStartsTheStageAgain () {
		Load ("Game");
		Enemy first = Manager.enemy;
		GameOver ();
		Program.Run ("click GameOverCanvas/Retry");
		// The restart is delayed: the game is still over after 6 frames and cleared by 14.
		Frames (6);
		Assert.True (GameManager.isGameOver);
		Frames (8);

		Assert.False (GameManager.isGameOver);
		Assert.False (ReferenceEquals (first, Manager.enemy));
		Assert.False (Gota.GameOverCanvas.gameObject.activeSelf);
		Assert.True (Gota.GetComponent<SpriteRenderer> ().enabled);
		Assert.Equal (1, Gota.GetComponent<Animator> ().speed);
		Assert.Equal (Const.Const.PLAYER_HP, Gota.playerHP);
		// Notes equal to the new enemy's count show that the old row was removed.
		Assert.Equal (Manager.enemy.getNotesListCount (), AllNotes ().Count);
	}

	[Fact]
	public void GiveUpGoesToTheTitleWithTheRunCleared () {
		GameManager.loopStageCount = 2;
		PlayerPrefs.SetInt ("tempScore", 300);
		Load ("Game");
		Program.Run ("click Canvas/Pause");
		// Both clicks go straight to the title with no frames in between. The loop count and
		// tempScore are reset, and time runs again.
		Program.Run ("click PauseCanvas/GiveUp");

		Assert.True (AtTitle);
		Assert.Equal (1, GameManager.loopStageCount);
		Assert.Equal (0, PlayerPrefs.GetInt ("tempScore"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void GameOverScreenPicksItsStageClipAndGivesUpToTheTitleASecondLater () {
		GameManager.stage = 2;
		Load ("Game");
		GameOver ();
		AudioSource giveUp = At<AudioSource> ("GameOverCanvas/GiveUp");
		// At stage 2 the give-up button gets the gameOver2 clip.
		Assert.Equal ("gameOver2", giveUp.clip.name);
		Frames (120);
		// After 120 frames the canvas has played its three clips in this order.
		Assert.Equal (new[] { "gameOver", "spotLight", "gameOverVoice" }, At<AudioSource> ("GameOverCanvas").played.Select (c => c.name));

		Program.Run ("click GameOverCanvas/GiveUp");
		Assert.Contains (giveUp.clip, giveUp.played);
		// The title arrives between 55 and 65 frames after the click, about a second later.
		Frames (55);
		Assert.False (AtTitle);
		Frames (10);
		Assert.True (AtTitle);
	}

	[Fact]
	public void ResultsBoardShowsTheScoreAndFlipsEveryDigit () {
		Load ("Game");
		Play (() => GameManager.isStageClear);
		Frames (120);
		// 倒れたボスはリングに残る
		Assert.False (Manager.enemy == null || Manager.enemy.GetComponent<Animator> ().enabled);

		StageScore board = At<StageScore> ("ClearCanvas/ScoreBoard");
		Assert.Equal (Camera.main.transform.position.y - 1, board.transform.position.y, 3);
		// Each row stores its lowest digit first, so it is reversed, joined and trimmed; for
		// example, a row of 5 and 2 reads "25".
		string Shown (Text[] row) => string.Concat (row.Reverse ().Select (t => t.text)).Trim ();
		Assert.Equal (ScoreManager.myScore.countPerfect.ToString (), Shown (board.perfectCountTexts));
		Assert.Equal ("0", Shown (board.missCountTexts));
		Assert.Equal (ScoreManager.myScore.maxCombo.ToString (), Shown (board.maxComboCountTexts));
		// The total uses a thousands separator, so 1234 shows as "1,234".
		Assert.Equal (string.Format ("{0:#,0}", ScoreManager.myScore.score), Shown (board.totalScoreNumberTexts));
		Assert.Contains (",", Shown (board.totalScoreNumberTexts));
		var digits = new[] { board.perfectCountTexts, board.greatCountTexts, board.goodCountTexts, board.badCountTexts,
			board.missCountTexts, board.maxComboCountTexts, board.totalScoreNumberTexts }.SelectMany (row => row);
		// Every digit on the board, used or blank, plays Flip exactly once.
		Assert.All (digits, t => Assert.Single (t.GetComponent<Animator> ().played, "Flip"));
	}

	[Fact]
	public void TitleRankingShowsTheSavedTopThreeInOrder () {
		HighScoreManager.saveScore (new ComboScore { score = 1200, countPerfect = 12, maxCombo = 9 });
		HighScoreManager.saveScore (new ComboScore { score = 300, countGreat = 3 });
		HighScoreManager.saveScore (new ComboScore { score = 800, countMiss = 8 });
		Load ("Title");
		Frames (90);

		string Label (int canvas, string name) => At<Text> ($"/Canvas/Panel/ScrollSnap/Contents/Canvas{canvas}/Image/{name}").text;
		// Saved in the order 1200, 300, 800, the scores show best first on Canvas2 to Canvas4,
		// with comma formatting.
		Assert.Equal (new[] { "1,200", "800", "300" }, new[] { 2, 3, 4 }.Select (c => Label (c, "Score")));
		Assert.Equal ("12", Label (2, "perfect"));
		Assert.Equal ("9", Label (2, "maxCombo"));
		Assert.Equal ("8", Label (3, "miss"));
		Assert.Equal ("3", Label (4, "great"));
		// After 90 frames the ranking panel has moved level with the camera.
		Assert.Equal (Camera.main.transform.position.y, At<moveScore> ("/Canvas/Panel").transform.position.y, 3);
	}
}
