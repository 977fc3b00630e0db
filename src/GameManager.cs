/*
 * Runs one gameplay scene of a level-based shooter: it reads the saved level, mode, gun and
 * settings from PlayerPrefs, turns on the matching player, scenery and enemy groups, and wires the
 * on-screen controls to the player and gun components. Enemy and civilian deaths arrive as
 * DamageManager events; they update a hit counter and lead to gameComplete or gameFail. Both end
 * paths are guarded by the shared myGameConstants.status string, so only the first one runs. Ad,
 * rewarded-video and in-app purchase callbacks revive the player or hide purchase buttons. Awake
 * must run before Start, which relies on the level, mode and objective that Awake loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour , IGSSInAppPurchases
{
    /// <summary>
    /// Enabled in Awake only when audio is on.
    /// </summary>
    public AudioListener audioSourceMapCamera;

    /// <summary>
    /// Free-mode root. Start activates it, and its first child serves as the player, gun holder and
    /// camera rig.
    /// </summary>
    public GameObject playerDataFreeMode;

    /// <summary>
    /// Per-level player objects, indexed by level - 1. Start stores the chosen one in
    /// realPlayerData.
    /// </summary>
    public GameObject[] player;

    /// <summary>
    /// The next three arrays are indexed by level - 1, and Start copies the current level's entries
    /// into gun, gunView and fpsCamera.
    /// </summary>
    public GunHanddle[] gunHanddleArr;

    public Camera[] gunViewArr;

    public Camera[] FPSCamArr;

    public GameObject playerData;

    /// <summary>
    /// Each child is one level's enemy group. Children follow level order, so level n uses child n
    /// - 1.
    /// </summary>
    public GameObject levelsEnemies;

    /// <summary>
    /// In free mode, holds the remaining-enemy count that OnEnemyDeath decrements, in place of
    /// levelTargets.
    /// </summary>
    public activeEnemies activeEnemiesHandler;

    /// <summary>
    /// Per-level remaining-enemy counters, decremented in place as enemies die. A count of 0 ends
    /// the level.
    /// </summary>
    public currentLevelTargets[] levelTargets;
    
    public GameObject surroundingEnvironment;

    public GameObject slowMotionCamera;

    public AudioSource[] startingSounds;

    public AudioSource[] goodShotSounds;

    public AudioSource buttonClickSound;

    public AudioSource metalSound;

    public AudioSource woodSound;

    public AudioSource runSound;

    public AudioSource walkSound;

    public AudioSource alarmSoundLevel1;

    public AudioSource[] envSounds;

    public AudioSource levelCompSound;

    public AudioSource levelFailSound;

    public GameObject objectiveDialogue;

    public GameObject objectiveText;

    public GameObject pauseDialogue;

    public GameObject gameFailDialogue;

    public GameObject gameCompleteDialogue;

    public GunHanddle gun;

    public Camera gunView;

    public Camera fpsCamera;

    /// <summary>
    /// The code uses these indices: 4 is the gun-switch button whose sprite is changed, 5 and 6 are
    /// the cursor-key and joystick pads, 7 is the reload button, and 8 holds the hit counter label.
    /// </summary>
    public GameObject[] controls;

    public Sprite[] gunsImages;

    public int level;

    public int coins;

    /// <summary>
    /// Fifteen objective texts, filled in Awake and picked by level - 1.
    /// </summary>
    private string[] objectives;

    public bool gunZoom;

    /// <summary>
    /// In Awake this ends up 1 when exactly one of gun2 and gun3 is owned, and 2 when both or
    /// neither are owned. It only steers the gun-2 sprite choice there.
    /// </summary>
    private int minNoOfGun;

    private int maxNoOfGun;

    /// <summary>
    /// One-based gun index, 1 to 3. switchGun writes it back to PlayerPrefs, and most other methods
    /// read the index from there.
    /// </summary>
    public int gunSelected;

    public bool isFreeMode;
    
    private bool isJoyStick;

    public GameObject realPlayerData;

    public bool isAudio;

    public GameObject watchVideoButton;

    public GameObject quickReloadButton;

    public GameObject doubleHealthButton;

    public GameObject[] difficultyMode;

    public bool showWatchVideo;

    public Text gameFailText;

    public GameObject nextButton;

    public GameObject loading;

    /// <summary>
    /// Set once in Start from the level's starting count and shown as the denominator of the hit
    /// counter.
    /// </summary>
    private int totalNoOfTargets;

    private int hitNoOfTargets;

    /// <summary>
    /// Purchase interface callback; a cancelled purchase changes nothing.
    /// </summary>
    public void PurchaseCanceled(string sku)
    {
    }

    //Init
    private void OnEnable()
    {
        // Both handlers are static events, so they are removed again in OnDisable to avoid calls
        // into a destroyed manager after the scene unloads.
        DamageManager.onEnemyDeath += OnEnemyDeath;

        DamageManager.onCivilianDeath += OnCivilianDeath;
    }

    private void OnDisable()
    {
        DamageManager.onEnemyDeath -= OnEnemyDeath;

        DamageManager.onCivilianDeath -= OnCivilianDeath;

        // The rewarded-video handler is added in Start rather than OnEnable, but it is removed
        // here together with the death events.
        ConsoliAds.onRewardedVideoAdShownEvent -= onRewardedVideoAdShownEvent;
    }

    void Awake()
    {
        // Marks the round as live. gameFail, gameComplete and enableFP all check this string.
        myGameConstants.status = "GamePlay";
        

        // A stored 0 means audio on. Any other value leaves isAudio at whatever the inspector set.
        if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
        {
            isAudio = true;
        }

        if (isAudio == true)
        {
            audioSourceMapCamera.enabled = true;           
        }
        else
        {
            audioSourceMapCamera.enabled = false;          
        }

        // Reset of the shared civilian-kill counter that OnCivilianDeath compares with each
        // level's limit.
        myGameConstants.noOfTargets = 0;

        // The level is 1-based and defaults to 1. Later code indexes arrays with level - 1, so it
        // must stay within 1 to 15.
        level = PlayerPrefs.GetInt(myPlayerPrefs.currentLevel, 1);

        debugLog("Level = " + level);

        coins = PlayerPrefs.GetInt(myPlayerPrefs.coins, 0);

        debugLog("Coins = " + coins);

        if (PlayerPrefs.GetInt(myPlayerPrefs.isSurvivalMode, 0) == 0)
        {
            isFreeMode = false;

            ConsoliAds.Instance.LogScreen("Level " + level + " Start Screen");
        }
        else
        {
            isFreeMode = true;

            ConsoliAds.Instance.LogScreen("Free Mode Start Screen");
        }

        if (PlayerPrefs.GetInt(myPlayerPrefs.isJoystick, 0) == 0)
        {
            isJoyStick = false;
        }
        else
        {
            isJoyStick = true;
        }

        // The previous line's debugLog has an empty body, so these log calls print nothing.
        gunSelected = PlayerPrefs.GetInt(myPlayerPrefs.gun, 1);

        debugLog("Gun = " + gunSelected);

        minNoOfGun = 1;

        maxNoOfGun = 2;

        // Narrowed below according to which of gun2 and gun3 have been bought.
        if (PlayerPrefs.GetInt(myPlayerPrefs.gun2, 0) == 1)
        {
            maxNoOfGun = 1;
        }

        if (PlayerPrefs.GetInt(myPlayerPrefs.gun3, 0) == 1 
            && PlayerPrefs.GetInt(myPlayerPrefs.gun2, 0) == 1)
        {
            maxNoOfGun = 2;
        }
        else if (PlayerPrefs.GetInt(myPlayerPrefs.gun3, 0) == 1
              && PlayerPrefs.GetInt(myPlayerPrefs.gun2, 0) == 0)
        {
            maxNoOfGun = 1;
        }

        // The switch button's sprite always previews the gun that the next press of switchGun
        // would select. For example, with gun 1 in hand and gun 2 owned, the sprite is
        // gunsImages[1], which is gun 2.
        if (gunSelected == 1)
        {
            if (PlayerPrefs.GetInt(myPlayerPrefs.gun2, 0) == 1)
            {
                controls[4].GetComponent<Image>().sprite = gunsImages[1];
            }
            else if (PlayerPrefs.GetInt(myPlayerPrefs.gun3, 0) == 1)
            {
                controls[4].GetComponent<Image>().sprite = gunsImages[2];
            }
        }
        else if (gunSelected == 2)
        {
            // With gunSelected 2, a value of 1 means only gun 2 is extra, so the next gun is gun 1
            // (image 0). A value of 2 means gun 3 is also owned, so the next gun is gun 3 (image
            // 2).
            if (maxNoOfGun == 1)
            {
                controls[4].GetComponent<Image>().sprite = gunsImages[0];
            }
            else if (maxNoOfGun == 2)
            {
                controls[4].GetComponent<Image>().sprite = gunsImages[2];
            }
        }
        else if (gunSelected == 3)
        {
            controls[4].GetComponent<Image>().sprite = gunsImages[0];
        }

        objectives = new string[15];

        objectives[0] = "Eliminate the 2 armed men at the entrance.";

        objectives[1] = "Eliminate the armed men present in this section.";

        objectives[2] = "Eliminate the armed men at this terminal.";

        objectives[3] = "Clear the train!";

        objectives[4] = "Shoot the enemies that are at the terminal.";

        objectives[5] = "Eliminate all armed men present at this tunnel.";

        objectives[6] = "Shoot the mobsters at the lobby.";

        objectives[7] = "Make your way to the tunnels and finish off any resistance.";

        objectives[8] = "Clear the tunnels.";

        objectives[9] = "Clear the train from mobsters!";

        objectives[10] = "Rescue the Hostage & clear the Train from Terrorist.";

        objectives[11] = "Eliminate the armed men from train & Rescue the Hostage.";

        objectives[12] = "Clear the train from Gangsters!";

        objectives[13] = "Eliminate the armed men from the Terminal!";

        objectives[14] = "Clear the train from mobsters & Rescue the Hostage.";

        if (isFreeMode == false)
        {
            // Levels run from 1 to 15, matching the 15 entries; level 3, for example, reads
            // objectives[2].
            myGameConstants.objective = objectives[level - 1];
        }
        else
        {
            myGameConstants.objective = "It's fun to Kill, gear up and lets begin!";
        }

        // Both calls hide their purchase buttons at scene start when the item was bought in an
        // earlier session.
        setReloadData();

        doubleHealthData();

        showWatchVideo = true;

        // Highlights the saved difficulty label with the same colour setDifficultyMode uses,
        // roughly (1, 0.85, 0, 1) as RGBA.
        int modeNo = PlayerPrefs.GetInt(myPlayerPrefs.difficultyMode, 0);

        difficultyMode[modeNo].GetComponent<Text>().color = new Color(255.0f / 255.0f, 216.0f / 255.0f, 0.0f / 255.0f, 255f / 255f);
    }

    // Use this for initialization
    void Start()
    {
        //Play Video Events Added Here.
        ConsoliAds.onRewardedVideoAdShownEvent += onRewardedVideoAdShownEvent;

        Debug.Log("Video Events are Added...***");

        if (isFreeMode == false)
        {
            // Level mode turns on the level-specific child under playerData, the scenery child and
            // the enemy group child, all at index level - 1.
            playerData.transform.GetChild(level - 1).gameObject.SetActive(true);

            realPlayerData = player[level - 1];

            // Only these levels activate the player object here. For 1, 2, 3 and 11 its active
            // state is left as the scene has it.
            if (level == 4 || level == 5 || level == 6 ||
                level == 7 || level == 8 || level == 9 ||
                level == 10 || level == 12 || level == 13 ||
                level == 14 || level == 15)
            {
                realPlayerData.SetActive(true);
            }

            // Level 1 skips the objective dialogue. Both branches activate the same children.
            if (level == 1)
            {
                surroundingEnvironment.transform.GetChild(level - 1).gameObject.SetActive(true);

                levelsEnemies.transform.GetChild(level - 1).gameObject.SetActive(true);
            }
            else
            {
                surroundingEnvironment.transform.GetChild(level - 1).gameObject.SetActive(true);

                levelsEnemies.transform.GetChild(level - 1).gameObject.SetActive(true);

                showObjectiveDialogue();
            }

            gun = gunHanddleArr[level - 1];

            gunView = gunViewArr[level - 1];

            fpsCamera = FPSCamArr[level - 1];
        }
        else
        {                    
            // Free mode combines scenery children 0, 2 and 11 with enemy groups 0, 1, 2, 4, 7, 8
            // and 11. homeButtonClick, helperFunctionGameEnd and the rewarded handler address
            // these same groups as levels 1, 2, 3, 5, 8, 9 and 12.
            playerDataFreeMode.SetActive(true);

            realPlayerData = playerDataFreeMode.transform.GetChild(0).gameObject;

            surroundingEnvironment.transform.GetChild(0).gameObject.SetActive(true);

            surroundingEnvironment.transform.GetChild(2).gameObject.SetActive(true);

            surroundingEnvironment.transform.GetChild(11).gameObject.SetActive(true);
                 
            levelsEnemies.transform.GetChild(0).gameObject.SetActive(true);

            levelsEnemies.transform.GetChild(1).gameObject.SetActive(true);

            levelsEnemies.transform.GetChild(2).gameObject.SetActive(true);

            levelsEnemies.transform.GetChild(4).gameObject.SetActive(true);

            levelsEnemies.transform.GetChild(7).gameObject.SetActive(true);

            levelsEnemies.transform.GetChild(8).gameObject.SetActive(true);

            levelsEnemies.transform.GetChild(11).gameObject.SetActive(true);
            
            showObjectiveDialogue();

            gun = playerDataFreeMode.transform.GetChild(0).gameObject.GetComponent<GunHanddle>();

            // Under the free-mode player, child 0/0/1 is the gun-view camera and 0/0/0 is the
            // first-person camera.
            gunView = playerDataFreeMode.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.GetComponent<Camera>();

            fpsCamera = playerDataFreeMode.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.GetComponent<Camera>();
        }

        // Gameplay controls start hidden. viewControls shows them later, either from the objective
        // OK button or from enableFP.
        hideControls();

        // Level 1 plays the alarm at once, and every other level plays a random starting line
        // after one second.
        if (level != 1)
        {
            Invoke("playStartingSound", 1);
        }
        else
        {
            if (isAudio)
            {
                alarmSoundLevel1.Play();
            }
        }

        hitNoOfTargets = 0;
        
        // Must run after the mode and level are known, because getLevelTargets reads a different
        // counter in each mode. At that point nothing has been hit, so for 6 enemies the label
        // reads "0 / 6".
        totalNoOfTargets = getLevelTargets();

        controls[8].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = hitNoOfTargets + " / " + totalNoOfTargets;
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    private void playStartingSound()
    {
        // Integer Random.Range excludes the upper bound, so this picks an index from 0 to Length -
        // 1. The array needs at least one entry.
        int soundToPlay = Random.Range(0, startingSounds.Length);

        if (isAudio)
        {
            startingSounds[soundToPlay].Play();
        }
    }

    public void playEnvSounds()
    {
        // First plays after 1 second, then every 10 seconds until helperFunctionGameEnd calls
        // CancelInvoke with the same method name.
        InvokeRepeating("playEnvSound", 1f, 10f);
    }

    private void playEnvSound()
    {
        int soundToPlay = Random.Range(0, envSounds.Length);

        if (isAudio)
        {
            envSounds[soundToPlay].Play();
        }
    }

    /// <summary>
    /// Each enemy death lowers the active counter and raises hitNoOfTargets. With 5 targets, the
    /// fifth death takes the counter to 0, shows "5 / 5" and ends the level as completed.
    /// </summary>
    private void OnEnemyDeath()
    {
        debugLog("OnEnemyDeath ()");

        bool lastEnemyDied = false;

        if (isFreeMode == false)
        {
            levelTargets[level - 1].noOfTargets--;

            hitNoOfTargets++;

            if(levelTargets[level - 1].noOfTargets == 0)
            {
                lastEnemyDied = true;
            }

            controls[8].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = hitNoOfTargets + " / " + totalNoOfTargets;
        }
        else
        {
            activeEnemiesHandler.noOfTargets--;

            hitNoOfTargets++;

            if(activeEnemiesHandler.noOfTargets == 0)
            {
                lastEnemyDied = true;
            }

            controls[8].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = hitNoOfTargets + " / " + totalNoOfTargets;
        }


        if (lastEnemyDied == true)
        {
            // Child 0/2 of the gun holder contains the three gun models. Zoom is turned off on all
            // of them so no scoped view remains over the completion dialogue.
            GameObject gunObj = gun.gameObject.transform.GetChild(0).GetChild(2).gameObject;

            for(int i = 0; i < 3; i++)
            {
                gunObj.transform.GetChild(i).GetComponent<Gun>().Zooming = false;
            }
            
            gameComplete();
        }
    }

    /// <summary>
    /// Counts every civilian death, but only level mode fails the round. The limit falls with
    /// difficulty: 4 deaths on levels 1 and 2, 3 on levels 3 to 6, 2 on levels 7 to 10 and 1 on
    /// levels 11 to 15.
    /// </summary>
    private void OnCivilianDeath()
    {
        debugLog("OnCivilianDeath ()");

        myGameConstants.noOfTargets++;

        if (isFreeMode == false)
        {
            if (level == 1 || level == 2)
            {
                // The test is an equality, so the fail is scheduled once, at the exact limit.
                // showWatchVideo is cleared first so gameFail offers no revive for this reason.
                if (myGameConstants.noOfTargets == 4)
                {
                    showWatchVideo = false;

                    myGameConstants.whyFail = "YouKilledCivilian";

                    // The 2-second delay lets the death play out. gameFail ignores the call if the
                    // round has already ended.
                    Invoke("gameFail",2f);
                }
            }
            else if (level == 3 || level == 4 || level == 5 || level == 6)
            {
                if (myGameConstants.noOfTargets == 3)
                {
                    showWatchVideo = false;

                    myGameConstants.whyFail = "YouKilledCivilian";

                    Invoke("gameFail", 2f);
                }
            }
            else if (level == 7 || level == 8 || level == 9 || level == 10)
            {
                if (myGameConstants.noOfTargets == 2)
                {
                    showWatchVideo = false;

                    myGameConstants.whyFail = "YouKilledCivilian";

                    Invoke("gameFail", 2f);
                }
            }
            else if (level == 11 || level == 12|| level == 13 || level == 14 || level == 15)
            {
                if (myGameConstants.noOfTargets == 1)
                {
                    showWatchVideo = false;

                    myGameConstants.whyFail = "YouKilledCivilian";

                    Invoke("gameFail", 2f);
                }
            }
        }
    }

    public void enableFirstPerson()
    {
        // Called to leave the slow-motion view. The switch happens 1.5 seconds later in enableFP.
        Invoke("enableFP", 1.5f);
    }

    private void enableFP()
    {
        // Time scale is restored even when the round has already ended.
        Time.timeScale = 1;

        // When the level was already won or lost during the delay, the slow-motion camera stays
        // and controls remain hidden.
        if (myGameConstants.status.Equals("LevelComp") == false && myGameConstants.status.Equals("LevelFail") == false)
        {
            Destroy(slowMotionCamera);

            showMeshOfGuns();

            viewControls();

            playSounds();

            fpsCamera.enabled = true;

            gunView.enabled = true;
        }
    }

    public void playSounds()
    {
        if(isAudio == true)
        {
            audio.Play();
        }
    }

    public void stopSounds()
    {        
       audio.Stop();

        if (runSound.isPlaying == true)
        {
            runSound.Stop();
        }

        if (walkSound.isPlaying == true)
        {
            walkSound.Stop();
        }
    }

    /// <summary>
    /// Returns the live counter for the current mode, so the value falls as enemies die. Start
    /// reads it once, before any deaths, to get the total.
    /// </summary>
    public int getLevelTargets()
    {
        if (isFreeMode == false)
        {
            return levelTargets[level - 1].noOfTargets;
        }
        else
        {
            return activeEnemiesHandler.noOfTargets;
        }
    }

    public void playGoodShot()
    {
        int soundToPlay = Random.Range(0, goodShotSounds.Length);

        if (isAudio)
        {
            goodShotSounds[soundToPlay].Play();
        }
    }

    public void hideMeshOfGuns()
    {
        // Child 0/2 of the gun holder holds the gun models, and hiding it hides every gun at once.
        gun.gameObject.transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
    }

    public void showMeshOfGuns()
    {
        gun.gameObject.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);

        gun.gameObject.transform.GetChild(0).GetChild(1).gameObject.camera.enabled = true;

        // The current gun is looked up by the one-based index saved in PlayerPrefs, hence the - 1.
        int gunNumber = PlayerPrefs.GetInt(myPlayerPrefs.gun, 1);

        gun.gameObject.transform.GetChild(0).GetChild(2).GetChild(gunNumber - 1).gameObject.GetComponent<Gun>().Zooming = false;
    }

    public void hideEnemies()
    {
    }

    public bool gunZooming()
    {
        int gunNum = PlayerPrefs.GetInt(myPlayerPrefs.gun, 1);

        return gun.gameObject.transform.GetChild(0).GetChild(2).GetChild(gunNum - 1).gameObject.GetComponent<Gun>().Zooming;
    }

    /// <summary>
    /// Movement buttons set axis values on movePlayer. Up gives yAxis -1, down +1, right xAxis -1
    /// and left +1, and each release sets the axis back to 0. The run sound starts only if it is
    /// not already playing, so holding two buttons does not restart it.
    /// </summary>
    public void upButtonDown()
    {
        realPlayerData.GetComponent<movePlayer>().yAxis = -1;

        if (isAudio == true && runSound.isPlaying == false)
        {
            runSound.Play();
        }
    }

    public void upButtonUp()
    {
        realPlayerData.GetComponent<movePlayer>().yAxis = 0;

        if (runSound.isPlaying == true)
        {
            runSound.Stop();
        }
    }

    public void downButtonDown()
    {
        realPlayerData.GetComponent<movePlayer>().yAxis = 1;

        if (isAudio == true && runSound.isPlaying == false)
        {
            runSound.Play();
        }
    }

    public void downButtonUp()
    {
        realPlayerData.GetComponent<movePlayer>().yAxis = 0;

        if (runSound.isPlaying == true)
        {
            runSound.Stop();
        }
    }

    public void rightButtonDown()
    {
        realPlayerData.GetComponent<movePlayer>().xAxis = -1;

        if (isAudio == true && runSound.isPlaying == false)
        {
            runSound.Play();
        }
    }

    public void rightButtonUp()
    {
        realPlayerData.GetComponent<movePlayer>().xAxis = 0;

        if (runSound.isPlaying == true)
        {
            runSound.Stop();
        }
    }

    public void leftButtonDown()
    {
        realPlayerData.GetComponent<movePlayer>().xAxis = 1;

        if (isAudio == true && runSound.isPlaying == false)
        {
            runSound.Play();
        }
    }

    public void leftButtonUp()
    {
        realPlayerData.GetComponent<movePlayer>().xAxis = 0;

        if (runSound.isPlaying == true)
        {
            runSound.Stop();
        }
    }
    
    public void fireButtonClicked()
    {
        gun.Shoot();
    }

    /// <summary>
    /// The gun is found by gunSelected under the player object, not under the gun holder used
    /// elsewhere.
    /// </summary>
    public void reloadGun()
    {
        realPlayerData.transform.GetChild(0).GetChild(2).GetChild(gunSelected - 1).gameObject.GetComponent<Gun>().reloadGun();
    }

    /// <summary>
    /// Turns off the current gun model, picks the next owned gun in the order 1, 2, 3 and back to
    /// 1, and turns that one on. For example, with both extras owned and gun 2 in hand, it moves to
    /// 3 and sets the sprite to image 0, the gun that follows.
    /// </summary>
    public void switchGun()
    {
        if (isAudio == true)
        {
            buttonClickSound.Play();
        }

        realPlayerData.transform.GetChild(0).GetChild(2).GetChild(gunSelected - 1).gameObject.GetComponent<Gun>().Active = false;

        realPlayerData.transform.GetChild(0).GetChild(2).GetChild(gunSelected - 1).gameObject.SetActive(false);

        // The outgoing model is also moved down by 2 on its local y axis.
        realPlayerData.transform.GetChild(0).GetChild(2).GetChild(gunSelected - 1).localPosition = new Vector3(0, -2, 0);

        if (gunSelected == 1 
            && PlayerPrefs.GetInt(myPlayerPrefs.gun2, 0) == 1 
            && PlayerPrefs.GetInt(myPlayerPrefs.gun3, 0) == 1)
        {
            controls[4].GetComponent<Image>().sprite = gunsImages[2];

            gunSelected++;
        }
        else if (gunSelected == 1 
            && PlayerPrefs.GetInt(myPlayerPrefs.gun2, 0) == 1 
            && PlayerPrefs.GetInt(myPlayerPrefs.gun3, 0) == 0)
        {
            controls[4].GetComponent<Image>().sprite = gunsImages[0];

            gunSelected++;
        }
        else if (gunSelected == 1 
              && PlayerPrefs.GetInt(myPlayerPrefs.gun2, 0) == 0 
              && PlayerPrefs.GetInt(myPlayerPrefs.gun3, 0) == 1)
        {
            controls[4].GetComponent<Image>().sprite = gunsImages[0];

            // With only gun 3 owned, the index jumps from 1 straight to 3.
            gunSelected += 2;
        }

        else if (gunSelected == 2 
              && PlayerPrefs.GetInt(myPlayerPrefs.gun3, 0) == 1)
        {
            controls[4].GetComponent<Image>().sprite = gunsImages[0];
            
            gunSelected++;
        }
        else if (gunSelected == 2
              && PlayerPrefs.GetInt(myPlayerPrefs.gun3, 0) == 0)
        {
            controls[4].GetComponent<Image>().sprite = gunsImages[1];
            
            gunSelected = 1;
        }

        else if (gunSelected == 3
              && PlayerPrefs.GetInt(myPlayerPrefs.gun2, 0) == 1)
        {
            controls[4].GetComponent<Image>().sprite = gunsImages[1];

            gunSelected = 1;
        }
        else if (gunSelected == 3
              && PlayerPrefs.GetInt(myPlayerPrefs.gun2, 0) == 0)
        {
            controls[4].GetComponent<Image>().sprite = gunsImages[2];

            gunSelected = 1;
        }

        // Saved before the lookups below, because the reload check and most other methods read the
        // gun index from PlayerPrefs.
        PlayerPrefs.SetInt(myPlayerPrefs.gun, gunSelected);
       
        gun.CurrentGun = realPlayerData.transform.GetChild(0).GetChild(2).GetChild(gunSelected - 1).gameObject.GetComponent<Gun>();

        realPlayerData.transform.GetChild(0).GetChild(2).GetChild(gunSelected - 1).gameObject.GetComponent<Gun>().startHelperCode();

        realPlayerData.transform.GetChild(0).GetChild(2).GetChild(gunSelected - 1).gameObject.GetComponent<Gun>().enableCrossHairImg = true;
        
        realPlayerData.transform.GetChild(0).GetChild(2).GetChild(gunSelected - 1).gameObject.GetComponent<Gun>().Active = true;
        
        realPlayerData.transform.GetChild(0).GetChild(2).GetChild(gunSelected - 1).gameObject.SetActive(true);

        int gunNum = PlayerPrefs.GetInt(myPlayerPrefs.gun, 1);

        if (gun.gameObject.transform.GetChild(0).GetChild(2).GetChild(gunNum - 1).gameObject.GetComponent<Gun>().showReloadButton())
        {
            controls[7].SetActive(true);
        }       
        else
        {
            controls[7].SetActive(false);
        }        
    }
    
    /// <summary>
    /// Hides every control, removes the crosshair and stops touch rotation, so the player cannot
    /// aim or move while a dialogue or cutscene is up.
    /// </summary>
    public void hideControls()
    {
        foreach (GameObject obj in controls)
        {
            obj.SetActive(false);
        }

        int gunNum = PlayerPrefs.GetInt(myPlayerPrefs.gun, 1);

        gun.gameObject.transform.GetChild(0).GetChild(2).GetChild(gunNum - 1).gameObject.GetComponent<Gun>().enableCrossHairImg = false;

        realPlayerData.GetComponent<RotatePlayer>().enableTouch = false;
    }

    /// <summary>
    /// Shows every control, then hides the ones that do not apply. The switch button appears only
    /// when gun 2 or gun 3 is owned. The joystick setting picks pad 6 or 5 and disables the other
    /// movement component. The reload button follows the current gun's showReloadButton.
    /// </summary>
    public void viewControls()
    {
        foreach (GameObject obj in controls)
        {
            obj.SetActive(true);
        }

        int gunNum = PlayerPrefs.GetInt(myPlayerPrefs.gun, 1);

        gun.gameObject.transform.GetChild(0).GetChild(2).GetChild(gunNum - 1).gameObject.GetComponent<Gun>().enableCrossHairImg = true;

        realPlayerData.GetComponent<RotatePlayer>().enableTouch = true;

        if ( PlayerPrefs.GetInt(myPlayerPrefs.gun2, 0) == 1
          || PlayerPrefs.GetInt(myPlayerPrefs.gun3, 0) == 1)
        {
            controls[4].SetActive(true);
        }
        else
        {
            controls[4].SetActive(false);
        }
        
        // The setting is read again here, so a choice made on the objective dialogue takes effect
        // at once.
        if (PlayerPrefs.GetInt(myPlayerPrefs.isJoystick, 0) == 1)
        {              
            isJoyStick = true;
        }
        else
        {
            isJoyStick = false;
        }

        if (isJoyStick == true)
        {
            controls[5].SetActive(false);

            controls[6].SetActive(true);

            realPlayerData.GetComponent<movePlayer>().enabled = false;
        }
        else
        {            
            controls[5].SetActive(true);

            controls[6].SetActive(false);

            realPlayerData.GetComponent<Controller3DExample>().enabled = false;
        }

        if (gun.gameObject.transform.GetChild(0).GetChild(2).GetChild(gunNum - 1).gameObject.GetComponent<Gun>().showReloadButton())
        {
            controls[7].SetActive(true);
        }
        else
        {
            controls[7].SetActive(false);
        }
    }

    public void showObjectiveDialogue()
    {
        objectiveDialogue.SetActive(true);
      
        objectiveText.GetComponent<TextAnimation>().startPrinting(myGameConstants.objective);
    }

    public void cursorKeysButtonClicked()
    {
        if (isAudio == true)
        {
            buttonClickSound.Play();
        }

        // The choice is stored before okButtonObjectiveClicked runs, because viewControls reads it
        // from PlayerPrefs.
        PlayerPrefs.SetInt(myPlayerPrefs.isJoystick, 0);

        okButtonObjectiveClicked();
    }

    public void joystickKeysButtonClicked()
    {
        if (isAudio == true)
        {
            buttonClickSound.Play();
        }

        PlayerPrefs.SetInt(myPlayerPrefs.isJoystick, 1);

        isJoyStick = true;

        okButtonObjectiveClicked();
    }

    /// <summary>
    /// Expects no to be a valid index into difficultyMode. All labels go back to white, the chosen
    /// one turns yellow, and the choice is saved.
    /// </summary>
    public void setDifficultyMode(int no)
    {
        for (int i = 0; i < difficultyMode.Length; i++)
        {
            difficultyMode[i].GetComponent<Text>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255f / 255f);
        }

        difficultyMode[no].GetComponent<Text>().color = new Color(255.0f / 255.0f, 216.0f / 255.0f, 0.0f / 255.0f, 255f / 255f);

        PlayerPrefs.SetInt(myPlayerPrefs.difficultyMode, no);
    }

    /// <summary>
    /// Closes the objective dialogue and starts play: it restores normal time, shows the controls
    /// and starts the component's audio.
    /// </summary>
    public void okButtonObjectiveClicked()
    {
        Time.timeScale = 1;

        objectiveDialogue.SetActive(false);

        viewControls();

        if (isAudio == true)
        {
            audio.Play();
        }
    }

    /// <summary>
    /// Toggles between the switch button and the cursor-key pad based on whether the switch button
    /// is currently visible.
    /// </summary>
    public void switchControl()
    {
        if (controls[4].activeInHierarchy)
        {
            controls[5].SetActive(true);

            controls[4].SetActive(false);
        }
        else
        {
            controls[4].SetActive(true);

            controls[5].SetActive(false);
        }
    }

    public void pauseButtonClick()
    {
        if (isAudio == true)
        {
            buttonClickSound.Play();
        }

        // The crosshair and touch rotation are turned off while paused, and resumeButtonClick
        // turns them back on.
        gun.gameObject.transform.GetChild(0).GetChild(2).GetChild(PlayerPrefs.GetInt(myPlayerPrefs.gun, 1) - 1).
                gameObject.GetComponent<Gun>().enableCrossHairImg = false;

        realPlayerData.GetComponent<RotatePlayer>().enableTouch = false;

        pauseDialogue.SetActive(true);

        ConsoliPELDERIXUtills.showAd(3);

        // Time slows to almost a stop instead of exactly 0. resumeButtonClick, restartButtonClick,
        // homeButtonClick and nextButtonClick all set it back to 1.
        Time.timeScale = 0.000001f;
    }

    public void resumeButtonClick()
    {
        if (isAudio == true)
        {
            buttonClickSound.Play();
        }

        gun.gameObject.transform.GetChild(0).GetChild(2).GetChild(PlayerPrefs.GetInt(myPlayerPrefs.gun, 1) - 1).
                gameObject.GetComponent<Gun>().enableCrossHairImg = true;

        realPlayerData.GetComponent<RotatePlayer>().enableTouch = true;

        pauseDialogue.SetActive(false);

        Time.timeScale = 1;
    }

    public void restartButtonClick()
    {
        if (isAudio == true)
        {
            buttonClickSound.Play();
        }

        Time.timeScale = 1;

        // Restart only records the scene name in PlayerPrefs and shows the loading object.
        PlayerPrefs.SetString(myPlayerPrefs.levelToBeLoaded, "Levels");

        loading.SetActive(true);
    }

    public void homeButtonClick()
    {
        if (isAudio == true)
        {
            buttonClickSound.Play();
        }

        Time.timeScale = 1;

        PlayerPrefs.SetString(myPlayerPrefs.what2Load, "MainMenu");

        PlayerPrefs.SetString(myPlayerPrefs.levelToBeLoaded, "Menu");

        loading.SetActive(true);

        // Stops the enemies' coroutines before leaving, using the same per-mode level list as
        // helperFunctionGameEnd.
        if (isFreeMode == false)
        {
            turnOffEnemies(level);
        }
        else
        {
            turnOffEnemies(1);

            turnOffEnemies(2);

            turnOffEnemies(3);

            turnOffEnemies(5);

            turnOffEnemies(8);

            turnOffEnemies(9);

            turnOffEnemies(12);
        }


        ConsoliPELDERIXUtills.showAd(1);
    }

    public void nextButtonClick()
    {
        if (isAudio == true)
        {
            buttonClickSound.Play();
        }

        Time.timeScale = 1;

        if (isFreeMode == false)
        {
            // Moves the saved level forward by one unless it is already 15, the last level, then
            // goes to the shop through the menu scene.
            if (PlayerPrefs.GetInt(myPlayerPrefs.currentLevel, 1) != 15)
            {
                PlayerPrefs.SetInt(myPlayerPrefs.currentLevel, level + 1);
            }
        }
        
        PlayerPrefs.SetString(myPlayerPrefs.what2Load, "Shop");

        PlayerPrefs.SetString(myPlayerPrefs.levelToBeLoaded, "Menu");

        loading.SetActive(true);
    }
    
    /// <summary>
    /// Shared teardown for both end screens. It stops ambient and movement sounds, hides controls,
    /// freezes player rotation, movement and the current gun, and stops every active enemy.
    /// </summary>
    private void helperFunctionGameEnd()
    {
        CancelInvoke("playEnvSound");

        stopSounds();

        hideControls();

        realPlayerData.GetComponent<RotatePlayer>().enabled = false;

        // Only the movement component that viewControls left running is disabled; the other one is
        // already off.
        if (isJoyStick == true)
        {
            realPlayerData.GetComponent<Controller3DExample>().enabled = false;
        }
        else
        {
            realPlayerData.GetComponent<movePlayer>().enabled = false;
        }

        gun.gameObject.transform.GetChild(0).GetChild(2).GetChild(PlayerPrefs.GetInt(myPlayerPrefs.gun, 1) - 1).
                gameObject.GetComponent<Gun>().enabled = false;

        // Time scale goes back to 1, so the end dialogue runs at normal speed even if the round
        // ended during slow motion.
        Time.timeScale = 1;


        if (isFreeMode == false)
        {
            turnOffEnemies(level);
        }
        else
        {
            turnOffEnemies(1);

            turnOffEnemies(2);

            turnOffEnemies(3);

            turnOffEnemies(5);

            turnOffEnemies(8);

            turnOffEnemies(9);

            turnOffEnemies(12);
        }
    }

    public void watchVideoButtonClicked()
    {
        ConsoliAds.Instance.ShowAd(AdTypes.RewardedVideo);
    }

    /// <summary>
    /// Revives the player after a rewarded video. It undoes helperFunctionGameEnd, closes the fail
    /// dialogue, sets the status back to GamePlay and lets enemies fire again.
    /// </summary>
    public void onRewardedVideoAdShownEvent()
    {
        Debug.Log("Rewarded User with 50 Health");
        ConsoliAds.Instance.LogScreen("Rewarded User with 50 Health");
      
        // Marks the revive as used for this level, so gameFail offers no watch-video button again
        // for it.
        myGameConstants.watchVideoArray[level - 1]++;

        realPlayerData.GetComponent<bulletDetection>().setHealth();

        realPlayerData.GetComponent<RotatePlayer>().enabled = true;

        if (isJoyStick == true)
        {
            realPlayerData.GetComponent<Controller3DExample>().enabled = true;
        }
        else
        {
            realPlayerData.GetComponent<movePlayer>().enabled = true;
        }

        gun.gameObject.transform.GetChild(0).GetChild(2).GetChild(PlayerPrefs.GetInt(myPlayerPrefs.gun, 1) - 1).
                gameObject.GetComponent<Gun>().isFire = true;

        gun.gameObject.transform.GetChild(0).GetChild(2).GetChild(PlayerPrefs.GetInt(myPlayerPrefs.gun, 1) - 1).
               gameObject.GetComponent<Gun>().enabled = true;

        viewControls();

        gameFailDialogue.SetActive(false);

        myGameConstants.status = "GamePlay";

        if (isFreeMode == false)
        {
            enableFire(level);
        }
        else
        {
            enableFire(1);

            enableFire(2);

            enableFire(3);

            enableFire(5);

            enableFire(8);

            enableFire(9);

            enableFire(12);
        }
        
        playSounds();
    }
   
    /// <summary>
    /// Stops the coroutines of every enemy in one level's group. Levels 4, 10, 11, 12, 13 and 15
    /// have three sub-groups as the first children, and only the active sub-groups are visited.
    /// Other levels keep their enemies as direct children. Every enemy visited must carry an
    /// Enemy_Ralleria component.
    /// </summary>
    private void turnOffEnemies(int levelNo)
    {
        if (levelNo == 4 || levelNo == 10 || levelNo == 11 || levelNo == 12 || levelNo == 13 || levelNo == 15)
        {
            int count = 3;

            for (int i = 0; i < count; i++)
            {
                if (levelsEnemies.transform.GetChild(levelNo - 1).GetChild(i).gameObject.activeInHierarchy)
                {
                    for (int j = 0; j < levelsEnemies.transform.GetChild(levelNo - 1).GetChild(i).transform.childCount; j++)
                    {
                        levelsEnemies.transform.GetChild(levelNo - 1).GetChild(i).GetChild(j).gameObject.GetComponent<Enemy_Ralleria>()._StopCoroutine();
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < levelsEnemies.transform.GetChild(levelNo - 1).transform.childCount; i++)
            {
                levelsEnemies.transform.GetChild(levelNo - 1).GetChild(i).gameObject.GetComponent<Enemy_Ralleria>()._StopCoroutine();
            }
        }
    }

    /// <summary>
    /// Same layout walk as turnOffEnemies, but it calls makeFire on each enemy so enemies resume
    /// attacking after a revive.
    /// </summary>
    private void enableFire(int levelNo)
    {
        if (levelNo == 4 || levelNo == 10 || levelNo == 11 || levelNo == 12 || levelNo == 13 || levelNo == 15)
        {
            int count = 3;

            for (int i = 0; i < count; i++)
            {
                if (levelsEnemies.transform.GetChild(levelNo - 1).GetChild(i).gameObject.activeInHierarchy)
                {
                    for (int j = 0; j < levelsEnemies.transform.GetChild(levelNo - 1).GetChild(i).transform.childCount; j++)
                    {
                        levelsEnemies.transform.GetChild(levelNo - 1).GetChild(i).GetChild(j).gameObject.GetComponent<Enemy_Ralleria>().makeFire();
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < levelsEnemies.transform.GetChild(levelNo - 1).transform.childCount; i++)
            {
                levelsEnemies.transform.GetChild(levelNo - 1).GetChild(i).gameObject.GetComponent<Enemy_Ralleria>().makeFire();
            }
        }
    }

    public void gameFail()
    {
        // The status string lets only the first end event through. A late delayed call, or a fail
        // after a win, does nothing.
        if (myGameConstants.status.Equals("GamePlay") == true)
        {
            myGameConstants.status = "LevelFail";

            if (isFreeMode == false)
            {
                ConsoliAds.Instance.LogScreen("Level " + level + " Fail Screen");
            }
            else
            {
                ConsoliAds.Instance.LogScreen("Free Mode Fail Screen");
            }

            // The revive button appears only when this level's video has not been used and the
            // fail reason allows a revive. A civilian-kill fail clears showWatchVideo first.
            if (myGameConstants.watchVideoArray[level - 1] == 0 && showWatchVideo == true)
            {
                watchVideoButton.SetActive(true);
            }
            else
            {
                watchVideoButton.SetActive(false);
            }

            // Each fail reason gets its own text and a hand-set label position. Only an enemy
            // shooting a civilian also shows the hint text in the label's first child.
            if (myGameConstants.whyFail.Equals("YouDied") == true)
            {
                gameFailText.gameObject.transform.localPosition = new Vector3(70, 8, 0);
                gameFailText.text = myGameConstants.levelFailPlayerKilledText;
            }
            else if (myGameConstants.whyFail.Equals("EnemyShotCivilian") == true)
            {
                gameFailText.gameObject.transform.localPosition = new Vector3(35, 55, 0);
                gameFailText.text = myGameConstants.levelFailPublicKilledByEnemyText;

                gameFailText.transform.GetChild(0).GetComponent<Text>().text = myGameConstants.levelFailPublicKilledByEnemyHintText;
                gameFailText.transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (myGameConstants.whyFail.Equals("YouKilledCivilian") == true)
            {
                gameFailText.gameObject.transform.localPosition = new Vector3(35, 30, 0);
                gameFailText.text = myGameConstants.levelFailPublicKilledByMeText;
            }

            helperFunctionGameEnd();

            gameFailDialogue.SetActive(true);

            if (isAudio == true)
            {
                levelFailSound.Play();
            }
                      
            //check for removeAds IAP
            if (PlayerPrefs.GetInt(myPlayerPrefs.removeAds, 0) == 0)
            {
                if (myGameConstants.adCountLevelEnd % 2 == 0)
                {
                    Invoke("showAds", 0.25f);
                }

                myGameConstants.adCountLevelEnd++;
            }
        }
    }

    public void gameComplete()
    {
        if (myGameConstants.status.Equals("GamePlay") == true)
        {
            myGameConstants.status = "LevelComp";

            if (isFreeMode == false)
            {
                ConsoliAds.Instance.LogScreen("Level " + level + " Complete Screen");
            }
            else
            {
                ConsoliAds.Instance.LogScreen("Free Mode Complete Screen");
            }

            // Unlocks the level after the current one only if it is not yet unlocked. For example,
            // finishing level 3 with 3 unlocked sets the total to 4, while replaying level 3 with
            // 5 unlocked leaves it at 5.
            if (isFreeMode == false && PlayerPrefs.GetInt(myPlayerPrefs.totalUnlockedLevels, 1) < PlayerPrefs.GetInt(myPlayerPrefs.currentLevel, 1) + 1)
            {
                // Once 15 levels are unlocked, the total stays at 15.
                if (PlayerPrefs.GetInt(myPlayerPrefs.totalUnlockedLevels, 1) != 15)
                {
                    PlayerPrefs.SetInt(myPlayerPrefs.totalUnlockedLevels, PlayerPrefs.GetInt(myPlayerPrefs.currentLevel, 1) + 1);
                }
            }

            helperFunctionGameEnd();

            // Level 15 has no next level, so the next button is hidden.
            if (level == 15)
            {
                nextButton.SetActive(false);
            }
            
            gameCompleteDialogue.SetActive(true);

            if (isAudio == true)
            {
                levelCompSound.Play();
            }
            
            //check for removeAds IAP
            if (PlayerPrefs.GetInt(myPlayerPrefs.removeAds, 0) == 0)
            {
                if (myGameConstants.adCountLevelEnd % 2 == 0)
                {
                    Invoke("showAds", 0.25f);
                }

                myGameConstants.adCountLevelEnd++;
            }

        }
    }

    private void showAds()
    {
        ConsoliPELDERIXUtills.showAd(2);


        myGameConstants.countAds++;
    }

    ///////////////////////////////////////////// IAP ///////////////////////////////////////////////////

    public void PurchaseSuccessful(string Id)
    {      
        Debug.Log("PurchaseSuccessful => " + Id);

        if (Id.Equals("com.example.app.quickreload"))
        {
            quickReloadSaveData();

            Debug.Log("PurchaseSuccessful => QuickReload");

            ConsoliAds.Instance.LogScreen("In Apps => QuickReload Screen");              
        }
        else if (Id.Equals("com.example.app.doublehealth"))
        {
            doubleHealthSaveData();

            Debug.Log("PurchaseSuccessful => DoubleHealth");

            ConsoliAds.Instance.LogScreen("In Apps => DoubleHealth Screen");                  
        }
    }

    public void handlerIAPItem(string id)
    {
        // Passes this manager as the receiver, so the result comes back through PurchaseSuccessful
        // or PurchaseCanceled.
        PELDERIXInAppPurchases.PurchaseItem(id, this);
    }

    public void quickReloadButtonClicked()
    {
        if (isAudio == true)
        {
            audio.Play();
        }

        handlerIAPItem("com.example.app.quickreload");
    }

    public void doubleHealthButtonClicked()
    {
        if (isAudio == true)
        {
            audio.Play();
        }

        handlerIAPItem("com.example.app.doublehealth");
    }

    private void quickReloadSaveData()
    {
        PlayerPrefs.SetInt(myPlayerPrefs.isQuickReload, 1);

        PlayerPrefs.Save();

        setReloadData();
    }

    /// <summary>
    /// Called both from Awake and right after a purchase, so the button is hidden whether the item
    /// was bought earlier or just now.
    /// </summary>
    private void setReloadData()
    {
        if (PlayerPrefs.GetInt(myPlayerPrefs.isQuickReload, 0) == 1)
        {
            quickReloadButton.SetActive(false);
        }
    }

    private void doubleHealthSaveData()
    {
        PlayerPrefs.SetInt(myPlayerPrefs.isDoubleHealth, 1);

        PlayerPrefs.Save();

        doubleHealthData();
    }

    private void doubleHealthData()
    {       
        if (PlayerPrefs.GetInt(myPlayerPrefs.isDoubleHealth, 0) == 1)
        {
            doubleHealthButton.SetActive(false);
        }
       
    }

    /// <summary>
    /// Has an empty body, so every debugLog call in this class does nothing.
    /// </summary>
    public void debugLog(string str)
    {
    }
}
