using UnityEngine;

public class CulpritLookAt : MonoBehaviour {

	private Transform target;
	// Use this for initialization
	void Start () {
		// Needs an object named Culprit when this starts, looked up once.
		target = GameObject.Find("Culprit").transform;
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.LookAt(target);
	
		
	}
}
