// The host's scenes, built as the editor's scene files would hold them: the objects named as the
// scripts find them, the project's scripts attached, their Inspector fields set, and blank
// placeholders for art and sounds. Only the objects and fields that the scripts use.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Maps each scene name to its builder. The host loads "Menu" by name; "Levels" is built
    /// whenever that name is loaded.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("Menu", BuildMenu);
        SceneManager.Register("Levels", BuildLevels);
    }

    /// <summary>
    /// Sets the parent before the local position, so x, y and z are relative to the parent, or
    /// world coordinates for a root. Activation comes last. A child made active under an inactive
    /// parent stays inactive in the hierarchy until that parent is turned on.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// A button is an Image plus a Button on one object, with an optional inactive start.
    /// </summary>
    static GameObject Button(string name, GameObject parent, bool active = true)
    {
        GameObject g = Make(name, parent, active);
        g.AddComponent<Image>();
        g.AddComponent<Button>();
        return g;
    }

    /// <summary>
    /// Text defaults to empty, and the Text component is returned rather than its object.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text t = Make(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Picture(string name, GameObject parent, bool active = true) => Make(name, parent, active).AddComponent<Image>();

    /// <summary>
    /// Sources never play on awake. Each gets a new, empty AudioClip whose name serves as its
    /// label.
    /// </summary>
    static AudioSource Sound(GameObject g, string clip)
    {
        AudioSource s = g.AddComponent<AudioSource>();
        s.playOnAwake = false;
        s.clip = new AudioClip { name = clip };
        return s;
    }

    /// <summary>
    /// Makes a child named after the sound and gives it a clip of the same name.
    /// </summary>
    static AudioSource Sound(string name, GameObject parent) => Sound(Make(name, parent), name);

    /// <summary>
    /// Names run from name1 to nameN.
    /// </summary>
    static AudioSource[] Sounds(string name, GameObject parent, int n) =>
        Enumerable.Range(1, n).Select(i => Sound(name + i, parent)).ToArray();

    /// <summary>
    /// Both scenes build their loading screen here, inactive, with its script and label.
    /// </summary>
    static GameObject Loading(GameObject canvas)
    {
        GameObject loading = Make("Loading", canvas, false);
        loading.AddComponent<loadingScript>();
        Label("LoadingText", loading, "Loading...");
        return loading;
    }

    /// <summary>
    /// Builder for the "Menu" scene. The dialogues are built first, then the three managers receive
    /// references to them.
    /// </summary>
    static void BuildMenu()
    {
        GameObject camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        // The camera holds two sources: its own, kept as audioSourceMainCamera, and the looping
        // MenuMusic child.
        AudioSource cameraSource = Sound(camera, "camera");
        AudioSource music = Sound("MenuMusic", camera);
        music.loop = true;

        GameObject canvas = Make("Canvas");
        GameObject main = Make("MainMenu", canvas);
        // These buttons are not kept in any field; they live only under MainMenu.
        foreach (string b in new[] { "Play", "Shop", "Settings", "AboutUs", "More", "FeedBack" }) Button(b + "Button", main);
        GameObject removeAds = Button("RemoveAdsButton", main);

        GameObject modes = Make("ModeSelection", canvas, false);
        foreach (string b in new[] { "Career", "Survival", "BackFromModes" }) Button(b + "Button", modes);
        GameObject menuButtons = Make("MenuButtons", canvas, false);
        Button("BackFromMenuButton", menuButtons);

        // Level selection goes to both MenuManager and TrainMovement, as LevelSelection and
        // careerModeData.
        GameObject levelSelection = Make("LevelSelection", canvas, false);
        for (int i = 1; i <= 15; i++) Button("Level" + i + "Button", levelSelection);
        GameObject locks = Make("Locks", levelSelection);
        // Fifteen locks under one parent; TrainMovement receives only the parent.
        for (int i = 1; i <= 15; i++) Picture("Lock" + i, locks);
        GameObject unlockAllLevels = Button("UnlockAllLevelsButton", levelSelection);
        GameObject backFromLevels = Button("BackFromLevelSelectionButton", levelSelection);

        GameObject settings = Make("SettingsDialogue", canvas, false);
        GameObject soundToggle = Button("SoundToggle", settings);
        // The fill image and the knob both hang under SoundToggle. The knob goes to the menu as
        // its cursor.
        Image fill = Picture("AudioFill", soundToggle);
        GameObject knob = Make("Knob", soundToggle);
        Button("CursorKeysButton", settings);
        Image cursorImage = Picture("CursorKeysSelected", settings);
        Button("JoystickButton", settings);
        Image joystickImage = Picture("JoystickSelected", settings);
        GameObject[] difficulty = new[] { "Easy", "Medium", "Hard" }.Select(d => Label(d, settings, d).gameObject).ToArray();
        Button("CloseSettingsButton", settings);

        GameObject about = Make("AboutUsDialogue", canvas, false);
        foreach (string b in new[] { "Facebook", "Twitter", "GPlus", "Youtube", "MoreGames", "TrainSniper", "PoliceBus", "CityHeli", "ArmyTank", "CloseAboutUs" })
            Button(b + "Button", about);
        // aboutUsScript gets an empty array of other dialogues.
        about.AddComponent<aboutUsScript>().otherDilogues = new GameObject[0];

        GameObject rateUs = Make("RateUsDialog", canvas, false);
        Label("RateUsText", rateUs, "Enjoying the game? Rate us!");
        Button("RateButton", rateUs);
        Button("NotNowButton", rateUs);

        GameObject shop = Make("Shop", canvas, false);
        // The shop background and gun models are inactive root objects, outside the canvas.
        GameObject shopBackground = Make("ShopBackground", null, false);
        GameObject guns = Make("Guns", null, false);
        string[] gunNames = { "DefaultSniper", "SeekRifle", "Scar20" };
        // These reload labels match the 4, 5 and 5 second reload times that Player gives the guns.
        string[] reloadTimes = { "4 Sec", "5 Sec", "5 Sec" };
        GameObject[] infos = new GameObject[3], models = new GameObject[3];
        Text[] reloadTexts = new Text[3];
        // Each gun gets an info object under the shop and a model under Guns, both indexed in the
        // same gun order.
        for (int i = 0; i < 3; i++)
        {
            infos[i] = Make(gunNames[i], shop);
            Label(gunNames[i] + "Name", infos[i], gunNames[i]);
            reloadTexts[i] = Label(gunNames[i] + "Reload", infos[i], reloadTimes[i]);
            models[i] = Make("Gun" + gunNames[i], guns);
            models[i].AddComponent<MeshRenderer>();
        }
        Text coins = Label("Coins", shop);
        Text cost = Label("Cost", shop);
        GameObject buy = Button("BuyButton", shop);
        GameObject select = Button("SelectButton", shop);
        GameObject next = Button("NextButton", shop);
        GameObject previous = Button("PreviousButton", shop);
        GameObject watchVideo = Button("WatchVideoButton", shop);
        GameObject watchVideo2 = Button("WatchVideoButton2", shop);
        GameObject unlockAllGuns = Button("UnlockAllGunsButton", shop);
        Button("BackFromShopButton", shop);
        GameObject buyDialogue = Make("BuyDialogue", canvas, false);
        Label("BuyText", buyDialogue, "Not enough coins. Buy this gun for");
        Text buyCost = Label("BuyCost", buyDialogue);
        Button("BuyYesButton", buyDialogue);
        Button("BuyNoButton", buyDialogue);
        GameObject purchased = Make("GunPurchasedDialogue", canvas, false);
        Label("PurchasedText", purchased, "Gun purchased!");
        Button("OkPurchasedButton", purchased);
        GameObject shopRateUs = Make("ShopRateUsDialogue", canvas, false);
        Button("OkRateUsButton", shopRateUs);
        GameObject loading = Loading(canvas);

        GameObject managerObject = Make("MenuManager");
        // Each of the three manager objects carries its own click source.
        Sound(managerObject, "click");
        MenuManager menu = managerObject.AddComponent<MenuManager>();
        menu.MainMenu = main;
        menu.LevelSelection = levelSelection;
        menu.Shop = shop;
        menu.ShopBackground = shopBackground;
        menu.Guns = guns;
        menu.mainMenuSound = music;
        menu.removeAdsButton = removeAds;
        menu.rateUsDialog = rateUs;
        menu.audioSourceMainCamera = cameraSource;
        menu.settingsDialogue = settings;
        menu.audioFill = fill.gameObject;
        menu.cursor = knob;
        menu.cursorImage = cursorImage;
        menu.joystickImage = joystickImage;
        menu.difficultyMode = difficulty;
        menu.aboutUsDialogue = about;
        menu.levelSelectionModeData = modes;

        GameObject trainObject = Make("TrainMovement");
        Sound(trainObject, "click");
        TrainMovement train = trainObject.AddComponent<TrainMovement>();
        menu.TrainMovementHandler = train;
        train.mainmenuButtons = menuButtons;
        train.careerModeData = levelSelection;
        train.levelSelectionModeData = modes;
        train.BackButton = backFromLevels;
        train.unlockAllLevelButton = unlockAllLevels;
        train.locks = locks;

        GameObject shopObject = Make("ShopManager");
        Sound(shopObject, "click");
        ShopManager s = shopObject.AddComponent<ShopManager>();
        s.DefaultSniper = infos[0];
        s.SeekRifle = infos[1];
        s.Scar20 = infos[2];
        s.GunDefaultSniper = models[0];
        s.GunSeekRifle = models[1];
        s.GunScar20 = models[2];
        s.FireSound = Sound("FireSound", shopObject);
        // The shop keeps the Button component here, but the other buttons as game objects.
        s.Buy = buy.GetComponent<Button>();
        s.BuyDialogue = buyDialogue;
        s.GunPurchasedDialogue = purchased;
        s.RateUsDialogue = shopRateUs;
        s.NextButton = next;
        s.PreviousButton = previous;
        s.SelectButton = select;
        s.Coins = coins;
        s.Cost = cost;
        s.BuyCost = buyCost;
        s.watchVideoButton = watchVideo;
        s.watchVideoButton2 = watchVideo2;
        s.unlockAllButton = unlockAllGuns;
        s.loading = loading;
        // Coin prices by gun index: the default sniper costs 0, the others 1500 and 3000.
        s.gunCostCoins = new[] { 0, 1500, 3000 };
        // In-app prices by the same index, with an empty string for the default sniper.
        s.gunCostInApps = new[] { "", "$0.99", "$1.99" };
        s.reloadText = reloadTexts;
        // The shop, its background and the gun models, as one array.
        s.shopItems = new[] { shop, shopBackground, guns };
    }
}
