using UnityEngine;

public class SimpleLookAt : MonoBehaviour {

	private Transform target;
	// Use this for initialization
	void Start ()
	{
		// The target is looked up by name only in Level02, so elsewhere it stays unset.
		if(Application.loadedLevelName == "Level02")
		{
			target = GameObject.Find("culprit level 2").transform;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		gameObject.transform.LookAt(target);
	}
}
