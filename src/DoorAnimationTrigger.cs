/*
 * Opens and closes the door in bigDoor by setting its Animator's OpenDoor and CloseDoor bools as
 * opposites, reacting only to colliders whose root object is tagged Runner or Player.
 */
using UnityEngine;

public class DoorAnimationTrigger : MonoBehaviour {

	public GameObject bigDoor;

	void OnTriggerEnter(Collider col)
	{
		print ("col.transform.root.tag : " + col.transform.root.tag);
		if (col.transform.root.tag == "Runner" || col.transform.root.tag == "Player") {
			bigDoor.GetComponent<Animator>().SetBool ("OpenDoor", true);
			bigDoor.GetComponent<Animator>().SetBool ("CloseDoor", false);
		}
	}
	
	void OnTriggerStay(Collider col)
	{
		// This repeats the enter settings on every physics step the collider stays inside, so the
		// door is held open while a tagged object remains.
		if (col.transform.root.tag == "Runner" || col.transform.root.tag == "Player") {
			bigDoor.GetComponent<Animator>().SetBool ("OpenDoor", true);
			bigDoor.GetComponent<Animator>().SetBool ("CloseDoor", false);
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.transform.root.tag == "Runner" || col.transform.root.tag == "Player") {
			bigDoor.GetComponent<Animator>().SetBool ("OpenDoor", false);
			bigDoor.GetComponent<Animator>().SetBool ("CloseDoor", true);
		}
	}
}
