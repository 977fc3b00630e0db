using UnityEngine;

public class Accelerometer : MonoBehaviour {
	public float xInputValue;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Normalizing keeps x between -1 and 1 whatever the tilt strength.
		xInputValue = Input.acceleration.normalized.x;
		
		print (xInputValue);
	}
		
	void OnGUI()
	{
		GUI.Label(new Rect(400,300,200,200),"xInput value " + xInputValue);
	}
}
