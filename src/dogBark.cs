/*
 * Toggles this object's AudioSource in an endless loop started from Start: disabled for seven
 * seconds, then enabled for one, an eight-second cycle.
 */
using UnityEngine;
using System.Collections;

public class dogBark : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        StartCoroutine(barkingDog());
	}
    IEnumerator barkingDog()
    {
        while (true)
        {
            print("waiting");
            gameObject.GetComponent<AudioSource>().enabled = false;
            yield return new WaitForSeconds(7);
            print("done waiting");
            gameObject.GetComponent<AudioSource>().enabled = true;
            yield return new WaitForSeconds(1);
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
