using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// 例のプログラムと同じシーンで、毎回まっさらな状態から始める
public abstract class SceneTest {
	static bool registered;

	protected SceneTest () {
		if (!registered) {
			Scenes.Register ();
			SceneManager.Add ("Empty", () => { });
			registered = true;
		}
		SceneManager.LoadScene ("Empty");
		Time.timeScale = 1;
		GameManager.stage = 1;
		GameManager.loopStageCount = 1;
		GameManager.GotaAttackDamage = 0;
		TransitionButton.selectLevel = 1;
		PlayerPrefs.DeleteAll ();
		UnityEngine.Random.InitState (1);
	}

	protected static void Frames (int count) {
		Engine.Advance (count * Engine.FrameLength);
	}

	protected static void Load (string scene) {
		SceneManager.LoadScene (scene);
		Frames (1);
	}

	protected static GameManager Manager => GameObject.Find ("/GameManager").GetComponent<GameManager> ();
	protected static Player Gota => GameObject.Find ("/gotaLing/gota").GetComponent<Player> ();

	protected static List<Notes> AllNotes () {
		Transform parent = GameObject.Find ("/Notes").transform;
		return Enumerable.Range (0, parent.childCount).Select (i => parent.GetChild (i).GetComponent<Notes> ()).ToList ();
	}

	// 輪に来た音符をその向きにはじきながら（swipe のとき）until まで進める
	protected static void Play (Func<bool> until, bool swipe = true) {
		float ring = GameObject.Find ("/gotaLing").transform.position.x;
		for (int frame = 0; !until (); frame++) {
			Assert.True (frame < 60 * 300, "timed out");
			Frames (1);
			if (!swipe) continue;
			foreach (var n in AllNotes ().Where (n => n.GetComponent<SpriteRenderer> ().sprite == n.normalTexture && Mathf.Abs (n.transform.position.x - ring) < 0.05f)) {
				Program.Run ("flick " + n.getStringDirection ());
			}
		}
	}
}
