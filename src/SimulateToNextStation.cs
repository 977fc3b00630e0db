/*
 * When an object whose root is tagged Runner enters, this starts the metro animation, hides the
 * gameplay UI, swaps Runner for insideRunner, enables a camera, idles the dog and shows secObj.
 * okPressed turns that camera and secObj off, restores the UI, activates runner2 and points the
 * runner arrow at a new target.
 */
using UnityEngine;

public class SimulateToNextStation : MonoBehaviour {

	public GameObject dog;
	public GameObject Runner;
	public GameObject insideRunner;
	public GameObject secObj;
	public GameObject metro;
	public GameObject runner2;

	void OnTriggerEnter (Collider col)
	{
		if (col.transform.root.tag == "Runner")
		{
			metro.GetComponent<Animator>().enabled =true;
			GameObject.Find("Gameplay Script").GetComponent<GameplayScript>().hideAll();
			Runner.SetActive(false);
			insideRunner.SetActive(true);
			GameObject.Find("culpCamerafail").GetComponent<Camera>().enabled =true;
			dog.animation.Stop();
			
			
			dog.animation.Play("idle");
			Runner.GetComponent<Animator>().SetBool("idled" , true);
			Runner.transform.eulerAngles = new Vector3(0f, 360f, 0f);
			
			secObj.SetActive(true);
			
		}
	}
	
	public void okPressed ()
	{
		GameObject.Find("culpCamerafail").GetComponent<Camera>().enabled =false;
		secObj.SetActive(false);
		GameObject.Find("Gameplay Script").GetComponent<GameplayScript>().showAll();
		runner2.SetActive(true);
		
		GameObject.Find("Runner Arrow").GetComponent<TargetLookAt>().newTarget(GameObject.Find("Prisoner_02-2").transform);
		
	}
}
