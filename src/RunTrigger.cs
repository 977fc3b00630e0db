/*
 * When a collider whose root is tagged Runner enters, this sets walkBool on that collider's own
 * object, then two scaled seconds later sets its splineMove speed to 6.5.
 */
using UnityEngine;
using System.Collections;

public class RunTrigger : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	void OnTriggerEnter (Collider col)
	{
		if (col.transform.root.tag == "Runner")
		{
			StartCoroutine(waitForJump(col.transform.gameObject));
		}
	}
	IEnumerator waitForJump (GameObject temp)
	{
		temp.GetComponent<Animator>().SetBool("walkBool", true);
		yield return  new WaitForSeconds (2f);
		temp.GetComponent<SWS.splineMove>().ChangeSpeed(6.5f);
	}
}
