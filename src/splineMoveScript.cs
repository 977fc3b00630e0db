/*
 * Called explicitly, since Unity runs only Start: sets look-at on level 3, otherwise target 0,
 * then begins the spline move.
 */
using UnityEngine;

public class splineMoveScript : MonoBehaviour {

	public GameManager gameManagerHandler;
	public void start()
	{
		if (gameManagerHandler.level == 3) {
			GetComponent<lookAtScriptSplineMove> ().lookAt=true;
		} else {
			GetComponent<lookAtScriptSplineMove>().setTarget(0);
		}
		this.GetComponent<SWS.splineMove>().StartMove();
	}
}
