/*
 * The base class for every test class. Its constructor registers the scenes once per process,
 * loads an empty scene, and resets the static game state, time scale, prefs and random seed before
 * each test. Parallel runs are turned off because that static state is shared. Frames advances the
 * engine clock. Load loads a scene and runs one frame. Play steps frame by frame until a condition
 * holds, flicking notes at the ring through the same flick command a player would give.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// 例のプログラムと同じシーンで、毎回まっさらな状態から始める
public abstract class SceneTest {
	/// <summary>
	/// Static so that registering the scenes happens once, not once per test instance.
	/// </summary>
	static bool registered;

	protected SceneTest () {
		if (!registered) {
			Scenes.Register ();
			SceneManager.Add ("Empty", () => { });
			registered = true;
		}
		// Loading Empty drops the objects left over from the previous test.
		SceneManager.LoadScene ("Empty");
		Time.timeScale = 1;
		GameManager.stage = 1;
		GameManager.loopStageCount = 1;
		GameManager.GotaAttackDamage = 0;
		TransitionButton.selectLevel = 1;
		PlayerPrefs.DeleteAll ();
		// A fixed seed makes the first enemy repeat; HiddenNinjaShowsItsNotesNearTheRing reseeds
		// on its own.
		UnityEngine.Random.InitState (1);
	}

	protected static void Frames (int count) {
		Engine.Advance (count * Engine.FrameLength);
	}

	protected static void Load (string scene) {
		SceneManager.LoadScene (scene);
		// One frame lets the new scene's objects initialise before a test reads them.
		Frames (1);
	}

	protected static T At<T> (string path) {
		return GameObject.Find (path).GetComponent<T> ();
	}

	protected static GameManager Manager => At<GameManager> ("/GameManager");
	protected static Player Gota => At<Player> ("/gotaLing/gota");

	protected static List<Notes> AllNotes () {
		Transform parent = GameObject.Find ("/Notes").transform;
		return Enumerable.Range (0, parent.childCount).Select (i => parent.GetChild (i).GetComponent<Notes> ()).ToList ();
	}

	// 音符と敵がこの速さで左へ進む
	protected static void AssertSpeed (float speed) {
		// Compared to three decimal places.
		Assert.Equal (-speed, AllNotes ()[0].GetComponent<Rigidbody2D> ().velocity.x, 3);
		Assert.Equal (-speed, Manager.enemy.GetComponent<Rigidbody2D> ().velocity.x, 3);
	}

	// 輪に来た音符をその向きにはじきながら（swipe のとき）until まで進める
	protected static void Play (Func<bool> until, bool swipe = true) {
		float ring = GameObject.Find ("/gotaLing").transform.position.x;
		for (int frame = 0; !until (); frame++) {
			// Caps a run at 60 × 300 = 18000 frames.
			Assert.True (frame < 60 * 300, "timed out");
			Frames (1);
			if (!swipe) continue;
			// Only notes still showing their normal sprite and within 0.05 of the ring are
			// flicked, so a note already judged is not flicked again.
			foreach (var n in AllNotes ().Where (n => n.GetComponent<SpriteRenderer> ().sprite == n.normalTexture && Mathf.Abs (n.transform.position.x - ring) < 0.05f)) {
				Program.Run ("flick " + n.getStringDirection ());
			}
		}
	}
}
