/*
 * Runs the menu screens: Awake reads saved PlayerPrefs (sound, control scheme, difficulty, ad and
 * rate-prompt flags) into the UI, and the button handlers swap panels with SetActive and write
 * choices back. An isAudio value of 0, the default, means sound is on, so most handlers play this
 * object's AudioSource only in that case. myGameConstants.levelScreen records which screen opened
 * the shop so BackFromShopClicked can return to it. The remove-ads button starts a purchase with
 * this object as listener, and PurchaseSuccessful stores the flags and hides the button.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour, IGSSInAppPurchases
{

    public GameObject MainMenu;
    public GameObject LevelSelection;
    public GameObject Shop;
    public GameObject ShopBackground;
    public GameObject Guns;
    public TrainMovement TrainMovementHandler;

    public AudioSource mainMenuSound;
    public GameObject removeAdsButton;
    public GameObject rateUsDialog;
    public AudioSource audioSourceMainCamera;
    public GameObject settingsDialogue;
    public GameObject audioFill;
    public GameObject cursor;

    public Image cursorImage;
    public Image joystickImage;

    public GameObject[] difficultyMode;
    public GameObject aboutUsDialogue;
    public GameObject levelSelectionModeData;

    /// <summary>
    /// A canceled purchase changes no flag, so the remove-ads button stays visible.
    /// </summary>
    public void PurchaseCanceled(string sku)
    {
    }
    void Awake()
    {
        // Cursor x 63 with the fill shown marks sound on, and -68 with it hidden marks off;
        // adjustSound writes the same pairs when toggling.
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            audioSourceMainCamera.enabled = true;
            mainMenuSound.Play();
            audioFill.GetComponent<Image>().enabled = true;

            cursor.transform.localPosition = new Vector3(63f, 0, 0);
        }
        else
        {
            audioSourceMainCamera.enabled = false;
            mainMenuSound.Stop();
            audioFill.GetComponent<Image>().enabled = false;
            cursor.transform.localPosition = new Vector3(-68f, 0, 0);
        }

        // What2Load set to "Shop" opens the shop straight away; it is reset to "MainMenu" at once
        // so only this load is affected, and levelScreen makes the shop's back button land on the
        // main menu.
        if (PlayerPrefs.GetString("What2Load", "MainMenu").Equals("Shop"))
        {
            PlayerPrefs.SetString("What2Load", "MainMenu");
            myGameConstants.levelScreen = "MainMenu";
            MainMenu.SetActive(false);
            Shop.SetActive(true);
            ShopBackground.SetActive(true);
            Guns.SetActive(true);
        }
        // removeAds is written as 1 by PurchaseSuccessful, so the button stays hidden on every
        // later menu load.
        if (PlayerPrefs.GetInt("removeAds", 0) == 1)
        {
            removeAdsButton.SetActive(false);
        }
        // Until rateUs becomes 1, each menu load adds one to rateUsCount and the prompt shows on
        // multiples of three: counts 1 and 2 stay hidden, while 3 and 6 show it.
        if (PlayerPrefs.GetInt("rateUs", 0) == 0)
        {
            int counter = PlayerPrefs.GetInt("rateUsCount", 0);
            counter++;
            if (counter % 3 == 0)
            {
                rateUsDialog.SetActive(true);
            }
            PlayerPrefs.SetInt("rateUsCount", counter);
        }

        // isJoystick 0 (the default) shows the cursor-keys image and 1 shows the joystick image,
        // the same pairs the two control buttons write.
        if (PlayerPrefs.GetInt(myPlayerPrefs.isJoystick, 0) == 0)
        {
            cursorImage.GetComponent<Image>().enabled = true;
            joystickImage.GetComponent<Image>().enabled = false;
        }
        else
        {
            cursorImage.GetComponent<Image>().enabled = false;
            joystickImage.GetComponent<Image>().enabled = true;
        }
        // The saved index picks a label in difficultyMode, so the array needs at least index + 1
        // entries; that label is tinted yellow (255, 216, 0).
        int currDifficultyMode = PlayerPrefs.GetInt(myPlayerPrefs.difficultyMode, 0);
        difficultyMode[currDifficultyMode].GetComponent<Text>().color = new Color(255f / 255f, 216f / 255f, 000f / 255f, 255f / 255f);

    }
    void Start()
    {
        ConsoliPELDERIXUtills.showBanner();
    }
    void Update()
    {
        // Escape, which is also the Android back key, triggers the exit call only while the main
        // menu panel is active.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (MainMenu.activeInHierarchy)
            {
                ConsoliPELDERIXUtills.showExitAd();
            }
        }
    }
    public void aboutUsButtonClicked()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            // audio is the AudioSource on this GameObject, used for button sounds and kept apart
            // from mainMenuSound.
            audio.Play();
        }
        aboutUsDialogue.SetActive(true);
    }
    public void settingsButtonClicked()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            audio.Play();
        }
        settingsDialogue.SetActive(true);
    }
    public void crossButtonSettingsClicked()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            audio.Play();
        }
        settingsDialogue.SetActive(false);
    }
    /// <summary>
    /// Flips isAudio and applies the new state to the camera source, fill image, cursor and menu
    /// music, matching the two branches in Awake.
    /// </summary>
    public void adjustSound()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {

            PlayerPrefs.SetInt(myPlayerPrefs.isAudio, 1);

            audioSourceMainCamera.enabled = false;
            audioFill.GetComponent<Image>().enabled = false;
            cursor.transform.localPosition = new Vector3(-68f, 0, 0);
            mainMenuSound.Stop();
        }
        else
        {
            PlayerPrefs.SetInt(myPlayerPrefs.isAudio, 0);

            audioSourceMainCamera.enabled = true;
            audioFill.GetComponent<Image>().enabled = true;
            cursor.transform.localPosition = new Vector3(63f, 0, 0);
            mainMenuSound.Play();
        }
    }
    public void joyStickButtonClicked()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            audio.Play();
        }
        PlayerPrefs.SetInt(myPlayerPrefs.isJoystick, 1);
        cursorImage.GetComponent<Image>().enabled = false;
        joystickImage.GetComponent<Image>().enabled = true;
    }
    public void cursorKeysButtonClicked()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            audio.Play();
        }
        PlayerPrefs.SetInt(myPlayerPrefs.isJoystick, 0);
        cursorImage.GetComponent<Image>().enabled = true;
        joystickImage.GetComponent<Image>().enabled = false;
    }
    /// <summary>
    /// Whitens every label, tints entry no yellow and saves no, so the highlight matches what Awake
    /// restores; no must be a valid index into difficultyMode.
    /// </summary>
    public void setDifficultyMode(int no)
    {

        for (int i = 0; i < difficultyMode.Length; i++)
        {
            difficultyMode[i].GetComponent<Text>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
        }
        difficultyMode[no].GetComponent<Text>().color = new Color(255f / 255f, 216f / 255f, 000f / 255f, 255f / 255f);

        PlayerPrefs.SetInt(myPlayerPrefs.difficultyMode, no);

    }
    public void crossButtonAboutUsClicked()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            audio.Play();
        }
        aboutUsDialogue.SetActive(false);
    }
    public void PlayClicked()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            audio.Play();
        }
        MainMenu.SetActive(false);
        levelSelectionModeData.SetActive(true);
        myGameConstants.setArray();
    }
    public void BackFromModesClicked()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            audio.Play();
        }
        levelSelectionModeData.SetActive(false);
        MainMenu.SetActive(true);
    }
    /// <summary>
    /// Besides returning to the mode panel, this restarts the menu music when sound is on.
    /// </summary>
    public void BackFromLevelSelectionClicked()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            audio.Play();
        }
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            mainMenuSound.Play();
        }
        LevelSelection.SetActive(false);
        levelSelectionModeData.SetActive(true);

    }
    /// <summary>
    /// Setting levelScreen to "MainMenu" sends BackFromShopClicked to its final else branch, back
    /// to the main menu.
    /// </summary>
    public void ShopClicked()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            audio.Play();
        }
        myGameConstants.levelScreen = "MainMenu";
        Shop.gameObject.SetActive(true);
        Guns.gameObject.SetActive(true);
        ShopBackground.gameObject.SetActive(true);
        MainMenu.gameObject.SetActive(false);

    }
    /// <summary>
    /// Opens the shop from level selection with no sound and without touching levelScreen, so the
    /// return screen is whatever levelScreen already holds.
    /// </summary>
    public void openShop()
    {
        Shop.SetActive(true);
        Guns.SetActive(true);
        ShopBackground.SetActive(true);
        LevelSelection.SetActive(false);

    }
    public void BackFromShopClicked()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            audio.Play();
        }
        Shop.SetActive(false);
        Guns.SetActive(false);
        ShopBackground.SetActive(false);
        // The return screen depends on which mode opened the shop; the main menu's shop returns
        // to the main menu.
        if (myGameConstants.levelScreen.Equals("SurvivalMode"))
        {
            levelSelectionModeData.SetActive(true);
        }
        else if (myGameConstants.levelScreen.Equals("PlayCareerMode"))
        {
            LevelSelection.SetActive(true);
        }
        else
        {
            MainMenu.SetActive(true);
        }
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            mainMenuSound.Play();
        }
    }
    /// <summary>
    /// rateUs is set and saved before the rate URL opens, so Awake stops showing the prompt.
    /// </summary>
    public void rateusButtonClicked()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            audio.Play();
        }
        rateUsDialog.SetActive(false);
        PlayerPrefs.SetInt("rateUs", 1);
        PlayerPrefs.Save();
        ConsoliAds.Instance.LogScreen("Rate Screen");
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

    public void moreButtonClicked()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            audio.Play();
        }
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());

        ConsoliAds.Instance.LogScreen("More Button click");
        
    }

    /// <summary>
    /// Writing 0, the same as unset, keeps the prompt coming back every third load.
    /// </summary>
    public void notNowButtonClicked()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            audio.Play();
        }
        rateUsDialog.SetActive(false);
        PlayerPrefs.SetInt("rateUs", 0);
        PlayerPrefs.Save();
    }
    public void feedBackButtonClicked()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            audio.Play();
        }
        SendFeedbackMail();
        ConsoliAds.Instance.LogScreen("feed back Button Click ");
    }


    public void SendFeedbackMail()
    {
        ConsoliPELDERIXUtills.SendEmail("Issues With Vendetta Subway Crime Android.");
    }
    /// <summary>
    /// handlerIAPItem passes this object, which implements the purchase callbacks, along with the
    /// product id.
    /// </summary>
    public void removeAdsButtonClicked()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            audio.Play();
        }
        handlerIAPItem("com.pelderix.vendetta.subwaycrime.removeads");
    }
    //implementing in a app purchase listener
    public void PurchaseSuccessful(String Id)
    {
        // Only the remove-ads id changes state; any other id is just logged. removeAds drives the
        // button in Awake, and RemoveAdsPurchased is stored alongside it.
        Debug.Log("PurchaseSuccessful => " + Id);
        if (Id.Equals("com.pelderix.vendetta.subwaycrime.removeads"))
        {

            PlayerPrefs.SetInt("removeAds", 1);
            PlayerPrefs.SetInt("RemoveAdsPurchased", 1);
            removeAdsButton.SetActive(false);
            ConsoliPELDERIXUtills.removeAds();
            Debug.Log("PurchaseSuccessful => RemoveAds");
            ConsoliAds.Instance.LogScreen("In Apps => RemoveAds Screen");


        }

    }
    public void handlerIAPItem(string id)
    {

        PELDERIXInAppPurchases.PurchaseItem(id, this);

    }
}
