using UnityEngine;

public class finishRoute : MonoBehaviour 
{
	public GameManager playerControlsHandler;
    SWS.splineMove sM;

    // Use this for initialization
    void Start()
    {
        sM = GetComponent<SWS.splineMove>();
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame. Once this mover is at its last waypoint, the movers on siblings 1
        // and 2 are stopped on each frame it stays there. The parent needs at least three
        // children.
        if (sM.currentPoint == (sM.waypoints.Length - 1))
        {
            transform.parent.GetChild(1).GetComponent<SWS.splineMove>().Stop();
			transform.parent.GetChild(2).GetComponent<SWS.splineMove>().Stop();
        }
    }

}
