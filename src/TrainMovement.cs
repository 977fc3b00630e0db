/*
 * Drives the main menu's level screens and an unlock-all-levels purchase. Awake hides lock
 * overlays for the saved number of levels and shows the purchase button unless that number is 15.
 * Button clicks go through PELDERIXInAppPurchases with this object as the IGSSInAppPurchases
 * callback, and PurchaseSuccessful saves 15 and reruns the lock pass. PlayGameClicked stores the
 * chosen screen name in myGameConstants.levelScreen and toggles menu panels for it.
 */
using UnityEngine;



public class TrainMovement : MonoBehaviour,IGSSInAppPurchases
{
	public GameObject mainmenuButtons;
	public	GameObject	careerModeData;
	public	GameObject	levelSelectionModeData;
	public	GameObject	BackButton;
	public GameObject unlockAllLevelButton;
    public GameObject locks;

	public void PurchaseCanceled(string sku)
	{}

    void Awake()
    {
        checkForUnlock();
        // Any saved count other than 15, including the default 1, shows the purchase button.
        if (PlayerPrefs.GetInt("LevelsUnlocked", 1) != 15)
        {
            unlockAllLevelButton.SetActive(true);
        }
        else
        {
            unlockAllLevelButton.SetActive(false);
        }
    }

	public void PurchaseSuccessful(string Id)
	{
		Debug.Log ("PurchaseSuccessful => "+Id);
		// Only this product id unlocks levels; any other id is logged and ignored.
		if (Id.Equals ("com.pelderix.vendetta.subwaycrime.unlockalllevels")) {
			PlayerPrefs.SetInt ("LevelsUnlocked",15);
			// Save writes the prefs out at once, so the unlock survives a quit right after
			// purchase.
			PlayerPrefs.Save ();
				unlockAllLevelButton.SetActive(false);
			checkForUnlock();
            

            Debug.Log ("PurchaseSuccessful => UnlockAllLevels");
			ConsoliAds.Instance.LogScreen ("In Apps => UnlockAllLevels Screen");
		}
	}

	public void unlockAllLevelsButtonClicked()
	{
		if(PlayerPrefs.GetInt(myPlayerPrefs.isAudio,0) == 0)
		{
			audio.Play();
		}
		handlerIAPItem("com.pelderix.vendetta.subwaycrime.unlockalllevels");
	}

	public void handlerIAPItem (string id)
	{
		PELDERIXInAppPurchases.PurchaseItem(id,this);
	}

	void checkForUnlock()
	{
		int levelsunlocked = PlayerPrefs.GetInt ("LevelsUnlocked", 1);
		// Child i of locks covers level i+1; a saved 3 hides children 0 to 2, so locks needs at
		// least as many children as the saved count.
		for (int i=0; i<levelsunlocked; i++) {
			locks.transform.GetChild (i).gameObject .SetActive (false);
		}
	}

	public void LevelButtonClicked(int index)
	{
		// Button index is zero-based and the stored level one-based: index 0 stores level 1.
		PlayerPrefs.SetInt (myPlayerPrefs.currentLevel, index + 1);
		PlayGameClicked ("PlayCareerMode");
	}

	public void PlayGameClicked(string str)
	{
			myGameConstants.levelScreen = str;
			if (myGameConstants.levelScreen.Equals ("SurvivalMode")) {
			// The click sound plays only when the isAudio pref reads 0, which is also the default
			// when it is unset.
			if(PlayerPrefs.GetInt(myPlayerPrefs.isAudio,0) == 0)
			{
				audio.Play();
			}
				mainmenuButtons.SetActive (true);
				PlayerPrefs.SetInt (myPlayerPrefs.isSurvivalMode, 1);
				FindObjectOfType<MenuManager> ().openShop ();
			} else if (myGameConstants.levelScreen.Equals ("CareerMode")) {
			if(PlayerPrefs.GetInt(myPlayerPrefs.isAudio,0) == 0)
			{
				audio.Play();
			}
				PlayerPrefs.SetInt (myPlayerPrefs.isSurvivalMode, 0);
				careerModeData.SetActive (true);
				mainmenuButtons.SetActive (true);

			} else if (myGameConstants.levelScreen.Equals ("PlayCareerMode")) {
			if(PlayerPrefs.GetInt(myPlayerPrefs.isAudio,0) == 0)
			{
				audio.Play();
			}
			careerModeData.SetActive (false);
			FindObjectOfType<MenuManager> ().openShop ();

			} 

		// Runs for every screen name, including names that match no branch.
		levelSelectionModeData.SetActive (false);
	}
}
