/*
 * Runs the level-fail sequence, picking its effects by the loaded scene's name. There are two ways
 * in. A call to GameFailedLevel7 sets a flag that the next Update consumes. A collider whose root
 * is tagged Runner entering this trigger is the other. Each sequence mutes the GP audio, plays the
 * level-fail sound, calls callAds, runs GameplayScript.hideAll and activates failDailog. When a
 * Runner leaves the trigger, the culprit's spline movement stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameFail : MonoBehaviour {

	/// <summary>
	/// Every fail branch in Update and OnTriggerEnter ends by activating this object, so it must be
	/// assigned before any fail can happen.
	/// </summary>
	public GameObject failDailog;
	public GameObject culprit;
	public GameObject metro;

	/// <summary>
	/// Starts false, and only GameFailedLevel7 sets it true, so Update does nothing until that
	/// call. Each matching Update branch clears it, so one call gives one fail sequence.
	/// </summary>
	bool once;
	/// <summary>
	/// Nothing shown resets this, so the trigger path fires at most once for the life of this
	/// component.
	/// </summary>
	bool adsOnce;
	
	// Use this for initialization
	void Start () {
		print("once : " + once);
	}
	
	// Update is called once per frame
	void Update () {
		print("once in loop : " + once);
		// The branches differ only by scene name, so at most one matches a frame. If
		// GameFailedLevel7 is called in a scene not listed here, once stays true and no sequence
		// runs.
		if(Application.loadedLevelName == "Level07" && once == true)
		{
			once = false;
			GameObject.Find("Bomb Explosion").GetComponent<AudioSource>().enabled = true;
			GameObject.Find("Gameplay Script").GetComponent<GameplayScript>().StopAllAudio();					
			GameObject.Find("GP").GetComponent<AudioSource>().enabled = false;
			GameObject.Find("level fail").GetComponent<AudioSource>().enabled = true;
			callAds();
			GameObject.Find("Gameplay Script").GetComponent<GameplayScript>().hideAll();
			print("once in loop -> if : " + once);
			failDailog.SetActive (true);
		}

		if(Application.loadedLevelName == "Level10" && once == true)
		{
			once = false;
			GameObject.Find("Bomb Explosion").GetComponent<AudioSource>().enabled = true;
			// This level stops the timer sound directly instead of calling StopAllAudio as Level07
			// does.
			GameObject.Find("Bomb Timer sound").GetComponent<AudioSource>().Stop();					
			GameObject.Find("GP").GetComponent<AudioSource>().enabled = false;
			GameObject.Find("level fail").GetComponent<AudioSource>().enabled = true;
			callAds();
			GameObject.Find("Gameplay Script").GetComponent<GameplayScript>().hideAll();
			print("once in loop -> if : " + once);
			failDailog.SetActive (true);
		}

		if(Application.loadedLevelName == "Level02" && once == true)
		{
			print("wait for it level 2 fail");
			once = false;
			// Level02 and Level11 hide the cone, then play the hurt sound for two seconds through
			// peopleHurt.
			GameObject.Find ("coneRenderer").GetComponent<MeshRenderer>().enabled = false;
			GameObject.Find ("people hurting").GetComponent<AudioSource>().enabled = true;
			StartCoroutine(peopleHurt());

			GameObject.Find("GP").GetComponent<AudioSource>().enabled = false;
			GameObject.Find("level fail").GetComponent<AudioSource>().enabled = true;
			callAds();
			GameObject.Find("Gameplay Script").GetComponent<GameplayScript>().hideAll();
			failDailog.SetActive (true);
		}

		if(Application.loadedLevelName == "Level11" && once == true)
		{
			once = false;
			GameObject.Find ("coneRenderer").GetComponent<MeshRenderer>().enabled = false;
			GameObject.Find ("people hurting").GetComponent<AudioSource>().enabled = true;
			StartCoroutine(peopleHurt());
			
			GameObject.Find("GP").GetComponent<AudioSource>().enabled = false;
			GameObject.Find("level fail").GetComponent<AudioSource>().enabled = true;
			callAds();
			GameObject.Find("Gameplay Script").GetComponent<GameplayScript>().hideAll();
			failDailog.SetActive (true);
		}


	}

	void OnTriggerEnter(Collider col)
	{
		if(col.transform.root.tag == "Runner" && !adsOnce)
		{
			// Like the Update branches, the sequence runs once: a later Runner entry shows no
			// further advert.
			adsOnce = true;
			// All four levels run the same steps. Here the ad is requested before the audio swap,
			// while in Update it comes after.
			if(Application.loadedLevelName == "Level01")
			{
				metro.GetComponent<Animator>().enabled = true;
				GameObject.Find("culpCamerafail").GetComponent<Camera>().enabled = true;
				callAds();
				GameObject.Find("GP").GetComponent<AudioSource>().enabled = false;
				GameObject.Find("level fail").GetComponent<AudioSource>().enabled = true;																	
				GameObject.Find("Gameplay Script").GetComponent<GameplayScript>().hideAll();
				failDailog.SetActive (true);
			}
			if(Application.loadedLevelName == "Level12")
			{
				metro.GetComponent<Animator>().enabled = true;
				GameObject.Find("culpCamerafail").GetComponent<Camera>().enabled = true;
				callAds();
				GameObject.Find("GP").GetComponent<AudioSource>().enabled = false;
				GameObject.Find("level fail").GetComponent<AudioSource>().enabled = true;
				GameObject.Find("Gameplay Script").GetComponent<GameplayScript>().hideAll();
				failDailog.SetActive (true);
			}
			if(Application.loadedLevelName == "Level04")
			{
				metro.GetComponent<Animator>().enabled = true;
				GameObject.Find("culpCamerafail").GetComponent<Camera>().enabled = true;
				callAds();
				GameObject.Find("GP").GetComponent<AudioSource>().enabled = false;
				GameObject.Find("level fail").GetComponent<AudioSource>().enabled = true;
				GameObject.Find("Gameplay Script").GetComponent<GameplayScript>().hideAll();
				failDailog.SetActive (true);
			}
			if(Application.loadedLevelName == "Level05")
			{
				metro.GetComponent<Animator>().enabled = true;
				GameObject.Find("culpCamerafail").GetComponent<Camera>().enabled = true;
				callAds();
				GameObject.Find("GP").GetComponent<AudioSource>().enabled = false;
				GameObject.Find("level fail").GetComponent<AudioSource>().enabled = true;
				GameObject.Find("Gameplay Script").GetComponent<GameplayScript>().hideAll();
				failDailog.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Waits two seconds of scaled time, so a zero timeScale delays the shut-off. The coroutine
	/// stops if this object is disabled.
	/// </summary>
	IEnumerator peopleHurt()
	{
		yield return new WaitForSeconds(2);
				GameObject.Find ("people hurting").GetComponent<AudioSource>().enabled = false;
	}

	/// <summary>
	/// Stops the culprit on any Runner exit, whatever the level or the adsOnce state.
	/// </summary>
	void OnTriggerExit(Collider col)
	{
		if(col.transform.root.tag == "Runner")
		{
			culprit.GetComponent<SWS.splineMove>().Stop();
		}
	}

	void callAds()
	{
		ConsoliPELDERIXUtills.showAd(2);
	}

	/// <summary>
	/// Any caller can trigger this, and it only sets the flag. The next Update runs the sequence
	/// for whichever listed level is loaded, not just Level07.
	/// </summary>
	public void GameFailedLevel7()
	{
		once = true;
	}
}
