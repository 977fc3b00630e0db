/*
 * A trigger that acts the first time the Player enters. It opens the two gates, shows the next
 * boogie's enemies and environment, sends lookAtPlayer to its active enemies and scared to every
 * environment child. On level 4, enemies are alerted only at the boogie2 and boogie3 door
 * triggers. The hostage appears at boogie3 on levels 12 and 15, and at any trigger in free mode.
 */
using UnityEngine;

public class trainDoorsHandler : MonoBehaviour {

	public GameManager gameManagerHandler;
	public GameObject[] gates;
	public GameObject nextBoogieEnemies;
	public GameObject nextBoogieEnv;
	public GameObject hostage;
	/// <summary>
	/// Set on first entry and never cleared in this class, so each door trigger fires only once.
	/// </summary>
	public bool isDetected;

	// Use this for initialization
	void Start () {
		if (gameManagerHandler.level == 5) {
		} else if (gameManagerHandler.level == 6) {
		}

	}
	
	// Update is called once per frame
	void Update () {

	
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.collider.tag.Equals("Player") && !isDetected) {
			isDetected=true;
			gates[0].GetComponent<Animation>().Play();
			gates[1].GetComponent<Animation>().Play();
			// The groups are activated before messaging because activateEnemies only reaches
			// children already active in the hierarchy.
			nextBoogieEnemies.SetActive(true);

			nextBoogieEnv.SetActive (true);

			if (gameManagerHandler.level == 4) {
				if (this.gameObject.name.Equals ("boogie2DoorOpening") || 
					this.gameObject.name.Equals ("boogie3DoorOpening")) {
					activateEnemies();
				}
				activatePublic();
			}
			else
			{
				activateEnemies();
				activatePublic();
				if ((gameManagerHandler.level == 12 
				     && this.gameObject.name.Equals ("boogie3DoorOpening")) 
					|| (gameManagerHandler.level == 15 
					&& this.gameObject.name.Equals("boogie3DoorOpening"))) {
					hostage.SetActive(true);
				}
			}

			if(hostage!=null && gameManagerHandler.isFreeMode
				){
				hostage.SetActive(true);
			}
		}
	}

	void activateEnemies()
	{
		for(int i=0;i<nextBoogieEnemies.transform.childCount;i++)
		{
			if(nextBoogieEnemies.transform.GetChild(i).gameObject.activeInHierarchy)
			{
				nextBoogieEnemies.transform.GetChild(i).gameObject.SendMessage("lookAtPlayer");
			}
		}
	}

	void activatePublic()
	{
		Debug.Log ("Activate Public");
		for(int i=0;i<nextBoogieEnv.transform.childCount;i++)
		{
			// SendMessage requires a receiver by default, so a child with no scared method logs an
			// error.
			nextBoogieEnv.transform.GetChild(i).gameObject.SendMessage("scared");
		}
	}
}
