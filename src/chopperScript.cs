/*
 * Starts a level's opening from the saved CurrentLevel. Level 1 plays a timed intro: the
 * third-person player runs, is lowered, and is then replaced by the first-person view. At that
 * switch it shows the objective dialogue, enables the gun meshes and starts this object's spline
 * movement. The other listed levels only enable the gun meshes at start. sM is cached in Awake so
 * the timed calls can use it.
 */
using UnityEngine;

public class chopperScript : MonoBehaviour {


	public GameObject chopper;
	public GameObject chopperCamera;
	public Camera fpcCamera;
	public GameObject fpc_Player;
	public GameObject tpc_Player;
	public GameObject tpc_Parent;
    public Camera gunView;
    public GameObject[] gunMesh;
    public GameManager playerControlsHandler;

    int level;
    SWS.splineMove sM;
	// Use this for initialization
    void Awake()
    {
        sM = GetComponent<SWS.splineMove>();
    }
	void Start () {

                level =PlayerPrefs.GetInt("CurrentLevel", 1);
                // Levels 3, 4, 9, 10 and any above 15 match neither branch and get no setup here.
                if (level == 1)
                {
                    // Chained delays from Start: Run at 2.2 s, AdjustParent at 5.2 s,
                    // startMovingPlane at 9.2 s.
                    Invoke("startRunning", 2.2f);
                }
                else if (level == 2 || level == 5 || level == 8 || level == 11 || level == 14 || level == 6 || level == 7 || level == 12 || level == 13 || level == 15)
                {
                    activateMeshes();
                }

	}
	
	// Update is called once per frame
	void Update () {

	}
    void startRunning()
    {
        tpc_Player.GetComponent<Animation>().Play("Run");
        Invoke("AdjustParent", 3f);
        Invoke("startMovingPlane", 7f);
    }

	void AdjustParent()
	{
        
		// Only the height changes, to 0.33; x and z are kept.
		tpc_Parent.transform.position = new Vector3(tpc_Parent.transform.position.x, 0.33f, tpc_Parent.transform.position.z);
	}
	void disableSmoothFollow()
	{
		chopperCamera.SendMessage ("disableSmoothFollow");
	}
	void startMovingPlane()
	{
        playerControlsHandler.showObjectiveDialogue();
        activateMeshes();
        
		fpcCamera.enabled = true;
        gunView.enabled = true;

		tpc_Player.SetActive (false);
        
        sM.StartMove();

        chopperCamera.SetActive (false);
	}
   
    void activateMeshes()
    {
        //the normal gun pivots
        for (int i = 0; i < 7;i++ )
        {
            // gunMesh needs at least ten entries, and an entry lacking the expected renderer type
            // throws.
            gunMesh[i].GetComponent<MeshRenderer>().enabled = true;
        }

        //these pivots are meant to be skinned mesh renderers
        for(int i = 7;i<10;i++)
        {
            gunMesh[i].GetComponent<SkinnedMeshRenderer>().enabled = true;
        }

    }
}
