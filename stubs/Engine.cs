// Stand-in for the Unity engine (not the engine itself): objects, components, their life cycle,
// the game clock and scenes, with only the members that the game's scripts call. Engine.Advance,
// the stand-in's own entry, runs frames of a fixed length.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;
		internal virtual bool dead => destroyed;

		// 破棄されたオブジェクトは null と等しい
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.dead, bNull = (object)b == null || b.dead;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return base.Equals (other); }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static T Instantiate<T> (T original) where T : Object {
			return original is GameObject g ? (T)(Object)g.Clone () : (T)original.MemberwiseClone ();
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject g = Instantiate (original);
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}

		// フレームの終わりに破棄する
		public static void Destroy (Object obj) {
			// Only GameObjects are queued here, and passing a component or asset does nothing,
			// whereas Unity's Destroy also removes components.
			if (obj is GameObject g) Engine.doomed.Add (g);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;
		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name = "GameObject") {
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new() {
			return (T)Add (new T ());
		}

		Component Add (Component c) {
			c.gameObject = this;
			components.Add (c);
			if (activeInHierarchy) Engine.Call (c, "OnEnable");
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		public void SetActive (bool value) {
			if (activeSelf == value) return;
			var before = Subtree ().Where (g => g.activeInHierarchy).ToList ();
			activeSelf = value;
			var changed = value ? Subtree ().Where (g => g.activeInHierarchy).ToList () : before;
			foreach (var c in changed.SelectMany (g => g.components).ToList ()) {
				Engine.Call (c, value ? "OnEnable" : "OnDisable");
			}
		}

		internal IEnumerable<GameObject> Subtree () {
			return new[] { this }.Concat (transform.children.ToList ().SelectMany (t => t.gameObject.Subtree ()));
		}

		/// <summary>
		/// A method that no component has is skipped silently here; Unity by default logs an error
		/// for a message with no receiver.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (var c in components.ToList ()) Engine.Call (c, methodName, value);
		}

		// パスはルートから。アクティブなものだけ見つかる
		public static GameObject Find (string path) {
			string[] names = path.Trim ('/').Split ('/');
			foreach (var root in Engine.objects.Where (g => g.transform.parent == null && g.activeSelf && g.name == names[0]).ToList ()) {
				Transform t = root.transform;
				foreach (var n in names.Skip (1)) {
					t = t?.Find (n);
					if (t != null && !t.gameObject.activeSelf) t = null;
				}
				if (t != null) return t.gameObject;
			}
			return null;
		}

		// Instantiate: 新しいコンポーネントに public なフィールドを写す
		internal GameObject Clone () {
			var g = new GameObject (name);
			g.transform.position = transform.position;
			g.transform.rotation = transform.rotation;
			g.transform.localScale = transform.localScale;
			foreach (var c in components.Skip (1)) {
				var copy = (Component)Activator.CreateInstance (c.GetType ());
				foreach (var f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
					f.SetValue (copy, f.GetValue (c));
				}
				g.Add (copy);
			}
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool dead => gameObject.destroyed;
		internal bool started;

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName, object value = null) {
			gameObject.SendMessage (methodName, value);
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// This is a plain field here, so changing it calls no OnEnable or OnDisable, which Unity's
		/// enabled property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string methodName, float time) {
			Engine.Schedule (this, time, () => Engine.Call (this, methodName));
		}

		// 最初の WaitForSeconds まではすぐに走る
		public void StartCoroutine (string methodName, object value) {
			Engine.Run (this, (IEnumerator)Engine.Call (this, methodName, value));
		}
	}

	public class Transform : Component {
		Vector3 _position;
		Transform _parent;
		internal List<Transform> children = new List<Transform> ();
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// 子は親と一緒に動く
		public Vector3 position {
			get => _position;
			set {
				Vector3 delta = value - _position;
				_position = value;
				foreach (var c in children) c.position += delta;
			}
		}

		public Transform parent {
			get => _parent;
			set {
				_parent?.children.Remove (this);
				_parent = value;
				value?.children.Add (this);
			}
		}

		public int childCount => children.Count;

		public Transform GetChild (int index) {
			return children[index];
		}

		public Transform Find (string n) {
			return children.FirstOrDefault (c => c.name == n);
		}

		public void Rotate (Vector3 eulers) {
			rotation = Quaternion.Euler (rotation.eulerAngles + eulers);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The attribute is ignored here; in Unity it makes AddComponent add the required component
		/// too.
		/// </summary>
		public RequireComponent (Type type) { }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Engine {
		public const float FrameLength = 1f / 60;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<GameObject> doomed = new List<GameObject> ();
		static List<(float due, Component owner, Action action)> timers = new List<(float, Component, Action)> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		public static IEnumerable<GameObject> Objects => objects;

		// seconds 秒ぶんのフレームを進める
		public static void Advance (float seconds) {
			for (float t = FrameLength / 2; t < seconds; t += FrameLength) Frame ();
		}

		static void Frame () {
			Time.deltaTime = FrameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			var live = objects.SelectMany (g => g.components).Where (Live).ToList ();
			foreach (var c in live.Where (c => !c.started)) {
				c.started = true;
				Call (c, "Start");
			}
			foreach (var c in live.Where (Live)) Call (c, "Update");
			foreach (var t in timers.Where (t => t.due <= Time.time).OrderBy (t => t.due).ToList ()) {
				timers.Remove (t);
				if (!t.owner.dead) t.action ();
			}
			foreach (var g in doomed.ToList ()) Kill (g);
			doomed.Clear ();
		}

		static bool Live (Component c) {
			return !c.dead && c.gameObject.activeInHierarchy && (c is not Behaviour b || b.enabled);
		}

		internal static void Kill (GameObject g) {
			if (g.destroyed) return;
			foreach (var child in g.transform.children.ToList ()) Kill (child.gameObject);
			if (g.activeInHierarchy) {
				foreach (var c in g.components.ToList ()) Call (c, "OnDisable");
			}
			g.destroyed = true;
			g.transform.parent = null;
			objects.Remove (g);
		}

		internal static void Schedule (Component owner, float seconds, Action action) {
			timers.Add ((Time.time + seconds, owner, action));
		}

		internal static void Run (Component owner, IEnumerator routine) {
			if (!routine.MoveNext ()) return;
			float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
			Schedule (owner, wait, () => Run (owner, routine));
		}

		// SendMessage と同じく private なメソッドも呼ぶ。引数がなければ引数なしで
		internal static object Call (Component c, string methodName, object value = null) {
			if (!methods.TryGetValue ((c.GetType (), methodName), out MethodInfo m)) {
				for (Type t = c.GetType (); m == null && t != null; t = t.BaseType) {
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == methodName);
				}
				methods[(c.GetType (), methodName)] = m;
			}
			if (m == null) return null;
			return m.Invoke (c, m.GetParameters ().Length == 0 ? null : new[] { value });
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		static List<(string name, Action build)> scenes = new List<(string, Action)> ();

		// ホストがビルド順にシーンを登録する
		public static void Add (string name, Action build) {
			scenes.Add ((name, build));
		}

		public static void LoadScene (int sceneBuildIndex) {
			// The load happens at once here, killing the old roots and building the new scene in
			// the same call; Unity finishes the load in the next frame.
			foreach (var g in Engine.objects.Where (g => g.transform.parent == null).ToList ()) Engine.Kill (g);
			scenes[sceneBuildIndex].build ();
		}

		public static void LoadScene (string sceneName) {
			LoadScene (scenes.FindIndex (s => s.name == sceneName));
		}
	}
}
