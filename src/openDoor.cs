/*
 * On Start, plays the opening animations that fit GameManager's current level. Levels 4, 10, 12,
 * 13 and 15 show the train images and play the train animation, except in free mode. Levels 5, 6,
 * 11 and 14 play their own door animations. In free mode the level 5 and level 11 doors are also
 * played, after the level's own choice.
 */
using UnityEngine;

public class openDoor : MonoBehaviour {

	public GameManager gameManagerHandler;
	public GameObject trainParent;
	public GameObject trainImages;
	public GameObject level5Door1;
	public GameObject level5Door2;
	public GameObject level6Door;
	public GameObject level11Door1;
	public GameObject level11Door2;
	public GameObject level14Door1;
	public GameObject level14Door2;
	
	// Use this for initialization
	void Start () {
		if (gameManagerHandler.level == 4 || 
			gameManagerHandler.level == 10 || 
			gameManagerHandler.level == 12 || 
			gameManagerHandler.level == 13 || 
			gameManagerHandler.level == 15) {
			if (!gameManagerHandler.isFreeMode) {
				trainImages.SetActive(true);
				trainParent.GetComponent<Animation>().Play();
			}
		} else {
			if (gameManagerHandler.level == 5) {
				level5Door1.GetComponent<Animation>().Play();
				level5Door2.GetComponent<Animation>().Play();
			} else if (gameManagerHandler.level == 6)
			{
				level6Door.GetComponent<Animation>().Play();
			} else if (gameManagerHandler.level == 11)
			{
				level11Door1.GetComponent<Animation>().Play();
				level11Door2.GetComponent<Animation>().Play();
			} else if (gameManagerHandler.level == 14)
			{
				level14Door1.GetComponent<Animation>().Play();
				level14Door2.GetComponent<Animation>().Play();
			}
		}

		// Runs after the level branch, so in free mode on level 5 or 11 Play is called a second
		// time on those doors.
		if (gameManagerHandler.isFreeMode) {
			level5Door1.GetComponent<Animation>().Play();
			level5Door2.GetComponent<Animation>().Play();
			level11Door1.GetComponent<Animation>().Play();
			level11Door2.GetComponent<Animation>().Play();
		}
	}
}
