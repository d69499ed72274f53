/*
 * Gives moving game objects a shared base. Velocity is written to the object's Rigidbody2D from an
 * angle in degrees and a speed, so direction 90 with speed 2 gives about (0, 2). GetPrefab keeps a
 * given prefab and otherwise loads Prefabs/NAME from Resources. CreateInstance2 clones a prefab at
 * (x, y) and returns its T component already moving.
 */
using UnityEngine;

/**
 * 動くオブジェクトの基本クラス
 */
public class Token : MonoBehaviour {

	// 角度（度）と速さで移動
	public void SetVelocity (float direction, float speed) {
		float vx = Mathf.Cos (Mathf.Deg2Rad * direction) * speed;
		float vy = Mathf.Sin (Mathf.Deg2Rad * direction) * speed;
		SetVelocityXY (vx, vy);
	}

	public void SetVelocityXY (float vx, float vy) {
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (vx, vy);
	}

	public void DestroyObj () {
		Destroy (gameObject);
	}

	// プレハブがなければ Resources/Prefabs から読む
	public static GameObject GetPrefab (GameObject prefab, string name) {
		if (prefab == null) {
			prefab = Resources.Load<GameObject> ("Prefabs/" + name);
		}
		return prefab;
	}

	// プレハブから生成して x, y に置く
	public static T CreateInstance2<T> (GameObject prefab, float x, float y, float direction, float speed) where T : Token {
		GameObject g = Instantiate (prefab, new Vector3 (x, y, 0), Quaternion.identity);
		T obj = g.GetComponent<T> ();
		obj.SetVelocity (direction, speed);
		return obj;
	}
}
