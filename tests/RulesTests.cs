/*
 * These tests check game rules with no scene loaded: the ranking in HighScoreManager, and swipe
 * judgement and boss phases on a bare Enemy. MakeEnemy builds only a camera, the ring and the two
 * parent objects that the Enemy and AllNotes look up by name. It also sets timeScale to 0 so notes
 * move only when SwipeAt places them. Enemy.DelegateProcedure is pointed at `judged`, so every
 * judgement and its animate flag is recorded in call order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// シーンなしで：ランキング、スワイプの判定、ボスの組手
public class RulesTests : SceneTest {
	/// <summary>
	/// Set by MakeEnemy and read by SwipeAt to place a note relative to the ring.
	/// </summary>
	GameObject ring;
	/// <summary>
	/// A new list for each test, because xUnit creates a new instance per test and MakeEnemy
	/// re-points the static delegate at it.
	/// </summary>
	List<(Notes.Judgement judge, bool isAnimate)> judged = new List<(Notes.Judgement, bool)> ();

	static ComboScore Score (int score, int perfect) {
		return new ComboScore { score = score, countPerfect = perfect };
	}

	// 輪と親だけを置いて、止まった時間の中で敵を出す
	Enemy MakeEnemy (Enemy.EnemyType type) {
		new GameObject ("Main Camera").AddComponent<Camera> ();
		ring = new GameObject ("gotaLing");
		ring.AddComponent<SpriteRenderer> ().sprite = new Sprite ("ring");
		ring.transform.position = new Vector3 (-5, -2);
		new GameObject ("Notes");
		new GameObject ("Enemies");
		// Spawns the enemy at x 20, far to the right of the ring at x -5.
		Enemy enemy = Enemy.AddEnemy (20, -2);
		enemy.ring = ring;
		enemy.setEnemyType (type);
		Enemy.DelegateProcedure = (judge, isAnimate) => judged.Add ((judge, isAnimate));
		// With time frozen, this one frame lets the new objects set up and create their notes, but
		// nothing moves.
		Time.timeScale = 0;
		Frames (1);
		return enemy;
	}

	void SwipeAt (Enemy enemy, Notes n, float offset, bool right = true) {
		n.transform.position = new Vector3 (ring.transform.position.x + offset, n.transform.position.y);
		// A wrong swipe uses the first direction in rotationStr that is not the note's own
		// direction.
		enemy.SwipeHandler (right ? n.getStringDirection () : n.rotationStr.First (d => d != n.getStringDirection ()));
	}

	[Fact]
	public void RankingKeepsTheTopThreeAndShiftsThemDown () {
		// saveScore returns true only for a new first place. 100 and 200 are stored but return
		// false, 100 is later pushed out by 400, and 50 never gets in.
		Assert.True (HighScoreManager.saveScore (Score (300, 3)));
		Assert.False (HighScoreManager.saveScore (Score (100, 1)));
		Assert.False (HighScoreManager.saveScore (Score (200, 2)));
		Assert.True (HighScoreManager.saveScore (Score (400, 4)));
		Assert.False (HighScoreManager.saveScore (Score (50, 9)));

		Assert.Equal (new[] { 400, 300, 200 }, new[] { 1, 2, 3 }.Select (i => HighScoreManager.getScore (i).score));
		Assert.Equal (new[] { 4, 3, 2 }, new[] { 1, 2, 3 }.Select (i => HighScoreManager.getScore (i).countPerfect));
		// A rank below the top three reads back as a score of 0.
		Assert.Equal (0, HighScoreManager.getScore (4).score);
	}

	[Fact]
	public void SwipeIsJudgedByItsDistanceFromTheRing () {
		Enemy enemy = MakeEnemy (Enemy.EnemyType.Boss1);
		List<Notes> notes = AllNotes ();

		SwipeAt (enemy, notes[0], 0.1f);
		// Distance counts on both sides of the ring: 0.1 gives Perfect, -0.4 gives Great, 0.6
		// gives Good and 0.9 gives Bad.
		SwipeAt (enemy, notes[1], -0.4f);
		SwipeAt (enemy, notes[2], 0.6f);
		SwipeAt (enemy, notes[3], 0.9f);
		// Perfect, Great and Good count as OK, while Bad does not, which gives 3.
		Assert.Equal (3, enemy.okJudgementCount);
		SwipeAt (enemy, notes[4], 0, false);
		// This note is placed 1.5 units past the ring, and the next frame judges it a Miss with no
		// swipe.
		notes[5].transform.position = new Vector3 (ring.transform.position.x - 1.5f, -2);
		Frames (1);

		Assert.Equal (new[] {
			(Notes.Judgement.Perfect, false), (Notes.Judgement.Great, false), (Notes.Judgement.Good, false),
			(Notes.Judgement.Bad, true), (Notes.Judgement.Miss, false), (Notes.Judgement.Miss, false)
		}, judged);
		// Each OK judgement adds one GOTA_POWER, giving 3 × GOTA_POWER.
		Assert.Equal (3 * Const.Const.GOTA_POWER, GameManager.GotaAttackDamage);
		Assert.Equal (notes[3].badTexture, notes[3].GetComponent<SpriteRenderer> ().sprite);
	}

	[Fact]
	public void BossPhasesEndAtEachBarAndRateOnlyTheirOwnNotes () {
		Enemy enemy = MakeEnemy (Enemy.EnemyType.Boss1);
		Assert.Equal (8, enemy.getNotesListCount ());
		enemy.addRemainingBossNotes ();
		enemy.addRemainingBossNotes ();
		enemy.addRemainingBossNotes ();
		Assert.Equal (16, enemy.getNotesListCount ());
		List<Notes> notes = AllNotes ();
		// Only every fourth note (indices 3, 7, 11 and 15) carries a pipeIndex, with values 0, 2,
		// 4 and 6, and each one ends a bar.
		Assert.Equal (new[] { 0, 2, 4, 6 }, notes.Where (n => n.pipeIndex >= 0).Select (n => n.pipeIndex));
		Assert.Equal (new[] { 3, 7, 11, 15 }, notes.Where (n => n.pipeIndex >= 0).Select (n => notes.IndexOf (n)));

		// The wrong swipe on note 1 leaves 3 of 4 right, so the rate is 0.75.
		for (int i = 0; i < 4; i++) SwipeAt (enemy, notes[i], 0, i != 1);
		Assert.Equal (0.75f, enemy.successRate);
		for (int i = 4; i < 8; i++) SwipeAt (enemy, notes[i], 0);
		// The second bar is rated on its own notes only: 4 of 4 gives 1, not 7 of 8.
		Assert.Equal (1f, enemy.successRate);
		// The animation flag is set only on the note that ends each bar.
		Assert.Equal (new[] { false, false, false, true, false, false, false, true }, judged.Select (j => j.isAnimate));
	}
}
