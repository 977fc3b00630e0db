/*
 * Runs the scripts that no host scene carries by loading an empty scene and building the objects
 * each script expects, then driving them with input, frames or direct calls. Reflection fills the
 * audio script's clip fields and calls each image effect's private render method. The joystick
 * helper builds a shared player-and-stick scene and uses dynamic to set the player on either
 * joystick type. Several tests change global state (time scale, platform, static flags), and the
 * tests that do so restore the time scale and the platform before finishing.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

/// <summary>The scripts that no host scene carries, each on an object as a scene would hold it.</summary>
public class OtherTests
{
    /// <summary>
    /// Creates a new GameObject with the given name and adds one component of type T to it.
    /// </summary>
    static T Make<T>(string name = "Object") where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Clears state with Fresh, then loads an empty scene registered under the name Empty, so each
    /// test starts from no objects.
    /// </summary>
    static void Empty()
    {
        Fresh();
        SceneManager.Register("Empty", () => { });
        Run("load Empty");
    }

    [Fact]
    public void AudioScriptPlaysTheClipOfEachCode()
    {
        Empty();
        // Every public AudioClip field is filled by reflection, each given a clip named after its
        // field, so Source can look a source up by field name.
        var clips = typeof(AudioScript).GetFields().Where(f => f.FieldType == typeof(AudioClip)).ToList();
        var sound = new GameObject("HudCamera");
        // The object is kept inactive until the clips are assigned, so the script finds them
        // filled when the object becomes active.
        sound.SetActive(false);
        var script = sound.AddComponent<AudioScript>();
        foreach (FieldInfo f in clips) f.SetValue(script, new AudioClip { name = f.Name });
        sound.SetActive(true);
        AudioSource Source(string clip) => sound.GetComponents<AudioSource>().Single(s => s.clip.name == clip);
        // Seventeen sources are expected. Source uses Single, so a clip name that is duplicated or
        // missing fails the test.
        Assert.Equal(17, sound.GetComponents<AudioSource>().Length);
        Assert.True(Source("bgMusic").loop && Source("bgMusic").playOnAwake && !Source("eatingClip").playOnAwake);

        // With sounds disabled, play calls start nothing, but code -2 still stops the background
        // music.
        StaticVariables.soundsEnabled = false;
        script.playMusic(0);
        script.playButtonClickSound();
        Assert.False(Source("tigerAttackClip").isPlaying || Source("buttonClick").isPlaying);
        Source("bgMusic").Play();
        script.playMusic(-2);
        Assert.False(Source("bgMusic").isPlaying);

        StaticVariables.soundsEnabled = true;
        // The pairs of code and clip that playMusic is expected to start. Each clip is checked as
        // silent before its code is played.
        var codes = new (int, string)[] { (-1, "bgMusic"), (0, "tigerAttackClip"), (1, "CrocodileAttackClip"), (2, "eatingClip"),
            (3, "LevelCompleteClip"), (4, "LevelFailClip"), (5, "tigerDeathClip"), (6, "smallAttackClip"), (7, "runClip"),
            (8, "waterSplashClip"), (9, "crashClip"), (11, "HowlingClip"), (12, "DeerDeathClip"), (13, "ElephantClip"), (14, "HorseDeathClip"), (15, "ZebraDeathClip") };
        foreach (var (code, clip) in codes)
        {
            Assert.False(Source(clip).isPlaying);
            script.playMusic(code);
            Assert.True(Source(clip).isPlaying, clip);
        }
        script.playButtonClickSound();
        Assert.True(Source("buttonClick").isPlaying);
        // Stopping the walking sound also stops the tiger attack clip.
        script.stopWalkingSound();
        Assert.False(Source("runClip").isPlaying || Source("tigerAttackClip").isPlaying);
    }

    [Fact]
    public void StaticVariablesResetPutsTheValuesBack()
    {
        StaticVariables.mHealth = 5;
        StaticVariables.timeFloat = 1;
        StaticVariables.NoofAnimalsDied = 3;
        StaticVariables.game_Pause = StaticVariables.TigerAttack = StaticVariables.isDeathAppear = true;
        // The reset restores mHealth to 100, timeFloat to 60 and the death count to 0, and clears
        // all three flags.
        StaticVariables.resetValues();
        Assert.Equal((100f, 60f, 0), (StaticVariables.mHealth, StaticVariables.timeFloat, StaticVariables.NoofAnimalsDied));
        Assert.False(StaticVariables.game_Pause || StaticVariables.TigerAttack || StaticVariables.isDeathAppear);
    }

    [Fact]
    public void UtilGamesMapsAn800By480LayoutToTheScreen()
    {
        Empty();
        // The checks assume a 1280 × 720 screen against an 800 × 480 layout: 400 × 1280 / 800 =
        // 640 and 240 × 720 / 480 = 360.
        Assert.Equal(640f, UtilGames.getX(400), 3);
        Assert.Equal(360f, UtilGames.getY(240), 3);
        Assert.Equal(UtilGames.getX(123), UtilGames.percX(123), 3);
        Assert.Equal(UtilGames.getY(45), UtilGames.percY(45), 3);
        // getVector3 scales x by (480 / 800) × (1280 / 720) and leaves y and z as they are.
        Assert.Equal(new Vector3(0.6f * 1280 / 720, 2, 3), UtilGames.getVector3(new Vector3(1, 2, 3)));
        // The x factor that makeMultiresObject applies to a transform's scale and position: 640 /
        // 960 × 1280 / 720, about 1.185.
        float factor = 640f / 960f * 1280 / 720;
        Transform t = new GameObject("Panel").transform;
        t.localScale = new Vector3(1, 2, 1);
        t.localPosition = new Vector3(3, 4, 5);
        Assert.Equal(2 * 960f / 640f * 1280 / 720, UtilGames.getMultiObjectY(t), 3);
        UtilGames.makeMultiresObject(t);
        Assert.Equal(new Vector3(factor, 2, 1), t.localScale);
        Assert.Equal(new Vector3(3 * factor, 4, 5), t.localPosition);
        Assert.Equal(factor * factor, UtilGames.getMultiObjectX(t), 3);
        Assert.Equal(2 * factor, UtilGames.getMultiObjPosX(2), 3);
        // The back key reads as pressed only in the frame it was pressed, so one frame later it
        // reads false.
        Input.PressKey(KeyCode.Escape);
        Assert.True(new UtilGames().isBackKeyPressed());
        Run("frames 1");
        Assert.False(new UtilGames().isBackKeyPressed());
        Assert.Equal(Application.internetReachability != NetworkReachability.NotReachable, UtilGames.isInternetConnected());
    }

    [Fact]
    public void MultiresolutionObjectRescalesItsInset()
    {
        Empty();
        var texture = Make<GUITexture>();
        // The inset is scaled 1280 / 800 on x and width and 720 / 480 on y and height. It is
        // compared as text, so that float rounding does not fail an exact Rect match.
        texture.pixelInset = new Rect(400, 240, 80, 48);
        texture.gameObject.AddComponent<MultiresolutionObject>();
        Run("frames 1");
        Assert.Equal(new Rect(640, 360, 128, 72).ToString(), texture.pixelInset.ToString());
    }

    /// <summary>
    /// OnRenderImage is non-public, so it is found and invoked through reflection.
    /// </summary>
    static void Render(MonoBehaviour effect, RenderTexture source, RenderTexture destination) =>
        effect.GetType().GetMethod("OnRenderImage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(effect, new object[] { source, destination });

    [Fact]
    public void ImageEffectsBlitThroughTheirMaterial()
    {
        Empty();
        var source = new RenderTexture();
        var destination = new RenderTexture();
        var sepia = Make<SepiaToneEffect>();
        sepia.shader = Shader.Find("Hidden/Sepiatone Effect");
        Render(sepia, source, destination);
        Assert.Same(source, destination.blitSource);
        Assert.Equal("Hidden/Sepiatone Effect", destination.blitMaterial.shader.name);

        var twirl = Make<TwirlEffect>();
        twirl.angle = 30;
        twirl.center = new Vector2(0.25f, 0.75f);
        // The twirl passes its angle and its centre to the material, and the last two components
        // of _CenterRadius hold 0.3.
        Render(twirl, source, destination);
        Assert.Equal(30f, destination.blitMaterial.GetFloat("_Angle"));
        Vector4 v = destination.blitMaterial.GetVector("_CenterRadius");
        Assert.Equal((0.25f, 0.75f, 0.3f, 0.3f), (v.x, v.y, v.z, v.w));

        // Without any settings, the vortex reports radius 0.4 and angle 50.
        Render(Make<VortexEffect>(), source, destination);
        Assert.Equal(0.4f, destination.blitMaterial.GetVector("_CenterRadius").z);
        Assert.Equal(50f, destination.blitMaterial.GetFloat("_Angle"));
    }

    [Fact]
    public void AccelerometerReadsTheTilt()
    {
        Empty();
        var meter = Make<Accelerometer>();
        // A tilt of (3, 4, 0) gives an x reading of 3 / 5 = 0.6, which is also logged.
        Input.acceleration = new Vector3(3, 4, 0);
        Assert.Contains("0.6", Run("frames 2"));
        Assert.Equal(0.6f, meter.xInputValue, 3);
    }

    [Fact]
    public void RotatingAroundFollowsTheFingerThenCoastsDown()
    {
        Empty();
        var orbit = Make<RotatingArroundOrig>();
        orbit.target = new GameObject("Target");
        orbit.transform.position = new Vector3(0, 0, -10);
        orbit.MinRotationSpeed = 20;
        // A touch beginning with a 100-pixel x delta gives a touchXDistance of 200 and moves the
        // camera to negative x.
        Input.SetTouches(new Touch { phase = TouchPhase.Began, deltaPosition = new Vector2(100, 0) });
        Run("frames 1");
        Assert.Equal(0.025f, Time.timeScale);
        Assert.Equal(200f, orbit.touchXDistance);
        Assert.True(orbit.transform.position.x < 0);
        // The time scale rises from 0.025 to 0.1 on the next frame, and the turn speed starts near
        // 190.
        Run("frames 1");
        Assert.Equal(0.1f, Time.timeScale);
        Assert.InRange(orbit.RotationSpeed, 189.9f, 190f);
        // After 30 frames the speed has coasted down to MinRotationSpeed and stays there. The
        // global time scale is reset so later tests run normally.
        Run("frames 30");
        Assert.Equal(20f, orbit.RotationSpeed);
        Time.timeScale = 1;
    }

    [Fact]
    public void BulletAnimationBlurCameraGoesOnAndOff()
    {
        Empty();
        var script = Make<BulletAnimationScript>();
        script.blurCam = Make<Camera>("Blur");
        Run("Object startBlur");
        Assert.True(script.blurCam.gameObject.activeSelf);
        Run("Object stopBlur");
        Assert.False(script.blurCam.gameObject.activeSelf);
    }

    [Fact]
    public void SamplePurchaseIsUnpaidAndRestoreRefreshesTheStore()
    {
        Empty();
        Make<PELDERIXInAppSample>();
        // The sample's purchase is cancelled without being consumed, and restore asks the store to
        // refresh its items.
        string log = Run("Object buttonClick", "Object restorePurchases");
        Assert.Contains("removeads -> PurchaseCanceled", log);
        Assert.DoesNotContain("Consumed", log);
        Assert.Contains("Store: refresh market items", log);
    }

    static (Transform player, GUITexture stick) JoystickScene<T>() where T : MonoBehaviour
    {
        Empty();
        Make<AudioScript>("HudCamera");
        var player = new GameObject("Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<Animation>();
        var stick = Make<GUITexture>("Stick");
        // The stick sits at viewport (0.1, 0.2) with its inset centred on that point; 0.2 is the
        // rest height the tests expect it to snap back to.
        stick.transform.position = new Vector3(0.1f, 0.2f, 0);
        stick.pixelInset = new Rect(-40, -40, 80, 80);
        // dynamic lets the same line set player on either joystick type without a shared base
        // type.
        dynamic joystick = stick.gameObject.AddComponent<T>();
        joystick.player = player.transform;
        Run("frames 1");
        return (player.transform, stick);
    }

    [Fact]
    public void TouchJoystickMovesThePlayerAndSnapsBackOutsideTheLeftQuarter()
    {
        var (player, stick) = JoystickScene<PlayerJoyStick>();
        // Ten frames of holding a touch at (128, 180) move the player 0.1 along z and raise the
        // stick to y = 0.25. The walk animation plays, and Run 2's speed is set to 1.5.
        for (int i = 0; i < 10; i++)
        {
            Input.SetTouches(new Touch { position = new Vector2(128, 180) });
            Run("frames 1");
        }
        Assert.Equal(0.1f, player.position.z, 3);
        Assert.Equal(0.25f, stick.transform.position.y, 3);
        Assert.Equal("walk", player.GetComponent<Animation>().playing);
        Assert.Equal(1.5f, player.GetComponent<Animation>()["Run 2"].speed);
        // A touch at x = 800 counts as outside the stick's region: the stick snaps back to 0.2,
        // the player idles and the stick is released.
        Input.SetTouches(new Touch { position = new Vector2(800, 180) });
        Run("frames 1");
        Assert.Equal(0.2f, stick.transform.position.y, 3);
        Assert.Equal("idle", player.GetComponent<Animation>().playing);
        Assert.False(stick.GetComponent<PlayerJoyStick>().isJoyStickTouched);

        // A second finger held on the stick keeps it touched even while the first finger lands
        // elsewhere.
        Touch held = new Touch { fingerId = 1, position = new Vector2(128, 180) };
        Input.SetTouches(new Touch { position = new Vector2(100, 600) }, held);
        Run("frames 1");
        Input.SetTouches(held);
        Run("frames 1");
        Input.SetTouches(new Touch { position = new Vector2(900, 600) }, held);
        Run("frames 1");
        Assert.True(stick.GetComponent<PlayerJoyStick>().isJoyStickTouched);
        Assert.Equal(0.25f, stick.transform.position.y, 3);
    }

    [Fact]
    public void MouseJoystickMovesThePlayerWhileTheButtonIsHeld()
    {
        var (player, stick) = JoystickScene<PlayerJoyStickMouse>();
        // The mouse path holds the stick only while button 0 is down, and it mirrors that state in
        // StaticVariables.isTouchPressed.
        Input.mousePosition = new Vector3(128, 180, 0);
        Input.SetMouseButton(0, true);
        Run("frames 10");
        Assert.True(player.position.z > 0);
        Assert.Equal(0.25f, stick.transform.position.y, 3);
        Assert.True(StaticVariables.isTouchPressed);
        Input.SetMouseButton(0, false);
        Run("frames 1");
        Assert.Equal(0.2f, stick.transform.position.y, 3);
        Assert.False(StaticVariables.isTouchPressed);
        Assert.Equal("idle", player.GetComponent<Animation>().playing);

        // On Android the mouse script reads touches instead, so the stick follows the second
        // finger even though the mouse points elsewhere. The finally block puts the platform back
        // for later tests.
        Application.platform = RuntimePlatform.Android;
        try
        {
            Input.mousePosition = new Vector3(900, 600, 0);
            Input.SetTouches(new Touch { position = new Vector2(900, 600) }, new Touch { fingerId = 1, position = new Vector2(128, 180) });
            Run("frames 1");
            Assert.True(stick.GetComponent<PlayerJoyStickMouse>().isJoyStickTouched);
            Assert.Equal(0.25f, stick.transform.position.y, 3);
        }
        finally { Application.platform = RuntimePlatform.LinuxPlayer; }
    }
}
