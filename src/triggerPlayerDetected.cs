/*
 * When the Player enters, alerts the surroundings and sends lookAtPlayer to each active child. It
 * has no once-only guard, so this repeats on every entry.
 */
using UnityEngine;

public class triggerPlayerDetected : MonoBehaviour {

	public surroundingEnvScript surroundingEnvScriptHandler;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.collider.tag.Equals("Player")) {
			surroundingEnvScriptHandler.alertTheEnvironment();
			for(int i=0;i<this.transform.childCount;i++)
			{
				if(this.transform.GetChild(i).gameObject.activeInHierarchy)
				{
					this.transform.GetChild(i).gameObject.SendMessage("lookAtPlayer");
				}
			}
		}
	}
}
