/*
 * These tests drive the Game scene and check how HUD, scoring, damage, boss phases, game over and
 * stage progression come out. They read static state such as Gota.playerHP, ScoreManager.myScore
 * and the GameManager flags, and find scene objects by path. Each test loads the scene fresh and
 * either sets that state directly or runs frames with Play until a condition holds. With swipe on,
 * Play flicks every note that reaches the ring. The reset and fixed seed in the SceneTest
 * constructor make the first enemy and its notes repeat from run to run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// 例のプログラムが作るゲームシーンで：HUD、ザコ、ボス、ゲームオーバー、次のステージ
public class GameTests : SceneTest {

	[Fact]
	public void HudShowsNamesScoreAndGaugesRedAtAQuarter () {
		Load ("Game");
		Assert.Equal ("剛太", At<Text> ("Canvas/Panel/gotaName").text);
		Assert.Equal ("謎の仮面", At<Text> ("Canvas/Panel/enemyName").text);
		Assert.Equal ("0", At<Text> ("Canvas/Panel/Score").text);

		// The integer division floors, so this is exactly the red threshold. The later +1 case
		// shows the boundary is inclusive at a quarter.
		Gota.playerHP = Const.Const.PLAYER_HP / 4;
		Manager.enemy.enemyHP = Manager.enemy.ENEMY_HP_MAX / 2;
		ScoreManager.myScore.score = 1234;
		// One frame lets the HUD read the changed values before the assertions.
		Frames (1);
		// Both widths point to a full bar of 230: a quarter of it gives 57.5, and half of it gives
		// the enemy's 115.
		Assert.Equal (57.5f, At<RectTransform> ("Canvas/Panel/gotaHPBack/gotaHP").sizeDelta.x);
		Assert.Equal ("redHPGauge", At<Image> ("Canvas/Panel/gotaHPBack/gotaHP").sprite.name);
		Assert.Equal (115f, At<RectTransform> ("Canvas/Panel/enemyHPBack/enemyHP").sizeDelta.x);
		Assert.Equal ("1234", At<Text> ("Canvas/Panel/Score").text);

		Gota.playerHP = Const.Const.PLAYER_HP / 4 + 1;
		Frames (1);
		Assert.Equal ("yellowHPGauge", At<Image> ("Canvas/Panel/gotaHPBack/gotaHP").sprite.name);
	}

	[Fact]
	public void MinionRowSwipedIsThrownAndTheNextEnemyComes () {
		Load ("Game");
		Enemy first = Manager.enemy;
		int count = first.getNotesListCount ();
		// The loop ends once Manager.enemy is a different object, meaning the first minion has
		// been replaced by the next one.
		Play (() => !ReferenceEquals (Manager.enemy, first));

		Assert.True (first.isThrown);
		Assert.Contains (Gota.GetComponent<Animator> ().played, a => new[] { "Oosoto", "Tomoe", "Seoi", "Uchimata" }.Contains (a));
		Assert.Equal (Const.Const.PLAYER_HP, Gota.playerHP);
		// Every note was flicked on time, so each counts as Perfect, the combo never breaks, and
		// each note is worth 100 points.
		Assert.Equal (count, ScoreManager.myScore.countPerfect);
		Assert.Equal (count, ScoreManager.myScore.maxCombo);
		Assert.Equal (100 * count, ScoreManager.myScore.score);
		// A thrown minion leaves the boss damage counter at 0.
		Assert.Equal (0, GameManager.GotaAttackDamage);
		Assert.True (Manager.enemy.getNotesListCount () > 0);
	}

	[Fact]
	public void RowLetPassCostsGotaTheMinionsPower () {
		Load ("Game");
		Enemy first = Manager.enemy;
		int count = first.getNotesListCount ();
		// Without swipes the whole row passes the ring. Gota loses the minion's power once, not
		// once per note, while each note still counts as a Miss.
		Play (() => !ReferenceEquals (Manager.enemy, first), false);

		Assert.Equal (Const.Const.PLAYER_HP - first.power, Gota.playerHP);
		Assert.Equal (count, ScoreManager.myScore.countMiss);
		Assert.Equal (0, ScoreManager.myScore.score);
		// A minion that gets past is left with a leftward velocity.
		Assert.True (first.GetComponent<Rigidbody2D> ().velocity.x < 0);
	}

	[Fact]
	public void GotaAtZeroHpIsGameOverAndTheScoreEntersTheRanking () {
		Load ("Game");
		// With 1 HP left, the first row that passes ends the game.
		Gota.playerHP = 1;
		ScoreManager.myScore.score = 500;
		Play (() => GameManager.isGameOver, false);

		Assert.Equal (0, Gota.playerHP);
		Assert.True (Gota.GameOverCanvas.gameObject.activeSelf);
		Assert.Equal (0, Gota.GetComponent<Animator> ().speed);
		// PlayerPrefs was cleared in the constructor, so 500 takes first place in the ranking.
		Assert.Equal (500, HighScoreManager.getScore (1).score);
		// Two more frames let the game-over cleanup empty the Enemies parent.
		Frames (2);
		Assert.Equal (0, GameObject.Find ("/Enemies").transform.childCount);
	}

	[Fact]
	public void BossFoughtThroughItsPhasesClearsTheStage () {
		GameManager.stage = 3;
		Load ("Game");
		var types = new List<Enemy.EnemyType> ();
		Enemy boss3 = null;
		Play (() => {
			if (!types.Contains (Manager.enemy.enemyType)) types.Add (Manager.enemy.enemyType);
			if (Manager.enemy.enemyType == Enemy.EnemyType.Boss3) boss3 = Manager.enemy;
			return GameManager.isStageClear;
		});

		// The filter relies on the boss types coming after every minion type in the enum. Stage 3
		// must show Boss3 and then its second form, Boss3_2, in first-seen order.
		Assert.Equal (new[] { Enemy.EnemyType.Boss3, Enemy.EnemyType.Boss3_2 }, types.Where (t => t >= Enemy.EnemyType.Boss1));
		Assert.True (Manager.enemy.enemyHP <= 0);
		// The first boss form is left with its Animator turned off after the fight.
		Assert.False (boss3.GetComponent<Animator> ().enabled);
		Assert.True (GameObject.Find ("/gotaLing").GetComponent<Animator> ().GetBool ("isBoss"));
		Assert.True (At<Canvas> ("ClearCanvas").enabled);
		Assert.Equal (ScoreManager.myScore.score, PlayerPrefs.GetInt ("tempScore"));
		Assert.Equal (Const.Const.PLAYER_HP, Gota.playerHP);
	}

	[Fact]
	public void BossWhoseRowsRunOutWins () {
		Load ("Game");
		// The first Play call flicks notes through the minions until the stage-one boss arrives.
		Play (() => Manager.enemy.isBoss);
		Gota.playerHP = 100;
		Play (() => GameManager.isGameOver, false);

		// Letting every row pass costs four hits of the boss's power. This matches the four bars a
		// boss plays in RulesTests.
		Assert.Equal (100 - 4 * Const.Const.BOSS_NO_1_POWER, Gota.playerHP);
		Assert.True (Gota.GameOverCanvas.gameObject.activeSelf);
	}

	[Fact]
	public void HiddenNinjaShowsItsNotesNearTheRing () {
		// Reseeding before each Load changes which enemy comes first. The loop stops at the first
		// seed that gives the Type2 ninja.
		for (int seed = 0; ; seed++) {
			UnityEngine.Random.InitState (seed);
			Load ("Game");
			if (Manager.enemy.enemyType == Enemy.EnemyType.Type2) break;
		}
		Enemy ninja = Manager.enemy;
		float ring = GameObject.Find ("/gotaLing").transform.position.x;
		Assert.All (AllNotes (), n => Assert.False (n.GetComponent<SpriteRenderer> ().enabled));

		Play (() => ninja.isAppeared, false);
		// The ninja shows itself between 7.5 and 8 units to the right of the ring, and its notes
		// become visible at the same moment.
		Assert.InRange (ninja.transform.position.x - ring, 7.5f, 8f);
		Assert.All (AllNotes (), n => Assert.True (n.GetComponent<SpriteRenderer> ().enabled));
		Assert.Contains ("Appear", ninja.GetComponent<Animator> ().played);
	}

	[Fact]
	public void NextStageAfterTheThirdIsTheNextLoopFaster () {
		GameManager.stage = 3;
		Load ("Game");
		// Clicking Next on the clear screen of stage 3 wraps back to stage 1 on a second loop,
		// which moves faster.
		Program.Run ("click ClearCanvas/Next");
		Frames (1);

		Assert.Equal (1, GameManager.stage);
		Assert.Equal (2, GameManager.loopStageCount);
		AssertSpeed (Const.Const.CHARA_SPEED_2[0]);
	}
}
