/*
 * Checks the chase-level scripts: each test registers a builder with SceneManager that lays out
 * named objects, loads it through Run, then drives triggers, frame steps and button messages and
 * asserts on cameras, sounds, animations, active flags and PlayerPrefs. The builder, the helpers
 * and the assertions share objects through one static name map that Add fills and O reads. Chase
 * calls Fresh and clears that map before each registration, so a test may build several levels in
 * turn. The assembly attribute runs tests one at a time, which this static map needs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The chase scenes are not built by the host: each test lays out the objects its script finds.</summary>
public class ChaseTests
{
    /// <summary>
    /// Filled only by Add; O throws KeyNotFoundException for a name never added, and adding a name
    /// again replaces the earlier object.
    /// </summary>
    static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    static GameObject O(string name) => objects[name];
    /// <summary>
    /// These read the component's enabled flag, not whether it renders or plays; playback is
    /// checked with isPlaying where a test needs it.
    /// </summary>
    static bool Camera(string name) => O(name).GetComponent<Camera>().enabled;
    static bool Sound(string name) => O(name).GetComponent<AudioSource>().enabled;

    /// <summary>
    /// The parent is set before SetActive, and the object is stored under its name whether or not
    /// it starts active, so hidden objects stay reachable through O.
    /// </summary>
    static GameObject Add(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return objects[name] = g;
    }

    /// <summary>A chase scene with the objects that the chase scripts find by name, far apart.</summary>
    static void Chase(string level, System.Action more = null)
    {
        Fresh();
        objects.Clear();
        SceneManager.Register(level, () =>
        {
            // All cameras start disabled, so an enabled camera in an assertion shows that a script
            // switched it on.
            foreach (string c in new[] { "culpCamera", "culpCamera2", "culpCamera 2", "culpCamera 3", "culpCamera 8", "culpCamera 9",
                                         "culpCamerafail", "Level 6 Start", "level 3 start camera", "Level 7 Bomb", "Level 10 Bomb" })
                Add(c).AddComponent<Camera>().enabled = false;
            foreach (string s in new[] { "GP", "Level Complete", "level fail", "Bomb Explosion", "Bomb Timer sound", "people hurting", "Gun Fire" })
            {
                var source = Add(s).AddComponent<AudioSource>();
                source.clip = new AudioClip();
                // Only GP and Bomb Timer sound start enabled; every other sound must be enabled by
                // a script before Sound reports true.
                source.enabled = s == "GP" || s == "Bomb Timer sound";
            }
            var controls = new[] { Add("Controls"), Add("Hints") };
            Add("Gameplay Script").AddComponent<GameplayScript>().controls = controls;
            Add("coneRenderer").AddComponent<MeshRenderer>();
            Add("dog").AddComponent<Animation>().Play("run");
            Add("Player").tag = "Player";
            Add("PlayerBody", O("Player")).AddComponent<CapsuleCollider>();
            Add("Runner").tag = "Runner";
            O("Runner").AddComponent<Animator>();
            O("Runner").AddComponent<SWS.splineMove>();
            O("Runner").AddComponent<CapsuleCollider>();
            // Distinct positions (Runner at x 20, LevelComplete at z -50, Prisoner_02-2 at x 50)
            // let a look-at target or a position reached be told apart.
            O("Runner").transform.position = new Vector3(20, 0, 0);
            Add("LevelComplete").transform.position = new Vector3(0, 0, -50);
            Add("Prisoner_02-2").transform.position = new Vector3(50, 0, 0);
            Add("Runner Arrow").AddComponent<TargetLookAt>();
            more?.Invoke();
        });
        Run("load " + level);
    }

    /// <summary>
    /// Adds the culprit with a TackleDown wired to the dog and to a hidden LevelCompPanel, plus a
    /// detection eye holding coneRenderer, and returns the culprit for Metro's GameFail.
    /// </summary>
    static GameObject Culprit()
    {
        GameObject culprit = Add("Culprit");
        culprit.AddComponent<SWS.splineMove>();
        culprit.AddComponent<Animator>();
        var tackle = culprit.AddComponent<TackleDown>();
        tackle.dog = O("dog");
        tackle.levelComp = Add("LevelCompPanel", null, false);
        Add("LeftEye - crim").AddComponent<Detection_Script>().detection = O("coneRenderer");
        // The eye sits 100 below the origin here; the guard test moves it to y -5, which with the
        // player at the origin gives a sighting.
        O("LeftEye - crim").transform.position = new Vector3(0, -100, 0);
        return culprit;
    }

    /// <summary>
    /// Each row gives the level, the camera expected on, the Animator bool set on the culprit and
    /// the LevelUnlocked value saved, always one above the level number, e.g. Level08 saves 9.
    /// </summary>
    [Theory]
    [InlineData("Level01", "culpCamera", "caught", 2)]
    [InlineData("Level02", "culpCamera 3", "caught_gun", 3)]
    [InlineData("Level04", "culpCamera 8", "caught", 5)]
    [InlineData("Level05", "culpCamera 2", "caught", 6)]
    [InlineData("Level06", "culpCamera", "caught", 7)]
    [InlineData("Level08", "culpCamera2", "caught", 9)]
    [InlineData("Level09", "culpCamera 9", "caught", 10)]
    [InlineData("Level11", "culpCamera 3", "caught_gun", 12)]
    [InlineData("Level12", "culpCamera", "caught", 13)]
    [InlineData("Level14", "culpCamera2", "caught", 15)]
    [InlineData("Level15", "culpCamera 8", "caught", 16)]
    [InlineData("Level17", "culpCamera 2", "caught", 18)]
    public void ReachingTheCulpritCatchesHim(string level, string camera, string catchFlag, int unlocked)
    {
        Chase(level, () => Culprit());
        string log = Run("trigger Culprit PlayerBody");
        Assert.False(O("dog").GetComponent<Animation>().IsPlaying("run"));
        Assert.Equal("attack", O("dog").GetComponent<Animation>().playing);
        Assert.True(Camera(camera) && !Sound("GP") && Sound("Level Complete"));
        Assert.Contains("Ads: show ad at place 2", log);
        Assert.False(O("Controls").activeSelf || O("Hints").activeSelf);
        Assert.True(O("Culprit").GetComponent<Animator>().GetBool(catchFlag));
        Assert.Equal(unlocked, PlayerPrefs.GetInt("LevelUnlocked"));
        Assert.True(O("LevelCompPanel").activeSelf);
        // A second catch with 20 already saved leaves 20, so the saved value is not lowered to the
        // row's number.
        PlayerPrefs.SetInt("LevelUnlocked", 20);
        Run("trigger Culprit PlayerBody");
        Assert.Equal(20, PlayerPrefs.GetInt("LevelUnlocked"));
        // Only the caught_gun rows, Level02 and Level11, switch off the cone renderer and the
        // detection script; the other rows leave both on.
        bool guarded = catchFlag == "caught_gun";
        Assert.Equal(guarded, !O("coneRenderer").GetComponent<MeshRenderer>().enabled);
        Assert.Equal(guarded, !O("LeftEye - crim").GetComponent<Detection_Script>().enabled);
    }

    /// <summary>
    /// Level03 is not among the rows above. Here the catch shows no panel or camera, and
    /// LevelUnlocked stays at GetInt's default of 0.
    /// </summary>
    [Fact]
    public void ACulpritReachedInAnUnnamedLevelIsNotCaught()
    {
        Chase("Level03", () => Culprit());
        Run("trigger Culprit PlayerBody");
        Assert.False(O("LevelCompPanel").activeSelf || Camera("culpCamera"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelUnlocked"));
    }

    /// <summary>
    /// Adds a disabled metro animator, a GameFail wired to it and to a hidden FailDialog, and a new
    /// culprit whose path runs first to LevelComplete at (0,0,-50), then to Prisoner_02-2.
    /// </summary>
    static void Metro()
    {
        var metro = Add("Metro").AddComponent<Animator>();
        metro.enabled = false;
        var fail = Add("Gamefail").AddComponent<GameFail>();
        fail.metro = O("Metro");
        fail.failDailog = Add("FailDialog", null, false);
        fail.culprit = Culprit();
        O("Culprit").GetComponent<SWS.splineMove>().waypoints = new[] { O("LevelComplete").transform, O("Prisoner_02-2").transform };
    }

    [Fact]
    public void TheRunnerReachingTheMetroLosesHim()
    {
        Chase("Level04", Metro);
        string log = Run("trigger Gamefail Runner");
        Assert.True(O("Metro").GetComponent<Animator>().enabled && Camera("culpCamerafail"));
        Assert.True(!Sound("GP") && Sound("level fail") && O("FailDialog").activeSelf && !O("Controls").activeSelf);
        Assert.Contains("Ads: show ad at place 2", log);

        // A second scene in the same test: on Level07 the runner reaching the metro leaves
        // FailDialog hidden.
        Chase("Level07", Metro);
        Run("trigger Gamefail Runner");
        Assert.False(O("FailDialog").activeSelf);
    }

    [Fact]
    public void TheCulpritStopsWhenTheRunnerLeaves()
    {
        Chase("Level03", Metro);
        O("Culprit").GetComponent<SWS.splineMove>().StartMove();
        // OnTriggerExit is sent straight to GameFail rather than through a Run command.
        O("Gamefail").SendMessage("OnTriggerExit", O("Runner").GetComponent<Collider>());
        Run("frames 10");
        // After 10 frames the culprit is at the first waypoint's position (0,0,-50), not on the
        // way to Prisoner_02-2 at (50,0,0).
        Assert.Equal(new Vector3(0, 0, -50), O("Culprit").transform.position);
    }

    [Theory]
    [InlineData("Level02")]
    [InlineData("Level07")]
    [InlineData("Level10")]
    [InlineData("Level11")]
    public void TheGuardSeeingThePlayerFailsTheLevelOnceOnTheNextFrame(string level)
    {
        // The build puts the player at y 100, out of the eye's view at y -5; moving him to the
        // origin before the first frame makes the sighting.
        Chase(level, () =>
        {
            Metro();
            Add("Prisoner_01").AddComponent<SWS.splineMove>();
            O("Prisoner_01").AddComponent<Animator>();
            O("Prisoner_01").AddComponent<TackleDown>();
            O("LeftEye - crim").transform.position = new Vector3(0, -5, 0);
            O("Player").transform.position = new Vector3(0, 100, 0);
        });
        O("Player").transform.position = Vector3.zero;
        Run("frames 1");
        Assert.True(!O("Prisoner_01").GetComponent<TackleDown>().enabled && !O("Prisoner_01").GetComponent<Animator>().enabled);
        Assert.True(Camera("Level 6 Start") && Sound("Gun Fire") && !O("FailDialog").activeSelf);
        Assert.Equal(Color.red, O("coneRenderer").GetComponent<MeshRenderer>().material.color);
        // The player leaves the view before the second frame, yet the dialog opens then, so the
        // fail follows the earlier sighting; two more frames log no second ad.
        O("Player").transform.position = new Vector3(0, 100, 0);
        string log = Run("frames 1");
        Assert.True(O("FailDialog").activeSelf && !O("Controls").activeSelf && !Sound("GP") && Sound("level fail"));
        Assert.Contains("Ads: show ad at place 2", log);
        Assert.DoesNotContain("Ads: show ad", Run("frames 2"));
        if (level == "Level07" || level == "Level10") Assert.True(Sound("Bomb Explosion"));
        if (level == "Level07") Assert.False(O("Gun Fire").GetComponent<AudioSource>().isPlaying);
        if (level == "Level10") Assert.False(O("Bomb Timer sound").GetComponent<AudioSource>().isPlaying);
        // On Level02 and Level11 the people-hurting sound starts with the fail and is off again
        // within 100 frames.
        if (level == "Level02" || level == "Level11")
        {
            Assert.True(Sound("people hurting") && !O("coneRenderer").GetComponent<MeshRenderer>().enabled);
            Run("frames 100");
            Assert.False(Sound("people hurting"));
        }
    }

    /// <summary>
    /// Sets the dog's Smell clip to length 2 and hides the bag, OK button and level-complete
    /// trigger, then enters BagTrigger with PlayerBody right after loading.
    /// </summary>
    static void Sniff(string level)
    {
        Chase(level, () =>
        {
            var sniff = Add("BagTrigger").AddComponent<DuffleBagSniff>();
            sniff.dog = O("dog");
            O("dog").GetComponent<Animation>()["Smell"].length = 2;
            sniff.dogDuffle = Add("Bag", null, false);
            sniff.objReturn = Add("OkButton", null, false);
            sniff.levelComplete = Add("LevelCompleteTrigger", null, false);
        });
        Run("trigger BagTrigger PlayerBody");
    }

    [Fact]
    public void TheDogSniffsOutTheBagAndOkCompletesTheLevel()
    {
        Sniff("Level03");
        Assert.True(Camera("Level 7 Bomb") && !O("Controls").activeSelf);
        Assert.Equal("Smell", O("dog").GetComponent<Animation>().playing);
        // Frame 99 is still inside the 2-second smell and frame 101 is past it, so the bag shows
        // at 100 frames, the rate these tests count with: 50 frames a second.
        Run("frames 99");
        Assert.False(O("Bag").activeSelf);
        Run("frames 2");
        Assert.True(O("Bag").activeSelf && O("OkButton").activeSelf);
        Run("BagTrigger okPressed");
        Assert.False(Camera("Level 7 Bomb") || O("OkButton").activeSelf || O("BagTrigger").activeSelf);
        Assert.True(O("LevelCompleteTrigger").activeSelf && O("Controls").activeSelf);
        Assert.Equal(O("LevelComplete").transform, O("Runner Arrow").GetComponent<TargetLookAt>().target);

        // Level13 uses the Level 10 Bomb camera, which OK switches off, and leaves the arrow's
        // target null. Level16 opens on the level 3 start camera, and Level08 keeps the controls
        // on.
        Sniff("Level13");
        Run("frames 101", "BagTrigger okPressed");
        Assert.True(O("LevelCompleteTrigger").activeSelf && !Camera("Level 10 Bomb"));
        Assert.Null(O("Runner Arrow").GetComponent<TargetLookAt>().target);

        Sniff("Level16");
        Assert.True(Camera("level 3 start camera"));
        Sniff("Level08");
        Assert.True(O("Controls").activeSelf);
    }

    [Fact]
    public void TheRunnerRidesToTheNextStation()
    {
        Chase("Level09", () =>
        {
            var station = Add("Station").AddComponent<SimulateToNextStation>();
            station.dog = O("dog");
            station.Runner = O("Runner");
            station.metro = Add("Metro");
            station.metro.AddComponent<Animator>().enabled = false;
            station.insideRunner = Add("InsideRunner", null, false);
            station.secObj = Add("StationOk", null, false);
            station.runner2 = Add("Runner2", null, false);
        });
        Run("trigger Station Runner");
        Assert.True(O("Metro").GetComponent<Animator>().enabled && Camera("culpCamerafail") && O("StationOk").activeSelf);
        Assert.True(!O("Runner").activeSelf && O("InsideRunner").activeSelf && !O("Controls").activeSelf);
        Assert.True(O("Runner").GetComponent<Animator>().GetBool("idled"));
        Assert.Equal("idle", O("dog").GetComponent<Animation>().playing);
        // OK restores the controls and points the arrow at Prisoner_02-2, which Chase placed at
        // (50,0,0).
        Run("Station okPressed");
        Assert.True(!Camera("culpCamerafail") && !O("StationOk").activeSelf && O("Controls").activeSelf && O("Runner2").activeSelf);
        Assert.Equal(O("Prisoner_02-2").transform, O("Runner Arrow").GetComponent<TargetLookAt>().target);
    }

    [Fact]
    public void BigDoorOpensForARunnerOrThePlayerAndClosesWhenHeLeaves()
    {
        Chase("Level03", () => Add("BigDoor").AddComponent<Animator>());
        var door = Add("DoorTrigger").AddComponent<DoorAnimationTrigger>();
        door.bigDoor = O("BigDoor");
        Animator animator = O("BigDoor").GetComponent<Animator>();
        Run("trigger DoorTrigger Runner");
        Assert.True(animator.GetBool("OpenDoor") && !animator.GetBool("CloseDoor"));
        // Exit and stay are sent straight to the trigger: exit flips the bools to closed and a
        // later stay opens again. Both the Runner tag and the Player body count.
        door.SendMessage("OnTriggerExit", O("PlayerBody").GetComponent<Collider>());
        Assert.True(!animator.GetBool("OpenDoor") && animator.GetBool("CloseDoor"));
        door.SendMessage("OnTriggerStay", O("PlayerBody").GetComponent<Collider>());
        Assert.True(animator.GetBool("OpenDoor"));
    }

    [Fact]
    public void TheRunTriggerWalksTheRunnerThenSpeedsHimUp()
    {
        Chase("Level05", () =>
        {
            Add("RunTrigger").AddComponent<RunTrigger>();
            Add("Runner2").tag = "Runner";
            O("Runner2").AddComponent<Animator>();
            O("Runner2").AddComponent<SWS.splineMove>();
            O("Runner2").AddComponent<CapsuleCollider>();
        });
        float Speed(string runner) => O(runner).GetComponent<SWS.splineMove>().speed;
        // Runner enters at frame 0 and Runner2 50 frames later, and both walk at once.
        Run("trigger RunTrigger Runner", "frames 50", "trigger RunTrigger Runner2");
        Assert.True(O("Runner").GetComponent<Animator>().GetBool("walkBool") && O("Runner2").GetComponent<Animator>().GetBool("walkBool"));
        // Runner reaches 6.5 between frames 99 and 101 after his entry. Runner2, entered at frame
        // 50, is not yet at it 51 frames later and is at it by 101, so each runner speeds up 100
        // frames after his own entry.
        Run("frames 49");
        Assert.NotEqual(6.5f, Speed("Runner"));
        Run("frames 2");
        Assert.True(Speed("Runner") == 6.5f && Speed("Runner2") != 6.5f);
        Run("frames 50");
        Assert.Equal(6.5f, Speed("Runner2"));
    }

    [Theory]
    [InlineData("Level01", "Level1Hint")]
    [InlineData("Level10", "Level10Hint")]
    public void TutorialHintShowsForTwoSeconds(string level, string hint)
    {
        Chase(level, () =>
        {
            var tutorial = Add("Tutorial").AddComponent<TutorialTextScript>();
            tutorial.level1 = Add("Level1Hint", null, false);
            tutorial.level10 = Add("Level10Hint", null, false);
        });
        // Both hints start hidden; after loading only the level's own hint shows, and it hides
        // again within 100 frames, two seconds at the rate above.
        Assert.True(O(hint).activeSelf);
        Assert.False(O(hint == "Level1Hint" ? "Level10Hint" : "Level1Hint").activeSelf);
        Run("frames 100");
        Assert.False(O(hint).activeSelf);
    }

    [Fact]
    public void LookAtScriptsFaceTheirTargets()
    {
        Chase("Level02", () =>
        {
            Add("culprit level 2").transform.position = new Vector3(10, 0, 0);
            Add("Culprit").transform.position = new Vector3(-10, 0, 0);
            Add("Guard").AddComponent<SimpleLookAt>();
            Add("Cop").AddComponent<CulpritLookAt>();
            Add("Cop2").AddComponent<CulpritLookAt1>();
        });
        O("Runner Arrow").GetComponent<TargetLookAt>().newTarget(O("LevelComplete").transform);
        Run("frames 1");
        // All four objects stand at the origin: yaw 90 points along +x, where culprit level 2 is;
        // 270 points along -x to Culprit; and 180 points along -z to LevelComplete.
        Assert.Equal(90f, O("Guard").transform.eulerAngles.y, 2);
        Assert.Equal(270f, O("Cop").transform.eulerAngles.y, 2);
        Assert.Equal(270f, O("Cop2").transform.eulerAngles.y, 2);
        Assert.Equal(180f, O("Runner Arrow").transform.eulerAngles.y, 2);
    }

    [Fact]
    public void TheDogBarksOneSecondInEight()
    {
        Chase("Level06", () => { O("dog").AddComponent<AudioSource>().clip = new AudioClip(); O("dog").AddComponent<dogBark>(); });
        // At 50 frames a second, the bark is off at frame 345 (6.9 s), on at 355 (7.1 s) and off
        // again at 405 (8.1 s).
        Run("frames 345");
        Assert.False(Sound("dog"));
        Run("frames 10");
        Assert.True(Sound("dog"));
        Run("frames 50");
        Assert.False(Sound("dog"));
    }

    [Fact]
    public void TrainRespawnLogsWhatLeaves()
    {
        Chase("Level04", () => Add("Respawn").AddComponent<TrainRespawn>());
        // Output captures what the call prints; the name of the object whose collider left must
        // appear in it.
        Assert.Contains("PlayerBody", Output(() => O("Respawn").SendMessage("OnTriggerExit", O("PlayerBody").GetComponent<Collider>())));
    }
}
