using UnityEngine;

/// <summary>
/// Holds only a target count, set in the Inspector; Start and Update do nothing.
/// </summary>
public class activeEnemies : MonoBehaviour {

	public int noOfTargets;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
