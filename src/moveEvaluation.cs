using UnityEngine;
using UnityEngine.UI;

public class moveEvaluation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	public void evaluation(){

	}
}
