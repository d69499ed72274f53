/*
 * Hides this object's Canvas as the scene starts.
 */
using UnityEngine;

public class GameClear : MonoBehaviour {

	void Start () {
        GetComponent<Canvas>().enabled = false;
	}
	
	void Update () {
	}
}
