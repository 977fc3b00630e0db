// The host's Levels scene: GameManager and all that it reaches, for each of the fifteen levels and
// the free mode. Enemies stand in a line in front of the player (+z), each with his head just above
// his body, civilians to his right (+x), hostages and triggers out of the line of fire.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The levels built as three train cars. Surroundings and LevelEnemies both branch on this
    /// list, and Enemies gives these levels three counts, one per car.
    /// </summary>
    public static readonly int[] TrainLevels = { 4, 10, 11, 12, 13, 15 };
    /// <summary>
    /// Levels that get a hostage. Level 11 puts him in the first car and levels 12 and 15 in the
    /// third. Enemies gives each of those cars two enemies, which Hostage needs because it reads
    /// the car's children 0 and 1.
    /// </summary>
    public static readonly int[] HostageLevels = { 11, 12, 15 };
    /// <summary>
    /// Levels whose enemy counts are summed into the free mode's target count: 2 + 3 + 3 + 3 + 3 +
    /// 3 for levels 1, 2, 3, 5, 8 and 9, plus 1 + 1 + 2 for train level 12, which makes 21.
    /// </summary>
    public static readonly int[] FreeModeEnemyLevels = { 1, 2, 3, 5, 8, 9, 12 };

    /// <summary>The civilians a level lets die before it fails: one fewer than this.</summary>
    public static int Civilians(int level) => level <= 2 ? 4 : level <= 6 ? 3 : level <= 10 ? 2 : 1;

    /// <summary>Enemies per train car; other levels have one group.</summary>
    public static int[] Enemies(int level) =>
        level == 11 ? new[] { 2, 1, 1 } : level == 12 || level == 15 ? new[] { 1, 1, 2 } :
        TrainLevels.Contains(level) ? new[] { 1, 1, 1 } : new[] { level == 1 ? 2 : 3 };

    /// <summary>
    /// HUD objects built once in BuildLevels and handed to every Player call. All sixteen players
    /// (fifteen levels and free mode) therefore share one health fill, one joystick, one scope
    /// material with its textures, and one bullet.
    /// </summary>
    class Hud
    {
        public GameManager manager;
        public Image health;
        public CNJoystick joystick;
        /// <summary>
        /// A single placeholder material that every player's changeSniper receives, alongside the
        /// three textures in scopes.
        /// </summary>
        public Material scope;
        public Texture[] scopes;
        /// <summary>
        /// The inactive bullet object from Bullet(), given to each player's GunHanddle.
        /// </summary>
        public GameObject bullet;
    }

    /// <summary>
    /// Builder for the "Levels" scene, registered in Register. The GameManager comes first because
    /// almost every later object takes it as a handler. The HUD is complete before the level loop,
    /// because Player copies hud.joystick, hud.bullet and hud.scopes at the moment it is called.
    /// </summary>
    static void BuildLevels()
    {
        GameObject managerObject = Make("GameManager");
        // The looping gameplay music sits on the same object as the GameManager.
        Sound(managerObject, "gameplay music").loop = true;
        GameManager gm = managerObject.AddComponent<GameManager>();
        GameObject mapCamera = Make("MapCamera");
        mapCamera.AddComponent<Camera>();
        // The map camera's AudioListener, not its Camera, is what the manager keeps.
        gm.audioSourceMapCamera = mapCamera.AddComponent<AudioListener>();
        // Unparented and inactive; only its Camera component is added.
        gm.slowMotionCamera = Make("SlowMotionCamera", null, false);
        gm.slowMotionCamera.AddComponent<Camera>();

        GameObject sounds = Make("Sounds");
        // Sounds makes children named StartingSound1 and StartingSound2, each with a clip of the
        // same name.
        gm.startingSounds = Sounds("StartingSound", sounds, 2);
        gm.goodShotSounds = Sounds("GoodShotSound", sounds, 2);
        gm.envSounds = Sounds("EnvSound", sounds, 2);
        gm.buttonClickSound = Sound("ButtonClickSound", sounds);
        gm.metalSound = Sound("MetalSound", sounds);
        gm.woodSound = Sound("WoodSound", sounds);
        gm.runSound = Sound("RunSound", sounds);
        gm.walkSound = Sound("WalkSound", sounds);
        gm.alarmSoundLevel1 = Sound("AlarmSoundLevel1", sounds);
        gm.levelCompSound = Sound("LevelCompleteSound", sounds);
        gm.levelFailSound = Sound("LevelFailSound", sounds);

        GameObject canvas = Make("Canvas");
        // One Hud for the whole scene. The scope material is named so it can be told apart from
        // the textures.
        var hud = new Hud { manager = gm, scope = new Material { name = "Scope" } };
        // Textures named sniper1 to sniper3, in the same order as the three guns.
        hud.scopes = Enumerable.Range(1, 3).Select(i => new Texture { name = "sniper" + i }).ToArray();
        // Built before any player, since Player reads hud.bullet.
        hud.bullet = Bullet();
        GameObject fire = Button("FireButton", canvas);
        GameObject zoom = Button("ZoomButton", canvas);
        GameObject pause = Button("PauseButton", canvas);
        // HealthFill is a child of HealthBar, and the fill image is what bulletDetection later
        // receives.
        GameObject healthBar = Picture("HealthBar", canvas).gameObject;
        hud.health = Picture("HealthFill", healthBar);
        GameObject switchGun = Button("SwitchGunButton", canvas);
        GameObject cursorKeys = Make("CursorKeys", canvas);
        // These four buttons are not stored in any field; they exist only under CursorKeys.
        foreach (string b in new[] { "Up", "Down", "Left", "Right" }) Button(b + "Button", cursorKeys);
        GameObject joystick = Picture("Joystick", canvas).gameObject;
        // The joystick must exist here, before the level loop, because every RotatePlayer takes
        // this same reference.
        hud.joystick = joystick.AddComponent<CNJoystick>();
        GameObject reload = Button("ReloadButton", canvas);
        GameObject targets = Picture("Targets", canvas).gameObject;
        Label("TargetsCount", Make("TargetsPanel", targets));
        // Nine controls in a fixed order: fire, zoom, pause, health bar, switch gun, cursor keys,
        // joystick, reload, targets.
        gm.controls = new[] { fire, zoom, pause, healthBar, switchGun, cursorKeys, joystick, reload, targets };
        // Sprite names follow the gun order used in Player and in the menu's shop.
        gm.gunsImages = new[] { "DefaultSniper", "SeekRifle", "Scar20" }.Select(n => new Sprite { name = n }).ToArray();

        GameObject objective = Make("ObjectiveDialogue", canvas, false);
        Text objectiveText = Label("ObjectiveText", objective);
        // The typing sound sits on the objective text's own object, next to its TextAnimation.
        Sound(objectiveText.gameObject, "typing");
        TextAnimation typing = objectiveText.gameObject.AddComponent<TextAnimation>();
        typing.MyText = objectiveText;
        typing.optionText = Label("OptionText", objective);
        typing.controlsDifficulty = Make("ControlsDifficulty", objective, false);
        // Each difficulty label shows its own name, and the same three objects go to the manager.
        gm.difficultyMode = new[] { "Easy", "Medium", "Hard" }.Select(d => Label(d, typing.controlsDifficulty, d).gameObject).ToArray();
        typing.cursorControl = Button("CursorControlButton", objective, false);
        typing.joystickControl = Button("JoystickControlButton", objective, false);
        typing.okButton = Button("OkObjectiveButton", objective, false);
        // One button object is shared by the TextAnimation and the manager; the same holds for the
        // double-health button below.
        typing.reloadButton = gm.quickReloadButton = Button("QuickReloadButton", objective, false);
        typing.doubleHealth = gm.doubleHealthButton = Button("DoubleHealthButton", objective, false);
        typing.gameManagerHandler = gm;
        gm.objectiveDialogue = objective;
        gm.objectiveText = objectiveText.gameObject;

        gm.pauseDialogue = Make("PauseDialogue", canvas, false);
        foreach (string b in new[] { "Resume", "Restart", "Home" }) Button(b + "Button", gm.pauseDialogue);
        gm.gameFailDialogue = Make("GameFailDialogue", canvas, false);
        gm.gameFailText = Label("GameFailText", gm.gameFailDialogue);
        // An inactive child of GameFailText with empty text.
        Label("GameFailHint", gm.gameFailText.gameObject, "", false);
        gm.watchVideoButton = Button("WatchVideoButton", gm.gameFailDialogue);
        Button("RestartFailButton", gm.gameFailDialogue);
        gm.gameCompleteDialogue = Make("GameCompleteDialogue", canvas, false);
        Label("LevelCompleteText", gm.gameCompleteDialogue, "Level Complete!");
        gm.nextButton = Button("NextButton", gm.gameCompleteDialogue);
        // Alpha 0 keeps this label out of the host's look listing, which skips graphics whose
        // alpha is 0.
        Label("HeadshotText", canvas, "Headshot!").color = new Color(1, 1, 1, 0);
        gm.loading = Loading(canvas);

        gm.playerData = Make("PlayerData");
        gm.levelsEnemies = Make("LevelsEnemies");
        gm.surroundingEnvironment = Make("Surroundings");
        GameObject levelTargets = Make("LevelTargets");
        // Every per-level array has fifteen slots, indexed by level - 1.
        gm.player = new GameObject[15];
        gm.gunHanddleArr = new GunHanddle[15];
        gm.FPSCamArr = new Camera[15];
        gm.gunViewArr = new Camera[15];
        gm.levelTargets = new currentLevelTargets[15];
        int freeModeTargets = 0;
        for (int level = 1; level <= 15; level++)
        {
            // Level containers start inactive, so even a player made active below is not active in
            // the hierarchy yet.
            GameObject container = Make("Level" + level, gm.playerData, false);
            // Only the players of levels 1, 2, 3 and 11 are themselves set active.
            bool playerActive = level <= 3 || level == 11;
            GameObject player = gm.player[level - 1] = Player(container, playerActive, hud);
            gm.gunHanddleArr[level - 1] = player.GetComponent<GunHanddle>();
            // Relies on Player's layout: FPSPivot is the player's child 0, and under it the FPS
            // camera is child 0 and the gun-view camera child 1.
            gm.FPSCamArr[level - 1] = player.transform.GetChild(0).GetChild(0).GetComponent<Camera>();
            gm.gunViewArr[level - 1] = player.transform.GetChild(0).GetChild(1).GetComponent<Camera>();
            // Chopper also reads that layout, including GunMeshes as the pivot's child 3.
            Chopper(container, player, level, gm);

            // Surroundings runs before LevelEnemies because train doors take env's car children
            // and triggers take env itself.
            surroundingEnvScript env = Surroundings(level, gm);
            int count = LevelEnemies(level, env, gm, player);
            // The target count is the number of enemies LevelEnemies built: for level 11 that is 2
            // + 1 + 1 = 4.
            gm.levelTargets[level - 1] = Make("Level" + level + "Targets", levelTargets).AddComponent<currentLevelTargets>();
            gm.levelTargets[level - 1].noOfTargets = count;
            if (FreeModeEnemyLevels.Contains(level)) freeModeTargets += count;
        }
        // The free-mode player sits under its own inactive root. It is not stored in the per-level
        // arrays.
        gm.playerDataFreeMode = Make("FreeModePlayerData", null, false);
        Player(gm.playerDataFreeMode, true, hud);
        // Gets the 21 targets summed in the loop.
        gm.activeEnemiesHandler = Make("ActiveEnemies").AddComponent<activeEnemies>();
        gm.activeEnemiesHandler.noOfTargets = freeModeTargets;

        GameObject trainObject = Make("Train");
        openDoor doors = trainObject.AddComponent<openDoor>();
        doors.gameManagerHandler = gm;
        // Each train part is an Animated object: an Animation component on a child of Train.
        doors.trainParent = Animated("TrainParent", trainObject);
        doors.trainImages = Make("TrainImages", trainObject, false);
        doors.level5Door1 = Animated("Level5Door1", trainObject);
        doors.level5Door2 = Animated("Level5Door2", trainObject);
        doors.level6Door = Animated("Level6Door", trainObject);
        doors.level11Door1 = Animated("Level11Door1", trainObject);
        doors.level11Door2 = Animated("Level11Door2", trainObject);
        doors.level14Door1 = Animated("Level14Door1", trainObject);
        doors.level14Door2 = Animated("Level14Door2", trainObject);
    }

    /// <summary>
    /// Make plus an Animation component, used for train parts, gates and the third-person player.
    /// </summary>
    static GameObject Animated(string name, GameObject parent, bool active = true)
    {
        GameObject g = Make(name, parent, active);
        g.AddComponent<Animation>();
        return g;
    }

    /// <summary>A player: child 0 holds the FPS camera, the gun-view camera, the three guns and their meshes.</summary>
    static GameObject Player(GameObject parent, bool active, Hud hud)
    {
        GameObject player = Make("Player", parent, active);
        // The "Player" tag is set on the root object only.
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        Sound(player, "hit");
        // Every player's GunHanddle points to the one shared bullet.
        player.AddComponent<GunHanddle>().bullet = hud.bullet;
        RotatePlayer rotate = player.AddComponent<RotatePlayer>();
        rotate.cnJoyStick = hud.joystick;
        // Every player gets the same rotation speed factor, 0.1.
        rotate.rotationSpeedFactor = 0.1f;
        player.AddComponent<movePlayer>();
        player.AddComponent<Controller3DExample>();
        changeSniper scope = player.AddComponent<changeSniper>();
        scope.mat = hud.scope;
        scope.sniper1 = hud.scopes[0];
        scope.sniper2 = hud.scopes[1];
        scope.sniper3 = hud.scopes[2];

        // FPSPivot is made before any other child, so it is child 0, and it sits 1.6 units up. Its
        // children in order are FPSCamera 0, GunViewCamera 1, Guns 2 and GunMeshes 3.
        GameObject pivot = Make("FPSPivot", player, true, 0, 1.6f, 0);
        GameObject fps = Make("FPSCamera", pivot);
        fps.AddComponent<Camera>();
        fps.AddComponent<changeCrossHair>().gameManagerHandler = hud.manager;
        GameObject view = Make("GunViewCamera", pivot);
        view.AddComponent<Camera>();
        GameObject guns = Make("Guns", pivot);
        // These names also feed the death guns below.
        string[] names = { "DefaultSniper", "SeekRifle", "Scar20" };
        // Magazine sizes 1, 5 and 10. The normal and quick reload times (4/2.5, 5/3.5, 5/3.5) line
        // up by index with the names.
        int[] clips = { 1, 5, 10 };
        float[] reloads = { 4f, 5f, 5f }, quickReloads = { 2.5f, 3.5f, 3.5f };
        GameObject[] gunObjects = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            gunObjects[i] = Make(names[i], guns);
            Sound(gunObjects[i], "shot");
            Gun gun = gunObjects[i].AddComponent<Gun>();
            // Each gun starts with a full clip, since rounds equals clipSize.
            gun.clipSize = gun.rounds = clips[i];
            gun.reloadTime = reloads[i];
            gun.quickReloadTime = quickReloads[i];
        }
        // MoveAround sits on the gun-view camera and receives all three gun objects.
        MoveAround orbit = view.AddComponent<MoveAround>();
        orbit.Guns = gunObjects;
        orbit.target = player;
        GameObject meshes = Make("GunMeshes", pivot);
        // Ten meshes, all disabled. Indices 0 to 6 use MeshRenderer and 7 to 9 use
        // SkinnedMeshRenderer, and Chopper collects all ten by child index.
        for (int i = 0; i < 10; i++)
        {
            Renderer r = i < 7 ? Make("GunMesh" + i, meshes).AddComponent<MeshRenderer>()
                               : (Renderer)Make("GunMesh" + i, meshes).AddComponent<SkinnedMeshRenderer>();
            r.enabled = false;
        }

        bulletDetection hits = player.AddComponent<bulletDetection>();
        hits.gameManagerHandler = hud.manager;
        hits.healthImageFill = hud.health;
        hits.playerFPSMain = pivot;
        // The death objects start inactive as children of the player, after FPSPivot, so they do
        // not disturb child 0.
        hits.playerDeath = Make("PlayerDeath", player, false);
        hits.playerDeathCamera = Make("DeathCamera", player, false);
        hits.bloodFX = Make("BloodFX", player, false);
        hits.pivot = pivot;
        GameObject deathGuns = Make("DeathGuns", player);
        // Inactive objects named DeathDefaultSniper, DeathSeekRifle and DeathScar20.
        hits.guns = names.Select(n => Make("Death" + n, deathGuns, false)).ToArray();
        // Placeholder clips named "bullet hit 1" to "bullet hit 3".
        hits.Sounds = Enumerable.Range(1, 3).Select(i => new AudioClip { name = "bullet hit " + i }).ToArray();
        return player;
    }

    /// <summary>chopperScript on every level's player: level 1's helicopter intro, the others' gun meshes.</summary>
    static void Chopper(GameObject container, GameObject player, int level, GameManager gm)
    {
        // The component and its splineMove go on the level container, which is the player's
        // parent.
        chopperScript chopper = container.AddComponent<chopperScript>();
        SWS.splineMove path = container.AddComponent<SWS.splineMove>();
        Transform pivot = player.transform.GetChild(0);
        chopper.fpc_Player = player;
        chopper.fpcCamera = pivot.GetChild(0).GetComponent<Camera>();
        chopper.gunView = pivot.GetChild(1).GetComponent<Camera>();
        // Takes all ten children of GunMeshes, the pivot's child 3.
        chopper.gunMesh = Enumerable.Range(0, 10).Select(i => pivot.GetChild(3).GetChild(i).gameObject).ToArray();
        chopper.playerControlsHandler = gm;
        // Only level 1 gets the helicopter, the third-person player and a path.
        if (level != 1) return;
        // The first-person and gun-view cameras of level 1 start disabled.
        chopper.fpcCamera.enabled = chopper.gunView.enabled = false;
        // The helicopter sits 8 units up, the third-person parent 5 units up.
        chopper.chopper = Make("Chopper", container, true, 0, 8, 0);
        Make("Rotor", chopper.chopper).AddComponent<chopperWingsRotator>();
        chopper.chopperCamera = Make("ChopperCamera", chopper.chopper);
        chopper.chopperCamera.AddComponent<Camera>();
        chopper.tpc_Parent = Make("ThirdPersonParent", container, true, 0, 5, 0);
        chopper.tpc_Player = Animated("ThirdPersonPlayer", chopper.tpc_Parent);
        GameObject route = Make("Level1Path");
        // Level1Path is a root object with two waypoints, 2 units apart along z.
        path.waypoints = new[] { Make("Waypoint0", route).transform, Make("Waypoint1", route, true, 0, 0, 2).transform };
        path.speed = 1;
    }

    /// <summary>The bullet cam's bullet, as its prefab holds it: child 0 the mesh, 1 its camera, 2 its trail.</summary>
    static GameObject Bullet()
    {
        // The bullet is an inactive root object, with child order set by the three Make calls
        // below.
        GameObject bullet = Make("Bullet", null, false);
        bullet.AddComponent<Rigidbody>();
        Sound(bullet, "bullet");
        bullet.AddComponent<Bullet>();
        Make("BulletMesh", bullet).AddComponent<MeshRenderer>();
        // The camera and the trail start inactive; only the mesh is active.
        Make("BulletCamera", bullet, false).AddComponent<Camera>();
        Make("BulletTrail", bullet, false);
        return bullet;
    }

    /// <summary>
    /// On plain levels, Civilians(level) civilians go directly under env. On train levels they go
    /// into three Car People groups, and only car 1's group starts active. Car 1 gets
    /// Civilians(level) and the other cars one each, with numbering running on: level 4 gives
    /// civilians 1 to 3, then 4, then 5.
    /// </summary>
    static surroundingEnvScript Surroundings(int level, GameManager gm)
    {
        GameObject env = Make("Level" + level + "Surroundings", gm.surroundingEnvironment, false);
        surroundingEnvScript script = env.AddComponent<surroundingEnvScript>();
        script.gameManagerHandler = gm;
        if (!TrainLevels.Contains(level))
        {
            for (int i = 0; i < Civilians(level); i++) Civilian(level, i, env);
            return script;
        }
        int n = 0;
        for (int car = 1; car <= 3; car++)
        {
            // These groups are made first, so they are env's children 0 to 2. LevelEnemies' door
            // loop depends on that order.
            GameObject people = Make("Car" + car + "People", env, car == 1);
            for (int i = 0; i < (car == 1 ? Civilians(level) : 1); i++) Civilian(level, n++, people);
        }
        return script;
    }

    static void Civilian(int level, int index, GameObject parent)
    {
        // Civilians stand 10 units apart along +x, at height 1: index 0 at x = 10, and in the
        // level 4 example civilian 5 at x = 50.
        GameObject c = Make("Civilian" + level + "-" + (index + 1), parent, true, 10 * (index + 1), 1, 0);
        c.tag = "Civilian";
        c.AddComponent<Animator>();
        c.AddComponent<civilianScript>();
        c.AddComponent<DamageManager>();
        c.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
    }

    static GameObject Enemy(string name, GameObject parent, float z)
    {
        // Enemies stand on the z axis at height 1. Their 2-unit-tall box spans local y -1 to 1,
        // and the head's 0.5 box at 1.25 spans 1.0 to 1.5, just above.
        GameObject e = Make(name, parent, true, 0, 1, z);
        e.tag = "Enemy";
        e.AddComponent<Animator>();
        e.AddComponent<DamageManager>();
        e.AddComponent<Enemy_Ralleria>();
        e.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        GameObject head = Make("Head", e, true, 0, 1.25f, 0);
        // The head has its own tag, so a hit on it can be told from a body hit.
        head.tag = "Head";
        head.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        return e;
    }

    /// <summary>
    /// Adds a trigger box centred 20 units below the object it is on.
    /// </summary>
    static BoxCollider Trigger(GameObject g)
    {
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0, -20, 0);
        return box;
    }

    /// <summary>The level's enemies; on train levels in three cars, with the car triggers and the hostage.</summary>
    static int LevelEnemies(int level, surroundingEnvScript env, GameManager gm, GameObject player)
    {
        // One inactive group per level under LevelsEnemies.
        GameObject group = Make("Level" + level + "Enemies", gm.levelsEnemies, false);
        int[] perCar = Enemies(level);
        var enemies = new List<GameObject>();
        if (!TrainLevels.Contains(level))
        {
            // On plain levels the group itself carries the trigger and the detection script that
            // reaches env.
            Trigger(group);
            group.AddComponent<triggerPlayerDetected>().surroundingEnvScriptHandler = env;
            // Enemies stand at z = 10, 20, 30 and so on.
            for (int i = 0; i < perCar[0]; i++) enemies.Add(Enemy("Enemy" + level + "-" + (i + 1), group, 10 * (i + 1)));
            if (level == 3) PathEnemies(enemies, gm, player);
            return enemies.Count;
        }
        var cars = new GameObject[3];
        for (int car = 0; car < 3; car++)
        {
            // Only the first car starts active.
            cars[car] = Make("Car" + (car + 1), group, car == 0);
            for (int i = 0; i < perCar[car]; i++)
                enemies.Add(Enemy("Enemy" + level + "-" + (enemies.Count + 1), cars[car], 10 * (enemies.Count + 1)));
        }
        // Only the first car gets the trigger and triggerPlayerDetectedBoogie.
        Trigger(cars[0]);
        cars[0].AddComponent<triggerPlayerDetectedBoogie>();
        // Level 11's hostage is in car index 0, the others' in car index 2. Each of those cars
        // holds two enemies, which Hostage needs. Levels without a hostage pass null to the doors.
        GameObject hostage = HostageLevels.Contains(level) ? Hostage(level, cars[level == 11 ? 0 : 2], group, env, gm) : null;
        // Doors for cars 2 and 3. Each door opens onto car index car - 1, and onto env's child car
        // - 1, which is Car2People or Car3People. The doors themselves go under env after those
        // groups.
        for (int car = 2; car <= 3; car++)
        {
            GameObject door = Make("boogie" + car + "DoorOpening", env.gameObject);
            Trigger(door);
            trainDoorsHandler doors = door.AddComponent<trainDoorsHandler>();
            doors.gameManagerHandler = gm;
            doors.gates = new[] { Animated("Car" + car + "Gate1", door), Animated("Car" + car + "Gate2", door) };
            doors.nextBoogieEnemies = cars[car - 1];
            doors.nextBoogieEnv = env.transform.GetChild(car - 1).gameObject;
            doors.hostage = hostage;
        }
        return enemies.Count;
    }

    /// <summary>Level 3's enemies walk paths toward the player once alerted; the first one, the fastest, stops the others when he arrives.</summary>
    static void PathEnemies(List<GameObject> enemies, GameManager gm, GameObject player)
    {
        // Each enemy gets a route from where he stands to 3 units nearer the player along -z: an
        // enemy at z 10 walks from 10 to 7. Routes are root objects, so local positions equal
        // world ones.
        foreach (GameObject e in enemies)
        {
            SWS.splineMove move = e.AddComponent<SWS.splineMove>();
            GameObject route = Make(e.name + "Path");
            Vector3 p = e.transform.localPosition;
            move.waypoints = new[] { Make("Waypoint0", route, true, p.x, p.y, p.z).transform, Make("Waypoint1", route, true, p.x, p.y, p.z - 3).transform };
            // The first enemy moves at speed 3 and the rest at speed 1.
            move.speed = e == enemies[0] ? 3 : 1;
            lookAtScriptSplineMove look = e.AddComponent<lookAtScriptSplineMove>();
            look.target = player.transform;
            look.targets = new[] { player.transform };
            e.AddComponent<splineMoveScript>().gameManagerHandler = gm;
        }
        // Only the first enemy gets finishRoute.
        enemies[0].AddComponent<finishRoute>().playerControlsHandler = gm;
    }

    /// <summary>The hostage and the man who holds him: the car's second enemy, a little to the right, behind his partner.</summary>
    static GameObject Hostage(int level, GameObject car, GameObject group, surroundingEnvScript env, GameManager gm)
    {
        // The hostage stands at x -5, z 30, and is set active only on level 11. His group still
        // starts inactive.
        GameObject hostage = Make("Hostage" + level, group, level == 11, -5, 1, 30);
        hostage.tag = "Hostage";
        hostage.AddComponent<Animator>();
        hostage.AddComponent<civilianScript>();
        hostage.AddComponent<DamageManager>();
        for (int i = 0; i < 6; i++) Make("Bone" + i, hostage);
        // Bone5 serves as the spine. The Hips, Chest, Neck and Head chain hangs from its third
        // child, Spine2.
        Transform spine = hostage.transform.GetChild(5);
        for (int i = 0; i < 3; i++) Make("Spine" + i, spine.gameObject);
        GameObject hips = Make("Hips", spine.GetChild(2).gameObject);
        hips.AddComponent<CapsuleCollider>();
        GameObject chest = Make("Chest", hips);
        Make("Neck", chest);
        GameObject head = Make("Head", Make("HeadPivot", chest));
        head.AddComponent<SphereCollider>();
        // One inactive camera per hostage, named with the level.
        GameObject camera = Make("HostageCamera" + level, group, false);
        camera.AddComponent<Camera>();

        // Car child 0 is the partner and child 1 the holder. The holder moves 3 units along +x: on
        // level 11 he ends up at (3, 1, 20), and on levels 12 and 15 at (3, 1, 40).
        GameObject partner = car.transform.GetChild(0).gameObject, holder = car.transform.GetChild(1).gameObject;
        holder.transform.localPosition += new Vector3(3, 0, 0);
        // The two scripts point at each other's side. The holder's is marked as the enemy and
        // points at his partner; the hostage's points at the holder.
        isEnemyDied enemyScript = holder.AddComponent<isEnemyDied>();
        enemyScript.isEnemy = true;
        enemyScript.enemy1 = partner;
        isEnemyDied hostageScript = hostage.AddComponent<isEnemyDied>();
        hostageScript.enemy1 = holder;
        // Both scripts share the manager, env, the hostage and its camera.
        foreach (isEnemyDied s in new[] { enemyScript, hostageScript })
        {
            s.gameManagerHandler = gm;
            s.surroundingEnvScriptHandler = env;
            s.hostage = hostage;
            s.hostageCamera = camera;
        }
        return hostage;
    }
}
