/*
 * Drives the level scene through GameManager by scripted commands and checks the HUD, the saved
 * preferences, the player's health and the dialogues that result. Each test starts a level with
 * chosen preferences through Level or the Playing helper. It then passes Run a sequence of method
 * calls, frame waits, touches or triggers, and reads state back through the static properties
 * declared first. Waits are given as frame counts, so health and reload checks use pairs of waits,
 * such as 99 and then 101 frames, to bracket the moment an event lands.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests
{
    /// <summary>
    /// Every other property below is read through this GameManager instance.
    /// </summary>
    static GameManager Game => Script<GameManager>();
    static GameObject Player => Game.realPlayerData;
    static Gun GunInHand => Game.gun.CurrentGun;
    /// <summary>
    /// Reads the Text on the first child of the first child of controls[8]; the assertions compare
    /// it with strings in the form "killed / targets", such as "1 / 3".
    /// </summary>
    static string Count => Game.controls[8].transform.GetChild(0).GetChild(0).GetComponent<Text>().text;
    /// <summary>
    /// The health bar's fill fraction: 1 at full health, and the tests read values such as 0.4, 0.1
    /// and 0.5 after hits or a revive.
    /// </summary>
    static float Health => Player.GetComponent<bulletDetection>().healthImageFill.fillAmount;

    /// <summary>A level with the Scar20 (ten rounds) in hand, past the objective.</summary>
    static void Playing(int level, params (string, object)[] prefs)
    {
        // The caller's preferences come first and the ownership and selection of gun 3 are
        // appended after them, so every Playing test fires the same gun.
        Level(level, prefs.Concat(new (string, object)[] { ("Gun3", 1), ("Gun", 3) }).ToArray());
        // Dismissing the objective is what brings up the HUD, as
        // ObjectiveOkShowsTheHudForTheGunsOwned checks, so Playing tests begin with fire and
        // movement controls available.
        Run("GameManager okButtonObjectiveClicked");
    }

    [Fact]
    public void LevelStartBringsUpTheLevelAndTypesTheObjective()
    {
        // Only the chosen level's objects are shown, and the counter starts at zero out of that
        // level's three targets.
        Level(2);
        Assert.True(Shown("Level2") && Shown("Level2Enemies") && Shown("Level2Surroundings"));
        Assert.False(Shown("Level1") || Shown("Level1Enemies"));
        Assert.Equal("0 / 3", Count);
        Run("frames 150");
        Assert.Equal("Eliminate the armed men present in this section.", Get<Text>("ObjectiveText").text);
        Assert.True(Shown("OkObjectiveButton") && Shown("QuickReloadButton") && !Shown("OptionText"));

        // Level 1 behaves differently: the objective dialogue is hidden at first, and after 650
        // frames it offers the two control-choice buttons in place of OK.
        Level(1);
        Assert.False(Shown("ObjectiveDialogue"));
        Run("frames 650");
        Assert.Equal("Eliminate the 2 armed men at the entrance.", Get<Text>("ObjectiveText").text);
        Assert.Equal(myGameConstants.optionText, Get<Text>("OptionText").text);
        Assert.True(Shown("CursorControlButton") && Shown("JoystickControlButton") && !Shown("OkObjectiveButton"));
    }

    [Fact]
    public void FreeModeBringsUpItsOwnSet()
    {
        // Survival mode replaces the level's own set with a free-mode set drawn from several
        // levels. Its target count comes from activeEnemiesHandler rather than being a fixed
        // number.
        Level(1, ("isSurvivalMode", 1));
        Assert.True(Shown("FreeModePlayerData") && !Shown("Level1"));
        Assert.True(Shown("Level1Surroundings") && Shown("Level3Surroundings") && Shown("Level12Surroundings"));
        Assert.True(Shown("Level9Enemies") && Shown("Level12Enemies") && !Shown("Level4Enemies"));
        Assert.Equal("0 / " + Game.activeEnemiesHandler.noOfTargets, Count);
        Assert.Equal("It's fun to Kill, gear up and lets begin!", myGameConstants.objective);
    }

    [Fact]
    public void ObjectiveOkShowsTheHudForTheGunsOwned()
    {
        // With only the default gun owned, neither the switch button nor the reload button
        // appears. Cursor keys are the default control, so the joystick stays hidden.
        Level(2);
        Run("GameManager okButtonObjectiveClicked");
        Assert.True(Shown("FireButton") && Shown("CursorKeys") && Shown("TargetsCount"));
        Assert.False(Shown("ObjectiveDialogue") || Shown("SwitchGunButton") || Shown("ReloadButton") || Shown("Joystick"));

        // Owning and selecting gun 2 is enough to bring up both the switch button and the reload
        // button.
        Level(2, ("Gun2", 1), ("Gun", 2));
        Run("GameManager okButtonObjectiveClicked");
        Assert.True(Shown("SwitchGunButton") && Shown("ReloadButton"));
    }

    [Fact]
    public void ControlChoiceIsSavedAndShown()
    {
        Level(1);
        // The joystick choice is saved as isJoystick 1 and disables the movePlayer component.
        // Choosing the cursor keys saves 0.
        Run("frames 650", "GameManager joystickKeysButtonClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("isJoystick"));
        Assert.True(Shown("Joystick") && !Shown("CursorKeys") && !Shown("ObjectiveDialogue"));
        Assert.False(Player.GetComponent<movePlayer>().enabled);
        Run("GameManager cursorKeysButtonClicked");
        Assert.Equal(0, PlayerPrefs.GetInt("isJoystick"));
        Assert.True(Shown("CursorKeys") && !Shown("Joystick"));
    }

    [Fact]
    public void CursorButtonsMoveThePlayerAndADragTurnsHim()
    {
        Playing(2);
        // Holding up for 50 frames carries the player about 4 units along z, and the run sound
        // plays only while a direction is held.
        Run("GameManager upButtonDown", "frames 50");
        Assert.InRange(Player.transform.position.z, 3.9f, 4.1f);
        Assert.True(Game.runSound.isPlaying);
        Run("GameManager upButtonUp", "GameManager leftButtonDown", "frames 50", "GameManager leftButtonUp");
        Assert.InRange(Player.transform.position.x, -4.1f, -3.9f);
        Assert.False(Game.runSound.isPlaying);
        // The drag from (100,100) to (900,0) turns the player to a yaw of 90 degrees. Later tests
        // reuse this same drag to face the level's enemies or civilians.
        Run("touch 100 100 900 0");
        Assert.InRange(Player.transform.eulerAngles.y, 89.9f, 90.1f);

        // A touch that begins and is then cancelled must clear TouchRotateArea, so a stale drag
        // does not keep rotating the view.
        Input.SetTouches(new Touch { position = new Vector2(100, 100), phase = TouchPhase.Began });
        Run("frames 1");
        Input.SetTouches(new Touch { phase = TouchPhase.Canceled });
        Run("frames 2");
        Assert.False(Get<MoveAround>("GunViewCamera").TouchRotateArea);
    }

    [Fact]
    public void ADragTurnsOnlyOnceTwoFingersHaveTouched()
    {
        Playing(2);
        // With enableTouch off, the same drag leaves the yaw at 0. One frame in which two touches
        // are present is enough to turn it back on.
        Player.GetComponent<RotatePlayer>().enableTouch = false;
        Run("touch 100 100 900 0");
        Assert.InRange(Player.transform.eulerAngles.y, -0.1f, 0.1f);
        Input.SetTouches(new Touch(), new Touch());
        Run("frames 1", "touch 100 100 900 0");
        Assert.InRange(Player.transform.eulerAngles.y, 89.9f, 90.1f);
    }

    [Fact]
    public void ShootingEveryEnemyCompletesTheLevel()
    {
        Playing(2);
        // Each shot kills one target: 0 / 3, then 1 / 3, then 3 / 3 after two more shots.
        Run("GameManager fireButtonClicked");
        Assert.Equal("1 / 3", Count);
        // The 20-frame wait lets the completion dialogue and sound come up.
        string log = Run("GameManager fireButtonClicked", "GameManager fireButtonClicked", "frames 20");
        Assert.Equal("3 / 3", Count);
        // Finishing level 2 unlocks level 3, saved as LevelsUnlocked.
        Assert.Equal(3, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.True(Game.gameCompleteDialogue.activeSelf && Game.levelCompSound.isPlaying);
        Assert.Contains("Ads: show ad at place 2", log);
        Assert.Equal("LevelComp", myGameConstants.status);
    }

    [Fact]
    public void OnlyEveryOtherLevelEndShowsAnAd()
    {
        Playing(2);
        // Setting the counter to 1 before the level ends suppresses the place 2 ad while the
        // completion dialogue still shows. Together with the previous test, this gives the
        // alternation.
        myGameConstants.adCountLevelEnd = 1;
        Assert.DoesNotContain("place 2", Run("GameManager fireButtonClicked", "GameManager fireButtonClicked", "GameManager fireButtonClicked", "frames 20"));
        Assert.True(Game.gameCompleteDialogue.activeSelf);
    }

    [Fact]
    public void AFailAfterTheLevelIsCompleteChangesNothing()
    {
        Playing(1);
        // Level 1 has two targets, so two shots complete it, and the gameFail that follows leaves
        // both the status and the dialogues unchanged.
        Run("GameManager fireButtonClicked", "GameManager fireButtonClicked", "GameManager gameFail");
        Assert.False(Game.gameFailDialogue.activeSelf);
        Assert.Equal("LevelComp", myGameConstants.status);
    }

    [Fact]
    public void ShootingCiviliansFailsTheLevel()
    {
        Playing(3);
        // After turning toward level 3's civilians, two kills are tolerated over 150 frames. The
        // third kill fails the level.
        Run("touch 100 100 900 0", "GameManager fireButtonClicked", "GameManager fireButtonClicked", "frames 150");
        Assert.False(Game.gameFailDialogue.activeSelf);
        Run("GameManager fireButtonClicked", "frames 150");
        Assert.True(Game.gameFailDialogue.activeSelf);
        Assert.Equal(myGameConstants.levelFailPublicKilledByMeText, Game.gameFailText.text);
        // Unlike death by enemy fire, a civilian kill offers no rewarded-video revive.
        Assert.False(Game.watchVideoButton.activeSelf);
    }

    [Theory]
    [InlineData(2, 4)]
    [InlineData(9, 2)]
    [InlineData(14, 1)]
    public void EachLevelAllowsOneCivilianFewerThanItsThreshold(int level, int threshold)
    {
        Playing(level);
        Run("touch 100 100 900 0");
        // Fires threshold − 1 shots, all tolerated. For level 2 that is shots 1 to 3, and the
        // fourth fails. For level 14 the loop runs zero times, so the very first civilian kill
        // fails.
        for (int i = 1; i < threshold; i++) Run("GameManager fireButtonClicked");
        Run("frames 150");
        Assert.False(Game.gameFailDialogue.activeSelf);
        Run("GameManager fireButtonClicked", "frames 150");
        Assert.True(Game.gameFailDialogue.activeSelf);
    }

    [Fact]
    public void AlertedEnemiesShootThePlayerDownInFiveHits()
    {
        Playing(2);
        // The trigger alerts the level's enemies. Health stays full through 99 frames, and by
        // frame 101 the first hits have dropped the fill to about 0.4.
        Run("trigger Level2Enemies Player", "frames 99");
        Assert.InRange(Health, 0.99f, 1f);
        Run("frames 2");
        Assert.InRange(Health, 0.39f, 0.41f);
        Run("frames 110");
        // After 110 more frames the fire button is already gone, yet the fail dialogue only
        // appears later, after a further 220 frames.
        Assert.False(Shown("FireButton"));
        Assert.False(Game.gameFailDialogue.activeSelf);
        Run("frames 220");
        Assert.True(Game.gameFailDialogue.activeSelf);
        Assert.Equal(myGameConstants.levelFailPlayerKilledText, Game.gameFailText.text);
        Assert.True(Game.watchVideoButton.activeSelf);
    }

    [Fact]
    public void DoubleHealthTakesTenHits()
    {
        Playing(2, ("isDoubleHealth", 1));
        // With double health, about 0.1 of the fill is left after 310 frames, and the level fails
        // within 320 more.
        Run("trigger Level2Enemies Player", "frames 310");
        Assert.InRange(Health, 0.09f, 0.11f);
        Run("frames 320");
        Assert.True(Game.gameFailDialogue.activeSelf);
    }

    [Fact]
    public void RewardedVideoRevivesAtHalfHealthOncePerLevel()
    {
        Playing(2);
        // Waiting 410 frames lets the player die and the fail dialogue come up before the video is
        // watched.
        Run("trigger Level2Enemies Player", "frames 410", "GameManager watchVideoButtonClicked");
        Assert.False(Game.gameFailDialogue.activeSelf);
        // The revive restores exactly half health, brings back the HUD and returns the status to
        // GamePlay.
        Assert.Equal(0.5f, Health);
        Assert.True(Shown("FireButton") && Shown("FPSPivot"));
        Assert.Equal("GamePlay", myGameConstants.status);
        Run("frames 110");
        Assert.True(Health < 0.05f);
        // A second death in the same level shows the fail dialogue without the video button, so
        // the revive is offered once per level.
        Run("frames 220");
        Assert.True(Game.gameFailDialogue.activeSelf);
        Assert.False(Game.watchVideoButton.activeSelf);
    }

    [Fact]
    public void ReloadRefillsTheGunAfterItsTime()
    {
        Level(2, ("Gun2", 1), ("Gun", 2));
        // Gun 2 holds five rounds, so one shot leaves 4. The reload has not finished at 249 frames
        // and has finished by 251.
        Run("GameManager okButtonObjectiveClicked", "GameManager fireButtonClicked", "GameManager reloadGun", "frames 249");
        Assert.Equal(4, GunInHand.rounds);
        Run("frames 2");
        Assert.Equal(5, GunInHand.rounds);

        Level(2, ("Gun2", 1), ("Gun", 2), ("isQuickReload", 1));
        // Quick reload finishes the same refill within 176 frames.
        Run("GameManager okButtonObjectiveClicked", "GameManager fireButtonClicked", "GameManager reloadGun", "frames 176");
        Assert.Equal(5, GunInHand.rounds);
    }

    [Fact]
    public void ASingleShotGunReloadsByItselfAndCannotFireMeanwhile()
    {
        Level(2);
        // The default gun's second shot, fired straight after the first, does not register, so the
        // count stays at 1 / 3 until the 201-frame reload has passed.
        Run("GameManager okButtonObjectiveClicked", "GameManager fireButtonClicked", "GameManager fireButtonClicked");
        Assert.Equal("1 / 3", Count);
        Run("frames 201", "GameManager fireButtonClicked");
        Assert.Equal("2 / 3", Count);
    }

    [Fact]
    public void SwitchGunCyclesTheGunsOwned()
    {
        // Owning guns 2 and 3 without a Gun preference starts on DefaultSniper. Switching then
        // cycles 1, 2, 3 and back to 1, and the button sprite follows gunsImages at the gun's
        // index.
        Level(2, ("Gun2", 1), ("Gun3", 1));
        Run("GameManager okButtonObjectiveClicked", "GameManager switchGun");
        Assert.Equal(2, PlayerPrefs.GetInt("Gun"));
        Assert.Equal("SeekRifle", GunInHand.name);
        Assert.Equal(Game.gunsImages[2], Get<Image>("SwitchGunButton").sprite);
        Assert.True(Shown("SeekRifle") && !Shown("DefaultSniper") && Shown("ReloadButton"));
        Run("GameManager switchGun", "GameManager switchGun");
        Assert.Equal("DefaultSniper", GunInHand.name);
        Assert.Equal(Game.gunsImages[1], Get<Image>("SwitchGunButton").sprite);

        // Only gun 3 is owned here, so the cycle skips gun 2 and goes from DefaultSniper to Scar20
        // and back.
        Level(2, ("Gun3", 1));
        Run("GameManager okButtonObjectiveClicked", "GameManager switchGun");
        Assert.Equal("Scar20", GunInHand.name);
        Run("GameManager switchGun");
        Assert.Equal("DefaultSniper", GunInHand.name);
    }

    [Fact]
    public void CrosshairTurnsOnAnEnemyAndTheScopeFollowsTheGun()
    {
        Playing(2);
        // Puts a wide collider straight ahead at z = 50, so that before turning the aim hits
        // something that is not an enemy, and crossHairIndex reads 1.
        new GameObject("Wall").AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
        Find("Wall").transform.position = new Vector3(0, 1.6f, 50);
        Run("frames 1");
        Assert.Equal(1, GunInHand.crossHairIndex);
        // After the 90-degree turn the aim falls on an enemy. The crosshair index becomes 0 and
        // the scope material switches texture.
        Run("touch 100 100 900 0", "frames 1");
        Assert.Equal(0, GunInHand.crossHairIndex);
        Assert.Equal("sniper3", Player.GetComponent<changeSniper>().mat.mainTexture.name);
    }

    [Fact]
    public void ZoomStepsInFourTimesSlowingTheTurnAndTheFifthPressZoomsOut()
    {
        Playing(2);
        Camera fps = Game.fpsCamera;
        MoveAround orbit = Get<MoveAround>("GunViewCamera");
        float view = fps.fieldOfView, last = view;
        // Each of the first four presses steps IndexZoom from 0 to 3 and narrows the field of view
        // further. At full zoom the orbit turn speed is 4.5.
        for (int step = 0; step <= 3; step++)
        {
            Run("Player Zoom", "frames 1");
            Assert.True(GunInHand.Zooming && GunInHand.IndexZoom == step && fps.fieldOfView < last);
            last = fps.fieldOfView;
        }
        Assert.Equal(4.5f, orbit.rotationSpeed);
        // The fifth press leaves zoom mode, resets IndexZoom to 0, restores the turn speed to 6.5
        // and returns the field of view to its starting value.
        Run("Player Zoom", "frames 1");
        Assert.False(GunInHand.Zooming);
        Assert.Equal((0, 6.5f, view), (GunInHand.IndexZoom, orbit.rotationSpeed, fps.fieldOfView));

        // Firing three times while zoomed also returns the field of view to its starting value.
        Run("Player Zoom", "GameManager fireButtonClicked", "GameManager fireButtonClicked", "GameManager fireButtonClicked", "frames 1");
        Assert.Equal(view, fps.fieldOfView);
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestoresIt()
    {
        Playing(2);
        string log = Run("GameManager pauseButtonClick");
        Assert.True(Shown("PauseDialogue"));
        // Pause sets the time scale to 1e-06 rather than zero, hides the crosshair image and
        // requests the place 3 ad.
        Assert.Equal(1e-06f, Time.timeScale);
        Assert.False(GunInHand.enableCrossHairImg);
        Assert.Contains("Ads: show ad at place 3", log);
        Run("GameManager resumeButtonClick");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(GunInHand.enableCrossHairImg && !Shown("PauseDialogue"));
    }

    [Fact]
    public void RestartHomeAndNextLoadWhatComesNext()
    {
        Playing(2);
        // Restart reloads the Levels scene, and the counter starts again at 0 / 3.
        Run("GameManager restartButtonClick", "frames 2");
        Assert.Equal("Levels", Application.loadedLevelName);
        Assert.Equal("0 / 3", Count);
        Assert.Contains("Ads: show ad at place 1", Run("GameManager homeButtonClick", "frames 2"));
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(Shown("MainMenu"));

        Playing(2);
        // Next, pressed after completing level 2, saves CurrentLevel 3 and opens the menu on the
        // Shop rather than MainMenu.
        Run("GameManager fireButtonClicked", "GameManager fireButtonClicked", "GameManager fireButtonClicked", "GameManager nextButtonClick", "frames 2");
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(Shown("Shop") && !Shown("MainMenu"));
    }

    [Fact]
    public void QuickReloadAndDoubleHealthArePaidOnlyWhenTheStorePays()
    {
        Level(2);
        // The store leaves both purchases unpaid, so neither preference is set and both buttons
        // stay.
        Run("frames 150", "GameManager quickReloadButtonClicked", "GameManager doubleHealthButtonClicked");
        Assert.Equal(0, PlayerPrefs.GetInt("isQuickReload") + PlayerPrefs.GetInt("isDoubleHealth"));
        Assert.True(Shown("QuickReloadButton") && Shown("DoubleHealthButton"));
        // Each approval covers the next purchase only, so it is repeated before the second click.
        PELDERIXInAppPurchases.ApproveNextPurchase();
        Run("GameManager quickReloadButtonClicked");
        PELDERIXInAppPurchases.ApproveNextPurchase();
        Run("GameManager doubleHealthButtonClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("isQuickReload"));
        Assert.Equal(1, PlayerPrefs.GetInt("isDoubleHealth"));
        Assert.False(Shown("QuickReloadButton") || Shown("DoubleHealthButton"));
    }
}
