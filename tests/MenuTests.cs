/*
 * Loads the menu scene with chosen saved preferences and checks the results through MenuManager
 * and ShopManager: music, the sound knob, control images, difficulty highlight, dialogues,
 * purchases and the links opened. Load and Run return a log, and tests match ad requests and
 * opened links against that text. Store purchases stay unpaid unless ApproveNextPurchase is called
 * just before the click, so each purchase test checks the unpaid answer first and then the paid
 * one.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    static MenuManager Menu => Script<MenuManager>();
    static ShopManager Shop => Script<ShopManager>();
    /// <summary>
    /// Text colour of the selected difficulty label. The unselected labels are white.
    /// </summary>
    static readonly Color Highlight = new Color(1, 216f / 255f, 0, 1);

    [Fact]
    public void StartUpWithNothingSavedPlaysMusicAndAsksForABanner()
    {
        // With nothing saved, sound is on, so the music plays and the sound knob sits at x = 63.
        // Cursor control and difficulty 0 are selected, and a banner is requested.
        string log = Load("Menu");
        Assert.True(Menu.mainMenuSound.isPlaying);
        Assert.Equal(63f, Menu.cursor.transform.localPosition.x);
        Assert.True(Menu.cursorImage.enabled);
        Assert.False(Menu.joystickImage.enabled);
        Assert.Equal(Highlight, Menu.difficultyMode[0].GetComponent<Text>().color);
        Assert.True(Shown("MainMenu") && Shown("RemoveAdsButton") && !Shown("RateUsDialog"));
        Assert.Contains("Ads: show banner", log);
    }

    [Fact]
    public void StartUpFollowsWhatWasSaved()
    {
        // isAudio 1 means muted, so the knob sits at x = -68. What2Load opens the Shop and is then
        // reset to MainMenu, so the next start goes to the main menu.
        Load("Menu", ("isAudio", 1), ("What2Load", "Shop"), ("removeAds", 1), ("isJoystick", 1), ("difficultyMode", 2));
        Assert.False(Menu.mainMenuSound.isPlaying);
        Assert.Equal(-68f, Menu.cursor.transform.localPosition.x);
        Assert.True(Shown("Shop") && !Shown("MainMenu") && !Shown("RemoveAdsButton"));
        Assert.Equal("MainMenu", PlayerPrefs.GetString("What2Load"));
        Assert.True(Menu.joystickImage.enabled);
        Assert.Equal(Highlight, Menu.difficultyMode[2].GetComponent<Text>().color);
        Assert.Equal(Color.white, Menu.difficultyMode[0].GetComponent<Text>().color);
    }

    [Fact]
    public void RateUsShowsOnEveryThirdStartUntilRated()
    {
        // Counting starts, the first load included, which makes the third start show the dialogue.
        Load("Menu");
        Run("load Menu");
        Assert.False(Shown("RateUsDialog"));
        Run("load Menu");
        Assert.True(Shown("RateUsDialog"));
        // Not now only postpones the dialogue: three more starts bring it back.
        Run("MenuManager notNowButtonClicked", "load Menu", "load Menu", "load Menu");
        Assert.True(Shown("RateUsDialog"));
        // Rating saves rateUs 1 and opens the rating link, after which three starts never show the
        // dialogue.
        string log = Run("MenuManager rateusButtonClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("rateUs"));
        Assert.Contains("OpenURL " + ConsoliAds.Instance.RateUsURL(), log);
        Run("load Menu", "load Menu", "load Menu");
        Assert.False(Shown("RateUsDialog"));
    }

    [Fact]
    public void SettingsToggleSoundAndSaveControlsAndDifficulty()
    {
        Load("Menu");
        Run("MenuManager settingsButtonClicked");
        Assert.True(Shown("SettingsDialogue"));
        // The first toggle from the default mutes the sound: it saves isAudio 1 and stops the
        // music.
        Run("MenuManager adjustSound");
        Assert.Equal(1, PlayerPrefs.GetInt("isAudio"));
        Assert.False(Menu.mainMenuSound.isPlaying);
        // Controls and difficulty are saved as soon as they are chosen, and closing settings keeps
        // them. Choosing difficulty 1 moves the highlight off label 0.
        Run("MenuManager joyStickButtonClicked", "MenuManager setDifficultyMode 1", "MenuManager crossButtonSettingsClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("isJoystick"));
        Assert.True(Menu.joystickImage.enabled && !Menu.cursorImage.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("difficultyMode"));
        Assert.Equal(Highlight, Menu.difficultyMode[1].GetComponent<Text>().color);
        Assert.Equal(Color.white, Menu.difficultyMode[0].GetComponent<Text>().color);
        Assert.False(Shown("SettingsDialogue"));
        Run("MenuManager cursorKeysButtonClicked");
        Assert.Equal(0, PlayerPrefs.GetInt("isJoystick"));
    }

    [Fact]
    public void SoundKnobFillAndMusicStayInStepThroughTwoToggles()
    {
        Load("Menu");
        // Two toggles return the sound to on (isAudio 0), with music, fill image and knob position
        // all back in step.
        Run("MenuManager adjustSound", "MenuManager adjustSound");
        Assert.Equal(0, PlayerPrefs.GetInt("isAudio"));
        Assert.True(Menu.mainMenuSound.isPlaying && Menu.audioFill.GetComponent<Image>().enabled);
        Assert.Equal(63f, Menu.cursor.transform.localPosition.x);
        // A third toggle mutes the sound, and reloading the menu keeps the muted state.
        Run("MenuManager adjustSound", "load Menu");
        Assert.False(Menu.mainMenuSound.isPlaying || Menu.audioFill.GetComponent<Image>().enabled);
        Assert.Equal(-68f, Menu.cursor.transform.localPosition.x);
    }

    [Fact]
    public void AboutLinksAndTheAdServicesAddresses()
    {
        Load("Menu");
        Run("MenuManager aboutUsButtonClicked");
        Assert.True(Shown("AboutUsDialogue"));
        // Each about-us button opens its own link, recorded in the log as OpenURL.
        string log = Run("AboutUsDialogue facebookButtonClicked", "AboutUsDialogue youtubeButtonClicked", "AboutUsDialogue armyTank");
        Assert.Contains("OpenURL http://www.facebook.com/ExampleStudio", log);
        Assert.Contains("OpenURL https://www.youtube.com/user/examplestudio", log);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.army.bus.driver", log);
        Run("MenuManager crossButtonAboutUsClicked");
        Assert.False(Shown("AboutUsDialogue"));
        // Feedback opens a mailto link.
        log = Run("MenuManager moreButtonClicked", "MenuManager feedBackButtonClicked");
        Assert.Contains("OpenURL " + ConsoliAds.Instance.MoreFunURL(), log);
        Assert.Contains("OpenURL mailto:", log);
    }

    [Fact]
    public void RemoveAdsIsAnsweredUnpaidUnlessTheStorePays()
    {
        Load("Menu");
        // Unpaid, removeAds stays 0 and the button stays visible.
        Run("MenuManager removeAdsButtonClicked");
        Assert.Equal(0, PlayerPrefs.GetInt("removeAds"));
        Assert.True(Shown("RemoveAdsButton"));
        PELDERIXInAppPurchases.ApproveNextPurchase();
        Run("MenuManager removeAdsButtonClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("removeAds"));
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAdsPurchased"));
        Assert.False(Shown("RemoveAdsButton"));
        // Once ads are removed, pausing in a level logs no ad at all.
        Assert.Contains("Ads: removed, no ad", Run("load Levels", "GameManager pauseButtonClick"));
    }

    [Fact]
    public void PlayOffersCareerWithLockedLevelsAndSurvivalOpensTheShop()
    {
        // With three levels unlocked, locks 1 to 3 are hidden and locks 4 to 15 are shown.
        Load("Menu", ("LevelsUnlocked", 3));
        Run("MenuManager PlayClicked");
        Assert.True(Shown("ModeSelection") && !Shown("MainMenu"));
        Run("TrainMovement PlayGameClicked CareerMode");
        Assert.True(Shown("LevelSelection") && !Shown("ModeSelection"));
        Assert.False(Shown("Lock3"));
        Assert.True(Shown("Lock4") && Shown("Lock15"));
        // Survival mode sets isSurvivalMode and goes straight to the Shop. Back from the Shop
        // returns to the screen that opened it: ModeSelection here, MainMenu below.
        Run("MenuManager BackFromLevelSelectionClicked", "TrainMovement PlayGameClicked SurvivalMode");
        Assert.Equal(1, PlayerPrefs.GetInt("isSurvivalMode"));
        Assert.True(Shown("Shop") && !Shown("ModeSelection"));
        Run("MenuManager BackFromShopClicked");
        Assert.True(Shown("ModeSelection") && !Shown("Shop"));
        Run("MenuManager BackFromModesClicked");
        Assert.True(Shown("MainMenu"));
        Run("MenuManager ShopClicked", "MenuManager BackFromShopClicked");
        Assert.True(Shown("MainMenu") && !Shown("ModeSelection"));
    }

    [Fact]
    public void BackingOutOfLevelSelectionLeavesMutedMusicOff()
    {
        Load("Menu", ("isAudio", 1));
        // Leaving level selection must not restart music the player has muted.
        Run("MenuManager PlayClicked", "TrainMovement PlayGameClicked CareerMode", "MenuManager BackFromLevelSelectionClicked");
        Assert.False(Menu.mainMenuSound.isPlaying);
    }

    [Fact]
    public void LevelButtonSavesTheLevelAndUnlockAllOpensEveryLockOncePaid()
    {
        Load("Menu");
        Run("MenuManager PlayClicked", "TrainMovement PlayGameClicked CareerMode", "TrainMovement unlockAllLevelsButtonClicked");
        // The default of 1 is given because an unpaid unlock leaves the key unsaved.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked", 1));
        Assert.True(Shown("Lock2"));
        PELDERIXInAppPurchases.ApproveNextPurchase();
        Run("TrainMovement unlockAllLevelsButtonClicked");
        // A paid unlock opens all 15 levels and hides the button.
        Assert.Equal(15, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.False(Shown("Lock15") || Shown("UnlockAllLevelsButton"));
        // The button index is 0-based and is saved as CurrentLevel 1. The Shop opens, and Back
        // returns to level selection.
        Run("TrainMovement LevelButtonClicked 0");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.True(Shown("Shop") && !Shown("LevelSelection"));
        Run("MenuManager BackFromShopClicked");
        Assert.True(Shown("LevelSelection"));
    }

    [Fact]
    public void ShopWalksTheGunsAndBuysWithCoins()
    {
        // The first gun is already owned, so it shows Select and has no Previous button.
        Load("Menu", ("Coins", 1600));
        Run("MenuManager ShopClicked");
        Assert.True(Shown("SelectButton") && !Shown("BuyButton") && !Shown("PreviousButton"));
        // Gun 2 costs 1500 and gun 3 costs 3000. Gun 3 is the last, so Next disappears on it.
        Run("ShopManager NextClicked");
        Assert.Equal("1500", Shop.Cost.text);
        Assert.True(Shown("SeekRifle") && Shown("BuyButton"));
        Run("ShopManager NextClicked");
        Assert.Equal("3000", Shop.Cost.text);
        Assert.False(Shown("NextButton"));
        // Buying gun 2 takes 1600 − 1500 = 100 coins and updates both the saved and the shown
        // total.
        Run("ShopManager PreviousClicked", "ShopManager BuyClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("Gun2"));
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("100", Shop.Coins.text);
        Assert.True(Shown("GunPurchasedDialogue") && Shown("SelectButton") && !Shown("BuyButton"));
    }

    [Fact]
    public void TooFewCoinsOpenTheInAppOfferThatTheStoreLeavesUnpaid()
    {
        Load("Menu", ("Coins", 100));
        // With 100 coins, gun 3's 3000 cannot be met, so the in-app offer dialogue opens showing
        // its store price.
        Run("ShopManager NextClicked", "ShopManager NextClicked", "ShopManager BuyClicked");
        Assert.True(Shown("BuyDialogue"));
        Assert.Equal("$1.99", Shop.BuyCost.text);
        Run("ShopManager BuyYesClicked");
        Assert.Equal(0, PlayerPrefs.GetInt("Gun3"));
        // Neither No nor the unpaid unlock-all changes any gun or coin preference.
        Run("ShopManager BuyNoClicked", "ShopManager unlockAllButtonClicked");
        Assert.False(Shown("BuyDialogue"));
        Assert.Equal(0, PlayerPrefs.GetInt("Gun2"));
        Assert.Equal(100, PlayerPrefs.GetInt("Coins", 100));
    }

    [Fact]
    public void RewardedVideoGivesAHundredCoins()
    {
        Load("Menu", ("Coins", 50));
        // The video adds 100 coins: 50 + 100 = 150.
        Run("ShopManager watchVideoButtonClicked");
        Assert.Equal(150, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("150", Shop.Coins.text);
    }

    [Fact]
    public void AGunAlreadyOwnedShowsSelectNotBuy()
    {
        // Gun 3 is owned and gun 2 is not, so the second page shows Buy and the third shows
        // Select.
        Load("Menu", ("Gun3", 1));
        Run("MenuManager ShopClicked", "ShopManager NextClicked");
        Assert.True(Shown("BuyButton"));
        Run("ShopManager NextClicked");
        Assert.True(Shown("SelectButton") && !Shown("BuyButton"));
    }

    [Fact]
    public void SelectSavesTheGunAndLoadsTheLevels()
    {
        Load("Menu", ("Gun2", 1));
        // Select saves the shown gun's index and shows Loading. Two frames later the Levels scene
        // has loaded.
        Run("ShopManager NextClicked", "ShopManager SelectClicked");
        Assert.Equal(2, PlayerPrefs.GetInt("Gun"));
        Assert.True(Shown("Loading"));
        Run("frames 2");
        Assert.Equal("Levels", Application.loadedLevelName);
    }

    [Fact]
    public void BackKeyAsksForTheExitAdOnlyOnTheMainMenu()
    {
        Load("Menu");
        // Escape asks for the exit ad on the main menu only. With settings and the shop opened, it
        // logs none.
        Assert.Contains("Ads: show exit ad", Run("key Escape"));
        Run("MenuManager settingsButtonClicked", "MenuManager ShopClicked");
        Assert.DoesNotContain("exit ad", Run("key Escape"));
    }
}
