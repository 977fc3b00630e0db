/*
 * Runs a sniffing sequence with the dog when the Player enters this trigger in certain levels.
 * GameplayScript.hideAll hides the gameplay view and a camera chosen by level is enabled. The
 * dog's Smell animation then plays, and a coroutine shows objReturn and dogDuffle once it ends.
 * okPressed undoes the same level's choices: it disables that camera, hides objReturn, shows
 * levelComplete, calls showAll and deactivates this object.
 */
using UnityEngine;
using System.Collections;

public class DuffleBagSniff : MonoBehaviour {

	public GameObject dog;
	public GameObject dogDuffle;
	public GameObject objReturn;
	public GameObject levelComplete;
	public GameObject buttons;
	
	void OnTriggerEnter(Collider col)
	{
		if (col.transform.root.tag == "Player") 
		{
			// Level07 and Level16 share one camera and Level10 and Level13 share another. In any
			// level not listed, the trigger does nothing.
			if(Application.loadedLevelName == "Level07" || Application.loadedLevelName == "Level16")
			{
				GameObject.Find("Gameplay Script").GetComponent<GameplayScript>().hideAll();
				GameObject.Find("level 3 start camera").GetComponent<Camera>().enabled = true;			
				// Calling Stop before Play makes Smell start from its beginning even if it is
				// already playing.
				dog.animation.Stop();
				dog.animation.Play ("Smell");
				StartCoroutine (waitForDuffle());	
			}
			if(Application.loadedLevelName == "Level03")
			{
				GameObject.Find("Gameplay Script").GetComponent<GameplayScript>().hideAll();
				GameObject.Find("Level 7 Bomb").GetComponent<Camera>().enabled = true;			
				dog.animation.Stop();
				dog.animation.Play ("Smell");
				StartCoroutine (waitForDuffle());	
			}
			if(Application.loadedLevelName == "Level10" || Application.loadedLevelName == "Level13")
			{
				GameObject.Find("Gameplay Script").GetComponent<GameplayScript>().hideAll();
				GameObject.Find("Level 10 Bomb").GetComponent<Camera>().enabled = true;			
				dog.animation.Stop();
				dog.animation.Play ("Smell");
				StartCoroutine (waitForDuffle());	
			}
		}

	}

	IEnumerator waitForDuffle(){
		// The wait is the Smell clip's length in seconds, so the duffle objects appear only after
		// the sniff finishes.
		yield return new WaitForSeconds (dog.animation ["Smell"].length);
		
		objReturn.SetActive (true);
		dogDuffle.SetActive (true);
		
	}

	/// <summary>
	/// okPressed should follow the enter branch for the same level, because it disables the camera
	/// that branch enabled.
	/// </summary>
	public void okPressed()
	{		
		if(Application.loadedLevelName == "Level07" || Application.loadedLevelName == "Level16")
		{
			GameObject.Find("level 3 start camera").GetComponent<Camera>().enabled = false;
			objReturn.SetActive (false);
			levelComplete.SetActive (true);
			GameObject.Find("Gameplay Script").GetComponent<GameplayScript>().showAll();
			// Deactivating this object also disables its trigger, so the sequence cannot start
			// again.
			gameObject.SetActive(false);	
			GameObject.Find("Runner Arrow").GetComponent<TargetLookAt>().newTarget(GameObject.Find("LevelComplete").transform);
		}		
		if(Application.loadedLevelName == "Level03")
		{
			GameObject.Find("Level 7 Bomb").GetComponent<Camera>().enabled = false;
			objReturn.SetActive (false);
			levelComplete.SetActive (true);
			GameObject.Find("Gameplay Script").GetComponent<GameplayScript>().showAll();
			gameObject.SetActive(false);	
			GameObject.Find("Runner Arrow").GetComponent<TargetLookAt>().newTarget(GameObject.Find("LevelComplete").transform);
		}		
		if(Application.loadedLevelName == "Level10" || Application.loadedLevelName == "Level13")
		{
			GameObject.Find("Level 10 Bomb").GetComponent<Camera>().enabled = false;
			objReturn.SetActive (false);
			levelComplete.SetActive (true);
			GameObject.Find("Gameplay Script").GetComponent<GameplayScript>().showAll();
			gameObject.SetActive(false);
		}
		
	}
}
