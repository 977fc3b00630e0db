using UnityEngine;

public class collisionDetection : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter (Collision other) {
		// Any collider not tagged Player destroys this object on first contact.
		if (!other.gameObject.tag.Equals ("Player")) {
			Destroy (this.gameObject);
		}
	}
}
