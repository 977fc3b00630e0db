/*
 * Sends lookAtPlayer to active children the first time the Player enters. Later entries are
 * ignored until isDetected is cleared.
 */
using UnityEngine;

public class triggerPlayerDetectedBoogie : MonoBehaviour {

	public bool isDetected;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.collider.tag.Equals("Player") && !isDetected) {
			isDetected=true;
			for(int i=0;i<this.transform.childCount;i++)
			{
				if(this.transform.GetChild(i).gameObject.activeInHierarchy)
				{
					this.transform.GetChild(i).gameObject.SendMessage("lookAtPlayer");
				}
			}
		}
	}

	/// <summary>
	/// Re-arms the trigger so the next Player entry alerts the children again.
	/// </summary>
	public void resetPlayerDetected()
	{
		isDetected = false;
	}
}
