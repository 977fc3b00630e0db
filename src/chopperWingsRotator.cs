using UnityEngine;

public class chopperWingsRotator : MonoBehaviour 
{
	public float speed;

	// Use this for initialization
	void Start () {
	
		speed = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Speed grows by 5 per frame up to 1000 degrees per second, so spin-up takes 200 frames
		// and its duration depends on frame rate.
		if (speed <1000) {
			speed += 5;
		}
		transform.Rotate (Vector3.up * Time.deltaTime * speed);
	}
}
