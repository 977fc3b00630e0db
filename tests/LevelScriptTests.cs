/*
 * Runs the level scripts on the levels that Level loads, stepping frames and sending named
 * messages such as GameManager fireButtonClicked. The tests then check animator bools, animation
 * state, enemy yaw, UI text, time scale and which objects show. The helpers look objects up on
 * every call, so they follow each new level a test loads. The bullet tests instead build a small
 * Range scene with a deer, a headshot text and a bullet, kept in static fields for use after
 * loading.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelScriptTests
{
    /// <summary>
    /// Looked up on each access, so after a second Level call it gives that level's GameManager.
    /// </summary>
    static GameManager Game => Script<GameManager>();
    static bool Flag(string name, string parameter) => Get<Animator>(name).GetBool(parameter);
    static bool Playing(string name) => Get<Animation>(name).isPlaying;
    /// <summary>
    /// Euler y in Unity's frame: 0 faces +z and 180 faces -z, the turn the alert tests look for.
    /// </summary>
    static float Yaw(string name) => Find(name).transform.eulerAngles.y;

    [Fact]
    public void HostageHolderShootsTheHostageWhenHisPartnerDiesFirst()
    {
        Level(11, ("Gun3", 1), ("Gun", 3));
        Assert.True(Flag("Civilian11-1", "scared"));
        Assert.True(Flag("Enemy11-1", "Draw"));
        // Within 26 frames, about half a second, the holder's Draw gives way to Fire.
        Run("frames 26");
        Assert.True(Flag("Enemy11-1", "Fire") && !Flag("Enemy11-1", "Draw"));
        Run("GameManager okButtonObjectiveClicked", "GameManager fireButtonClicked", "frames 1");
        Assert.Equal(0.3f, Time.timeScale);
        Assert.True(Shown("HostageCamera11") && Flag("Hostage11", "died") && Flag("Enemy11-2", "Fire"));
        Assert.False(Find("Hostage11").GetComponentsInChildren<Collider>().Any(c => c.enabled));
        // The fail dialog opens between 160 and 170 frames after the shot, and time scale is back
        // at 1 by then.
        Run("frames 160");
        Assert.False(Game.gameFailDialogue.activeSelf);
        Run("frames 10");
        Assert.True(Game.gameFailDialogue.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(myGameConstants.levelFailPublicKilledByEnemyText, Game.gameFailText.text);
        Assert.Equal(myGameConstants.levelFailPublicKilledByEnemyHintText, Get<Text>("GameFailHint").text);
        // A hostage killed by the enemy gives no watch-video option.
        Assert.False(Game.watchVideoButton.activeSelf);
    }

    [Fact]
    public void KillingTheHolderFirstFreesTheHostage()
    {
        Level(11, ("Gun3", 1), ("Gun", 3));
        // The first shot leaves the hostage scared but alive; after the second, with the touch
        // value 85 turned to -85, no fail follows within 60 frames.
        Run("GameManager okButtonObjectiveClicked", "touch 100 100 85 0", "GameManager fireButtonClicked", "frames 1");
        Assert.True(Flag("Hostage11", "scared") && !Flag("Hostage11", "died"));
        Run("touch 100 100 -85 0", "GameManager fireButtonClicked", "frames 60");
        Assert.False(Game.gameFailDialogue.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void OnLevel12TheHolderNeitherAlertsNorDraws()
    {
        Level(12);
        Run("trigger boogie3DoorOpening Player");
        Assert.True(Shown("Hostage12"));
        Assert.False(Flag("Enemy12-3", "Draw") || Flag("Civilian12-1", "scared"));
    }

    [Fact]
    public void OpenDoorPlaysTheTrainOrTheDoorsOfTheLevel()
    {
        Level(4);
        Assert.True(Playing("TrainParent") && Shown("TrainImages") && !Playing("Level5Door1"));
        Level(6);
        Assert.True(Playing("Level6Door") && !Playing("TrainParent"));
        // In survival mode on level 10 both door animations play, while neither the train nor the
        // level 6 door does.
        Level(10, ("isSurvivalMode", 1));
        Assert.True(Playing("Level5Door1") && Playing("Level11Door2") && !Playing("TrainParent") && !Playing("Level6Door"));
    }

    [Fact]
    public void TrainDoorsOpenOnceAndBringUpTheNextCar()
    {
        Level(12);
        Assert.False(Shown("Car2") || Shown("Car2People"));
        Run("trigger boogie2DoorOpening Player");
        Assert.True(Playing("Car2Gate1") && Playing("Car2Gate2") && Shown("Car2") && Shown("Car2People"));
        Assert.True(Flag("Civilian12-2", "scared"));
        Assert.InRange(Yaw("Enemy12-2"), 179.9f, 180.1f);
        Assert.False(Shown("Hostage12"));
        // Stopping Car2Gate1 and entering again leaves it stopped, so the doors open only on the
        // first entry.
        Get<Animation>("Car2Gate1").Stop();
        Run("trigger boogie2DoorOpening Player");
        Assert.False(Playing("Car2Gate1"));
        Run("trigger boogie3DoorOpening Player");
        Assert.True(Shown("Hostage12"));
    }

    [Fact]
    public void OnLevel4OnlyTheSecondAndThirdCarsTurnTheirEnemies()
    {
        Level(4);
        // Renamed to boogie1DoorOpening, the car-2 trigger still shows Car2 and scares the
        // civilian, but Enemy4-2 keeps yaw 0.
        Find("boogie2DoorOpening").name = "boogie1DoorOpening";
        Run("trigger boogie1DoorOpening Player");
        Assert.True(Shown("Car2") && Flag("Civilian4-4", "scared"));
        Assert.InRange(Yaw("Enemy4-2"), -0.1f, 0.1f);
        Run("trigger boogie3DoorOpening Player");
        Assert.InRange(Yaw("Enemy4-3"), 179.9f, 180.1f);
    }

    [Fact]
    public void FreeModeTrainDoorsShowTheHostage()
    {
        Level(1, ("isSurvivalMode", 1));
        Run("trigger boogie2DoorOpening Player");
        Assert.True(Shown("Hostage12"));
    }

    [Fact]
    public void PlayerDetectedAlertsAndTurnsTheEnemiesOnEveryEntry()
    {
        Level(2);
        Run("trigger Level2Enemies Player");
        Assert.True(Flag("Civilian2-1", "scared"));
        Assert.InRange(Yaw("Enemy2-3"), 179.9f, 180.1f);
        // None of the environment sounds plays at once; some play after 51 frames.
        Assert.DoesNotContain(Game.envSounds, s => s.isPlaying);
        Run("frames 51");
        Assert.Contains(Game.envSounds, s => s.isPlaying);
        // Turning the enemy back and entering again turns him again, unlike the boogie trigger
        // below.
        Find("Enemy2-3").transform.eulerAngles = Vector3.zero;
        Run("trigger Level2Enemies Player");
        Assert.InRange(Yaw("Enemy2-3"), 179.9f, 180.1f);
    }

    [Fact]
    public void BoogieDetectionTurnsTheEnemiesOnceUntilReset()
    {
        Level(4);
        Run("trigger Car1 Player");
        Assert.InRange(Yaw("Enemy4-1"), 179.9f, 180.1f);
        Find("Enemy4-1").transform.eulerAngles = Vector3.zero;
        // A second entry without resetPlayerDetected leaves the enemy at yaw 0.
        Run("trigger Car1 Player");
        Assert.InRange(Yaw("Enemy4-1"), -0.1f, 0.1f);
        Run("Car1 resetPlayerDetected", "trigger Car1 Player");
        Assert.InRange(Yaw("Enemy4-1"), 179.9f, 180.1f);
    }

    [Fact]
    public void Level1IntroLowersThePlayerFromTheHelicopter()
    {
        Level(1);
        // In frame totals: rotor speed up by 50 after 10, "Run" by 120, the player parent at
        // height 0.33 by 270, the objective, cameras and gun meshes by 470, and Level1 past z 0.5
        // by 520.
        float speed = Get<chopperWingsRotator>("Rotor").speed;
        Run("frames 10");
        Assert.Equal(speed + 50, Get<chopperWingsRotator>("Rotor").speed);
        Run("frames 110");
        Assert.Equal("Run", Get<Animation>("ThirdPersonPlayer").playing);
        Run("frames 150");
        Assert.Equal(0.33f, Find("ThirdPersonParent").transform.position.y, 3);
        Assert.False(Get<MeshRenderer>("GunMesh0").enabled || Get<Camera>("FPSCamera").enabled || Shown("ObjectiveDialogue"));
        Run("frames 200");
        Assert.True(Shown("ObjectiveDialogue") && !Shown("ThirdPersonPlayer") && !Shown("ChopperCamera"));
        Assert.True(Get<MeshRenderer>("GunMesh0").enabled && Get<SkinnedMeshRenderer>("GunMesh9").enabled);
        Assert.True(Get<Camera>("FPSCamera").enabled && Get<Camera>("GunViewCamera").enabled);
        Run("frames 50");
        Assert.True(Find("Level1").transform.position.z > 0.5f);

        // Level 2 has no such intro: the gun mesh is shown right after loading.
        Level(2);
        Assert.True(Get<MeshRenderer>("GunMesh0").enabled);
    }

    [Fact]
    public void AlertedEnemiesOnPathsWalkOnceAndTheFirstToArriveStopsTheOthers()
    {
        Level(3);
        Run("GameManager okButtonObjectiveClicked", "trigger Level3Enemies Player");
        Assert.True(Get<lookAtScriptSplineMove>("Enemy3-2").lookAt);
        // After 60 frames Enemy3-1 has reached point 1 at z 7 while Enemy3-2 is between z 17 and
        // 20. Sixty more frames leave Enemy3-2 where it was, and a second alert does not move
        // Enemy3-1 off z 7.
        Run("frames 60");
        Assert.Equal(1, Get<SWS.splineMove>("Enemy3-1").currentPoint);
        Assert.Equal(7f, Find("Enemy3-1").transform.position.z, 3);
        float z = Find("Enemy3-2").transform.position.z;
        Assert.True(z < 20 && z > 17);
        Run("frames 60");
        Assert.Equal(z, Find("Enemy3-2").transform.position.z);
        Run("trigger Level3Enemies Player", "frames 1");
        Assert.Equal(7f, Find("Enemy3-1").transform.position.z, 3);

        Level(3);
        // With level set to 5 and the target cleared, an alert sets the first entry of targets as
        // the target again.
        Game.level = 5;
        var look = Get<lookAtScriptSplineMove>("Enemy3-3");
        look.target = null;
        Run("trigger Level3Enemies Player");
        Assert.Equal(look.targets[0], look.target);
    }

    /// <summary>
    /// Set by the Range builder during load; each BulletScene call replaces them.
    /// </summary>
    static GameObject bullet, target, headshot;

    static void BulletScene()
    {
        Fresh();
        SceneManager.Register("Range", () =>
        {
            target = new GameObject("Deer");
            target.transform.position = new Vector3(0, 0, 20);
            target.AddComponent<BoxCollider>();
            headshot = new GameObject("HeadshotText");
            headshot.AddComponent<Text>();
            bullet = new GameObject("Bullet");
            bullet.AddComponent<Rigidbody>();
            var sound = bullet.AddComponent<AudioSource>();
            sound.playOnAwake = false;
            sound.clip = new AudioClip();
            // Children in order: Mesh at 0, BulletCamera at 1, Trail at 2.
            new GameObject("Mesh").AddComponent<MeshRenderer>().transform.SetParent(bullet.transform);
            new GameObject("BulletCamera").AddComponent<Camera>().transform.SetParent(bullet.transform);
            new GameObject("Trail").transform.SetParent(bullet.transform);
            var script = bullet.AddComponent<Bullet>();
            script.cam2 = new GameObject("SecondCamera").AddComponent<Camera>();
            script.cam2.gameObject.SetActive(false);
            // The target is handed to the bullet while the deer is at (0,0,20); only then does the
            // deer move to (10,0,20).
            script.setTargetObject(target);
            target.transform.position = new Vector3(10, 0, 20);
        });
        Run("load Range");
    }

    [Fact]
    public void AKillingHeadShotSendsTheBulletCamOnceALevel()
    {
        Level(2);
        Run("GameManager okButtonObjectiveClicked");
        Text count = Get<Text>("TargetsCount");
        Run("touch 100 100 0 -30", "GameManager fireButtonClicked", "frames 1");
        Bullet shot = Script<Bullet>();
        Assert.True(shot.transform.GetChild(1).gameObject.activeSelf && shot.audio.isPlaying);
        Assert.Equal("1 / 3", count.text);
        Assert.True(Game.goodShotSounds.Any(s => s.isPlaying) && !Shown("FireButton") && !Shown("Guns") && !Game.fpsCamera.enabled);
        Run("frames 40");
        Assert.True(shot.rigidbody.isKinematic && Game.slowMotionCamera.activeSelf && Get<Text>("HeadshotText").color.a == 1);
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "Models/BulletImpacts/Resources/effects/impactBlood(Clone)");
        Assert.Null(GameObject.Find("BulletMesh"));
        Run("frames 35");
        Assert.True(Shown("FireButton") && Shown("Guns") && Game.fpsCamera.enabled && Game.gunView.enabled);
        // Assert.False on a GameObject uses Unity's bool conversion, false once the object is
        // destroyed: here the slow-motion camera, and after 150 more frames the bullet.
        Assert.False(Game.slowMotionCamera);
        Run("frames 150");
        Assert.False(shot);

        // A second hit raises the count to 2 / 3 but makes no Bullet and leaves the fire button
        // shown, so the bullet cam runs once a level.
        Run("touch 100 100 0 10", "GameManager fireButtonClicked", "frames 1");
        Assert.Equal("2 / 3", count.text);
        Assert.True(Script<Bullet>() == null && Shown("FireButton"));
    }

    [Fact]
    public void BulletStopsAtADeerColliderItTouches()
    {
        BulletScene();
        target.tag = "DeerCollider";
        // showCamera comes first; after a hit on a DeerCollider-tagged collider the rigidbody is
        // kinematic.
        bullet.SendMessage("showCamera");
        bullet.SendMessage("OnCollisionEnter", new Collision(target.GetComponent<Collider>()));
        Assert.True(bullet.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void SmallBulletScriptsMoveBreakAndRemember()
    {
        BulletScene();
        var player = new GameObject("Player_Pistols") { tag = "Player" };
        player.transform.position = new Vector3(0, 0, 10);
        player.AddComponent<BoxCollider>();
        var shot = new GameObject("Shot");
        shot.AddComponent<bulletMovement>().speed = 50;
        shot.AddComponent<collisionDetection>();
        Run("frames 5");
        // 5 frames at speed 50 move the shot 5 along z, 1 per frame, with no turn.
        Assert.Equal(5f, shot.transform.position.z, 3);
        Assert.Equal(0f, shot.transform.eulerAngles.y, 3);
        // A hit on the Player-tagged object leaves the shot alive after a frame; a hit on the deer
        // destroys it.
        shot.SendMessage("OnCollisionEnter", new Collision(player.GetComponent<Collider>()));
        Run("frames 1");
        Assert.True(shot);
        shot.SendMessage("OnCollisionEnter", new Collision(target.GetComponent<Collider>()));
        Run("frames 1");
        Assert.False(shot);

        var pane = new GameObject("Pane").AddComponent<glassHit>();
        pane.glass1 = new GameObject("Glass");
        pane.glassAnim = new GameObject("Shattering");
        pane.glassAnim.SetActive(false);
        pane.OnHit();
        Assert.True(!pane.glass1.activeSelf && pane.glassAnim.activeSelf);

        var info = pane.gameObject.AddComponent<DamageInfo>();
        info.storeInfo(40, "Head");
        info.storeInfo(10, "Body");
        // The second storeInfo replaces the first, so damage 10 and type Body are kept.
        Assert.Equal((10, "Body"), (info.damage, info.damageType));
    }
}
