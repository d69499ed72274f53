// Stand-in for the Unity engine's built-in components and assets (sprites, camera, canvas, animator,
// audio, 2D physics without collisions, resources, player prefs): plain, with only the members that
// the game's scripts call. Art and sound are named placeholders; an animator controller holds, for
// each trigger or bool, a clip's length and the animation events it sends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public class Sprite : Object {
		public Bounds bounds;

		// 名前と大きさだけの空の絵
		public Sprite (string name, float width = 1, float height = 1) {
			this.name = name;
			bounds.size = new Vector3 (width, height);
		}
	}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
		public int sortingOrder;
		public Bounds bounds => sprite == null ? new Bounds () : new Bounds { size = Vector3.Scale (sprite.bounds.size, transform.localScale) };
	}

	public static class Screen {
		/// <summary>
		/// These are fixed, writable 1280×720 values here; in Unity, Screen.width and height report
		/// the real window and cannot be assigned.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public float aspect => (float)Screen.width / Screen.height;

		// 最後に有効になったカメラ
		public static Camera main { get; private set; }

		/// <summary>
		/// Camera.main here is whichever camera was enabled last; Unity returns the first enabled
		/// camera tagged MainCamera.
		/// </summary>
		void OnEnable () {
			main = this;
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return new Vector3 (transform.position.x + (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				transform.position.y + (position.y / Screen.height - 0.5f) * 2 * orthographicSize, position.z);
		}
	}

	public class Canvas : Behaviour { }

	public class RectTransform : Component {
		public Vector2 sizeDelta;
	}

	public class RuntimeAnimatorController : Object {
		internal Dictionary<string, (float length, string[] events)> clips = new Dictionary<string, (float, string[])> ();

		// クリップのイベントは長さの中に等間隔に並び、最後のものが終わりに来る
		public RuntimeAnimatorController Clip (string name, float length, params string[] events) {
			clips[name] = (length, events);
			return this;
		}
	}

	public class Animator : Behaviour {
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1;
		public List<string> played { get; } = new List<string> ();
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		List<(float at, string message)> pending = new List<(float, string)> ();
		float clock;

		public void SetTrigger (string name) {
			Play (name);
		}

		public void SetBool (string name, bool value) {
			if (value && !GetBool (name)) Play (name);
			bools[name] = value;
		}

		public bool GetBool (string name) {
			return bools.GetValueOrDefault (name);
		}

		/// <summary>
		/// The body is empty here, so nothing plays; in Unity this jumps the animator to the given
		/// state.
		/// </summary>
		public void PlayInFixedTime (int stateNameHash) { }

		void Play (string name) {
			played.Add (name);
			if (runtimeAnimatorController == null || !runtimeAnimatorController.clips.TryGetValue (name, out var clip)) return;
			for (int i = 0; i < clip.events.Length; i++) {
				pending.Add ((clock + clip.length * (i + 1) / clip.events.Length, clip.events[i]));
			}
		}

		void Update () {
			clock += Time.deltaTime * speed;
			foreach (var e in pending.Where (e => e.at <= clock).ToList ()) {
				pending.Remove (e);
				SendMessage (e.message);
			}
		}

		// 非アクティブにすると初期状態に戻る
		void OnDisable () {
			pending.Clear ();
			bools.Clear ();
		}
	}

	public class AudioClip : Object {
		public AudioClip (string name) {
			this.name = name;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public List<AudioClip> played { get; } = new List<AudioClip> ();

		public void Play () {
			played.Add (clip);
		}

		public void PlayOneShot (AudioClip clip) {
			played.Add (clip);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;

		void Update () {
			transform.position += (Vector3)(velocity * Time.deltaTime);
			transform.Rotate (new Vector3 (0, 0, angularVelocity * Time.deltaTime));
		}
	}

	public class BoxCollider2D : Behaviour {
		public Vector2 size;
	}

	public class Collision2D { }

	public static class Resources {
		static Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		// ホストが資産を登録する。プレハブはシーンに置かれない
		public static void Add (string path, Object asset) {
			if (asset is GameObject g) Engine.objects.Remove (g);
			assets[path] = asset;
		}

		public static T Load<T> (string path) where T : Object {
			// Only assets registered with Add are found here; Unity loads assets from the
			// project's Resources folders.
			return assets.GetValueOrDefault (path) as T;
		}
	}

	public static class PlayerPrefs {
		public static string path = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> prefs;

		// 終了時に保存する
		static PlayerPrefs () {
			AppDomain.CurrentDomain.ProcessExit += (s, e) => Save ();
		}

		static Dictionary<string, int> All => prefs ??= File.Exists (path)
			? File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1]))
			: new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return All.GetValueOrDefault (key, defaultValue);
		}

		public static void SetInt (string key, int value) {
			All[key] = value;
		}

		public static void DeleteKey (string key) {
			All.Remove (key);
		}

		public static void DeleteAll () {
			All.Clear ();
		}

		public static void Save () {
			File.WriteAllLines (path, All.Select (p => p.Key + "=" + p.Value));
		}
	}
}
