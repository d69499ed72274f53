/*
 * Button handler invoking the callbacks in static DelegateProcedure, or nothing when none are set.
 */
using UnityEngine;

public class NextStageButton : MonoBehaviour {

	public delegate void ProcedureDelegate();
	public static ProcedureDelegate DelegateProcedure = null;

	public void nextStage() {
		if (DelegateProcedure != null) {
			DelegateProcedure ();
		}
	}
}
