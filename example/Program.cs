// The start: registers the scenes, loads the title, then plays by typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

	public static void Main () {
		Scenes.Register ();
		SceneManager.LoadScene (0);
		Console.WriteLine ("commands: wait SECONDS, flick Up|Down|Left|Right, click PATH, look, quit");
		string line;
		// The loop stops at end of input, when ReadLine gives null, or when Run returns false for
		// quit; the && keeps Run from ever getting a null line.
		while ((line = Console.ReadLine ()) != null && Run (line)) { }
	}

	// 一行の命令を実行する。quit で false
	public static bool Run (string line) {
		// Splitting into at most two parts keeps the rest of the line whole, so a path with spaces
		// stays one argument: "click A B" gives the command click and the argument "A B".
		string[] words = line.Trim ().Split (' ', 2);
		string arg = words.Length > 1 ? words[1].Trim () : "";
		switch (words[0]) {
		case "wait":
			// The invariant culture makes "0.5" parse the same way on every locale, and
			// Engine.Advance then runs that time as frames.
			if (float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Engine.Advance (seconds);
			else Console.WriteLine ("wait SECONDS");
			break;
		case "flick":
			// Flicks start at the screen centre, (640, 360) at 1280×720, and end 100 pixels away
			// in the named direction.
			var middle = new Vector2 (Screen.width / 2, Screen.height / 2);
			Vector2? move = arg switch {
				"Up" => new Vector2 (0, 100), "Down" => new Vector2 (0, -100),
				"Left" => new Vector2 (-100, 0), "Right" => new Vector2 (100, 0), _ => null
			};
			if (move == null) Console.WriteLine ("flick Up, Down, Left or Right");
			else TouchManager.Instance.Touch (middle, middle + move.Value);
			break;
		case "click":
			// Find gives null for a missing or inactive object, and ?. turns that into a null
			// button, so both are reported like an object with no Button.
			var button = GameObject.Find (arg)?.GetComponent<Button> ();
			if (button == null) Console.WriteLine ("no button at " + arg);
			else {
				// 押したフレームが進んでから画面に出る
				button.onClick.Invoke ();
				Engine.Advance (Engine.FrameLength);
			}
			break;
		case "look":
			Look ();
			break;
		case "quit":
			return false;
		case "":
			break;
		default:
			Console.WriteLine ("unknown command: " + words[0]);
			break;
		}
		return true;
	}

	static string PathOf (GameObject g) {
		return g.transform.parent == null ? g.name : PathOf (g.transform.parent.gameObject) + "/" + g.name;
	}

	// 無効なキャンバスの下にあるものは見えない
	static bool Hidden (GameObject g) {
		// && binds tighter than ||, so an object is hidden when it has a disabled Canvas itself or
		// when any ancestor is hidden.
		return g.GetComponent<Canvas> () is Canvas c && !c.enabled || g.transform.parent != null && Hidden (g.transform.parent.gameObject);
	}

	// 画面に見えているもの：絵か文字のあるもの、ボタン
	static void Look () {
		foreach (var g in Engine.Objects.Where (g => g.activeInHierarchy && !Hidden (g))) {
			var renderer = g.GetComponent<SpriteRenderer> ();
			var image = g.GetComponent<Image> ();
			var text = g.GetComponent<Text> ();
			var gauge = g.GetComponent<RectTransform> ();
			bool isButton = g.GetComponent<Button> () != null;
			// An enabled SpriteRenderer's sprite wins; otherwise the Image's sprite is used, and
			// an object with neither gives null.
			string sprite = renderer != null && renderer.enabled ? renderer.sprite?.name : image?.sprite?.name;
			if (sprite == null && text == null && !isButton) continue;
			Console.WriteLine (PathOf (g) + " " + g.transform.position + $" rot {g.transform.rotation.eulerAngles.z:0}"
				+ (sprite != null ? " sprite " + sprite : "") + (text != null ? $" text \"{text.text}\"" : "")
				+ (gauge != null ? $" width {gauge.sizeDelta.x:0.#}" : "") + (isButton ? " [button]" : ""));
		}
		// Canvases are listed by their own enabled flag and active state only, without the Hidden
		// check on their parents.
		Console.WriteLine ("canvases on: " + string.Join (", ", Engine.Objects.Select (g => g.GetComponent<Canvas> ())
			.Where (c => c != null && c.enabled && c.gameObject.activeInHierarchy).Select (c => c.name)));
	}
}
