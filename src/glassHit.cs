/*
 * OnHit hides glass1 and shows glassAnim in its place.
 */
using UnityEngine;

public class glassHit : MonoBehaviour {

	public GameObject glass1 ;
	public GameObject glassAnim ;


	public void  OnHit(){

		Debug.Log("OnHit => glassHit");

		glass1.SetActive(false);
		glassAnim.SetActive(true);
	}

}
