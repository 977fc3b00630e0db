/*
 * When anything whose root object is tagged Player enters this trigger, it runs a capture ending
 * chosen by the loaded scene name. The ending freezes the dog, switches to that scene's capture
 * camera, swaps gameplay audio for the level-complete sound and shows an ad. It then hides
 * gameplay UI through GameplayScript.hideAll, stops this object's spline movement, starts the
 * dog's attack clip and this object's caught state, saves unlock progress and shows levelComp. The
 * twelve branches repeat these steps and differ only in camera name, Animator parameter, unlock
 * value and, for Level02 and Level11, two extra detection steps. Scenes not listed are ignored.
 */
using UnityEngine;

public class TackleDown : MonoBehaviour {

	/// <summary>
	/// The dog's legacy Animation component is stopped and then plays the attack clip, so dog must
	/// carry a clip named attack.
	/// </summary>
	public GameObject dog;
	/// <summary>
	/// Panel activated last in every branch, after progress is saved.
	/// </summary>
	public GameObject levelComp;
	void OnTriggerEnter(Collider col) {

			// The tag is read from the collider's root transform, so a hit on any child collider
			// of the player hierarchy counts; other colliders do nothing.
			if (col.transform.root.tag == "Player") {
				// Scene names are compared exactly and are all distinct, so at most one branch
				// runs per trigger entry.
				if (Application.loadedLevelName == "Level01") {
					// Stopping first clears any running clip before attack is played below.
					dog.GetComponent<Animation> ().Stop ();
					// GameObject.Find only returns active objects, so the camera's GameObject must
					// be active with only its Camera component disabled; a missing object makes
					// this line throw and the rest of the branch is skipped.
					GameObject.Find ("culpCamera").GetComponent<Camera> ().enabled = true;
					// Disabling the GP source silences gameplay audio before the level-complete
					// source is enabled two steps later.
					GameObject.Find ("GP").GetComponent<AudioSource> ().enabled = false;
                    callAds();
					GameObject.Find ("Level Complete").GetComponent<AudioSource> ().enabled = true;
					// Looks up the object named Gameplay Script on every run; it must be active
					// and carry a GameplayScript.
					GameObject.Find ("Gameplay Script").GetComponent<GameplayScript> ().hideAll ();
					// Halts the splineMove on this same object, so the caught character stops on
					// its path where the player reached it.
					GetComponent<SWS.splineMove>().Stop();
					dog.GetComponent<Animation>().Play("attack");
					// Sets the caught bool on this object's Animator; Level02 and Level11 set
					// caught_gun instead, so the controller needs whichever parameter its scene
					// uses.
					GetComponent<Animator> ().SetBool ("caught", true);
					// The stored value is the next level's number, so Level01 stores 2. A higher
					// value saved before is kept.
					if (PlayerPrefs.GetInt ("LevelUnlocked") < 2) PlayerPrefs.SetInt ("LevelUnlocked", 2);
					// Logs the stored value after the check, so it shows 2 or any higher value
					// that was kept.
					print ("level unlocked : "+PlayerPrefs.GetInt ("LevelUnlocked"));
					levelComp.SetActive (true);
			}
			// Level12 stores 13, one above its own number; if 15 was saved earlier, 15 stays.
			if (Application.loadedLevelName == "Level12") {
				dog.GetComponent<Animation> ().Stop ();
				GameObject.Find ("culpCamera").GetComponent<Camera> ().enabled = true;
				GameObject.Find ("GP").GetComponent<AudioSource> ().enabled = false;
                callAds();
                GameObject.Find ("Level Complete").GetComponent<AudioSource> ().enabled = true;
				GameObject.Find ("Gameplay Script").GetComponent<GameplayScript> ().hideAll ();
				GetComponent<SWS.splineMove>().Stop();
				dog.GetComponent<Animation>().Play("attack");
				GetComponent<Animator> ().SetBool ("caught", true);
				if (PlayerPrefs.GetInt ("LevelUnlocked") < 13) PlayerPrefs.SetInt ("LevelUnlocked", 13);
				levelComp.SetActive (true);
			}
			// Branches are not in level order: Level06 follows Level12, but its stored value, 7,
			// comes from this scene's number alone.
			if (Application.loadedLevelName == "Level06") {
				dog.GetComponent<Animation> ().Stop ();
				GameObject.Find ("culpCamera").GetComponent<Camera> ().enabled = true;
				GameObject.Find ("GP").GetComponent<AudioSource> ().enabled = false;
                callAds();
                GameObject.Find ("Level Complete").GetComponent<AudioSource> ().enabled = true;
				GameObject.Find ("Gameplay Script").GetComponent<GameplayScript> ().hideAll ();
				GetComponent<SWS.splineMove>().Stop();
				dog.GetComponent<Animation>().Play("attack");
				GetComponent<Animator> ().SetBool ("caught", true);
				if (PlayerPrefs.GetInt ("LevelUnlocked") < 7) PlayerPrefs.SetInt ("LevelUnlocked", 7);
				levelComp.SetActive (true);
			}
			if (Application.loadedLevelName == "Level08") {
				dog.GetComponent<Animation> ().Stop ();
				// Level08 and Level14 use culpCamera2 with no space, a different object name from
				// the culpCamera 2 used by Level05 and Level17.
				GameObject.Find ("culpCamera2").GetComponent<Camera> ().enabled = true;
				GameObject.Find ("GP").GetComponent<AudioSource> ().enabled = false;
                callAds();
                GameObject.Find ("Level Complete").GetComponent<AudioSource> ().enabled = true;
				GameObject.Find ("Gameplay Script").GetComponent<GameplayScript> ().hideAll ();
				GetComponent<SWS.splineMove>().Stop();
				dog.GetComponent<Animation>().Play("attack");
				GetComponent<Animator> ().SetBool ("caught", true);
				if (PlayerPrefs.GetInt ("LevelUnlocked") < 9) PlayerPrefs.SetInt ("LevelUnlocked", 9);
				levelComp.SetActive (true);
			}
			if (Application.loadedLevelName == "Level14") {
				dog.GetComponent<Animation> ().Stop ();
				GameObject.Find ("culpCamera2").GetComponent<Camera> ().enabled = true;
				GameObject.Find ("GP").GetComponent<AudioSource> ().enabled = false;
                callAds();
                GameObject.Find ("Level Complete").GetComponent<AudioSource> ().enabled = true;
				GameObject.Find ("Gameplay Script").GetComponent<GameplayScript> ().hideAll ();
				GetComponent<SWS.splineMove>().Stop();
				dog.GetComponent<Animation>().Play("attack");
				GetComponent<Animator> ().SetBool ("caught", true);
				if (PlayerPrefs.GetInt ("LevelUnlocked") < 15) PlayerPrefs.SetInt ("LevelUnlocked", 15);
				levelComp.SetActive (true);
			}
			if (Application.loadedLevelName == "Level05") {
				dog.GetComponent<Animation> ().Stop ();
				GameObject.Find ("culpCamera 2").GetComponent<Camera> ().enabled = true;
				GameObject.Find ("GP").GetComponent<AudioSource> ().enabled = false;
                callAds();
                GameObject.Find ("Level Complete").GetComponent<AudioSource> ().enabled = true;
				GameObject.Find ("Gameplay Script").GetComponent<GameplayScript> ().hideAll ();
				GetComponent<SWS.splineMove>().Stop();
				dog.GetComponent<Animation>().Play("attack");
				GetComponent<Animator> ().SetBool ("caught", true);
				if (PlayerPrefs.GetInt ("LevelUnlocked") < 6) PlayerPrefs.SetInt ("LevelUnlocked", 6);
				levelComp.SetActive (true);
			}
			if (Application.loadedLevelName == "Level17") {
				dog.GetComponent<Animation> ().Stop ();
				GameObject.Find ("culpCamera 2").GetComponent<Camera> ().enabled = true;
				GameObject.Find ("GP").GetComponent<AudioSource> ().enabled = false;
                callAds();
                GameObject.Find ("Level Complete").GetComponent<AudioSource> ().enabled = true;
				GameObject.Find ("Gameplay Script").GetComponent<GameplayScript> ().hideAll ();
				GetComponent<SWS.splineMove>().Stop();
				dog.GetComponent<Animation>().Play("attack");
				GetComponent<Animator> ().SetBool ("caught", true);
				// Level17 writes 18, the highest unlock value set by any branch.
				if (PlayerPrefs.GetInt ("LevelUnlocked") < 18) PlayerPrefs.SetInt ("LevelUnlocked", 18);
				levelComp.SetActive (true);
			}
			if (Application.loadedLevelName == "Level02") {
				// Level02 and Level11 also hide the coneRenderer mesh and disable the
				// Detection_Script on the LeftEye - crim object before the shared steps.
				GameObject.Find ("coneRenderer").GetComponent<MeshRenderer> ().enabled = false;
				GameObject.Find ("LeftEye - crim").GetComponent<Detection_Script> ().enabled= false;
				dog.GetComponent<Animation> ().Stop ();
				GameObject.Find ("culpCamera 3").GetComponent<Camera> ().enabled = true;
				GameObject.Find ("GP").GetComponent<AudioSource> ().enabled = false;
                callAds();
                GameObject.Find ("Level Complete").GetComponent<AudioSource> ().enabled = true;
				GameObject.Find ("Gameplay Script").GetComponent<GameplayScript> ().hideAll ();
				GetComponent<SWS.splineMove>().Stop();
				dog.GetComponent<Animation>().Play("attack");
				// Here the Animator parameter is caught_gun instead of caught; Level11 does the
				// same.
				GetComponent<Animator> ().SetBool ("caught_gun", true);
				// Worked value: Level02 stores 3, so clearing it after Level01 raises a saved 2 to
				// 3.
				if (PlayerPrefs.GetInt ("LevelUnlocked") < 3) PlayerPrefs.SetInt ("LevelUnlocked", 3);
				levelComp.SetActive (true);
			}
			if (Application.loadedLevelName == "Level11") {
				GameObject.Find ("coneRenderer").GetComponent<MeshRenderer> ().enabled = false;
				GameObject.Find ("LeftEye - crim").GetComponent<Detection_Script> ().enabled= false;
				dog.GetComponent<Animation> ().Stop ();
				GameObject.Find ("culpCamera 3").GetComponent<Camera> ().enabled = true;
				GameObject.Find ("GP").GetComponent<AudioSource> ().enabled = false;
                callAds();
                GameObject.Find ("Level Complete").GetComponent<AudioSource> ().enabled = true;
				GameObject.Find ("Gameplay Script").GetComponent<GameplayScript> ().hideAll ();
				GetComponent<SWS.splineMove>().Stop();
				dog.GetComponent<Animation>().Play("attack");
				GetComponent<Animator> ().SetBool ("caught_gun", true);
				if (PlayerPrefs.GetInt ("LevelUnlocked") < 12) PlayerPrefs.SetInt ("LevelUnlocked", 12);
				levelComp.SetActive (true);
			}
			if (Application.loadedLevelName == "Level04") {
				dog.GetComponent<Animation> ().Stop ();
				// Level04 and Level15 share culpCamera 8; Level09 alone uses culpCamera 9.
				GameObject.Find ("culpCamera 8").GetComponent<Camera> ().enabled = true;
				GameObject.Find ("GP").GetComponent<AudioSource> ().enabled = false;
                callAds();
                GameObject.Find ("Level Complete").GetComponent<AudioSource> ().enabled = true;
				GameObject.Find ("Gameplay Script").GetComponent<GameplayScript> ().hideAll ();
				GetComponent<SWS.splineMove>().Stop();
				dog.GetComponent<Animation>().Play("attack");
				GetComponent<Animator> ().SetBool ("caught", true);
				if (PlayerPrefs.GetInt ("LevelUnlocked") < 5) PlayerPrefs.SetInt ("LevelUnlocked", 5);
				levelComp.SetActive (true);
			}
			if (Application.loadedLevelName == "Level15") {
				dog.GetComponent<Animation> ().Stop ();
				GameObject.Find ("culpCamera 8").GetComponent<Camera> ().enabled = true;
				GameObject.Find ("GP").GetComponent<AudioSource> ().enabled = false;
                callAds();
                GameObject.Find ("Level Complete").GetComponent<AudioSource> ().enabled = true;
				GameObject.Find ("Gameplay Script").GetComponent<GameplayScript> ().hideAll ();
				GetComponent<SWS.splineMove>().Stop();
				dog.GetComponent<Animation>().Play("attack");
				GetComponent<Animator> ().SetBool ("caught", true);
				if (PlayerPrefs.GetInt ("LevelUnlocked") < 16) PlayerPrefs.SetInt ("LevelUnlocked", 16);
				levelComp.SetActive (true);
			}
			if (Application.loadedLevelName == "Level09") {
				dog.GetComponent<Animation> ().Stop ();
				GameObject.Find ("culpCamera 9").GetComponent<Camera> ().enabled = true;
				GameObject.Find ("GP").GetComponent<AudioSource> ().enabled = false;
                callAds();
                GameObject.Find ("Level Complete").GetComponent<AudioSource> ().enabled = true;
				GameObject.Find ("Gameplay Script").GetComponent<GameplayScript> ().hideAll ();
				GetComponent<SWS.splineMove>().Stop();
				dog.GetComponent<Animation>().Play("attack");
				GetComponent<Animator> ().SetBool ("caught", true);
				if (PlayerPrefs.GetInt ("LevelUnlocked") < 10) PlayerPrefs.SetInt ("LevelUnlocked", 10);
 				levelComp.SetActive (true);
			}
		}
	}

    /// <summary>
    /// Called once per branch before the level-complete sound is enabled; every branch passes the
    /// same argument, 2.
    /// </summary>
    void callAds()
    {
        ConsoliPELDERIXUtills.showAd(2);
    }
}
