/*
 * Drives the player from an on-screen stick, by touch on iPhone and Android and by mouse
 * elsewhere. On mobile, Update rescans all touches each frame, grabbing with the first touch on
 * this object's GUITexture and releasing when that finger ends. With a mouse, a press on the
 * texture grabs and any release lets go. While the stick is held, moveJoyStick clamps it, sets
 * joyDelta and picks speed and clip, and moveHorseWithRotation turns the player and moves it along
 * its own forward axis.
 */
using UnityEngine;

public class PlayerJoyStickMouse : MonoBehaviour
{

    public Transform player;
    public float playerSpeed = 0.5f;
    public float maxJoyDelta = 0.05f;

    public bool isMovingBackWard;
    public GameObject playerObj;
    public GameObject MainCamera;

    Vector3 joystickOrigionalpos;
    Vector3 joyDelta;
    Transform joyTrans;
    public bool isJoyStickTouched;
    float speed = 1f;
    float distanceSpeed;
    public string[] AnimationClipsIdle;
    public string[] AnimationClipsWalk;
    public string jumpAnimation;
    public int animIndex = 1;
    Vector3 TouchPosition;

    CharacterController controller;
    int fingerId;

    private AudioScript mAudioScript;
    void Start()
    {
        joyTrans = transform;
        joystickOrigionalpos = transform.position;
        controller = player.gameObject.GetComponent<CharacterController>();


        // Start overwrites the public clip arrays and jumpAnimation, so Inspector values for them
        // are replaced; walk index 2 here is "walk2".
        AnimationClipsIdle = new string[] { "idle", "idle", "idle" };
        AnimationClipsWalk = new string[] { "walk", "run", "walk2" };
        jumpAnimation = "Jump";

        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
        controller = player.GetComponent<CharacterController>();
    }
    void Update()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            // Clearing the flag each mobile frame means it stays true only while some touch lies
            // on the texture, and the !isJoyStickTouched test lets the first such touch win.
            isJoyStickTouched = false;
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (guiTexture != null)
                {
                    if (guiTexture.HitTest(Input.GetTouch(i).position) && !isJoyStickTouched)
                    {
                        TouchPosition = Input.GetTouch(i).position;
                        isJoyStickTouched = true;
                        fingerId = Input.GetTouch(i).fingerId;

                    }
                }


                // Only the recorded finger ending resets the stick; fingerId -1 after a release
                // matches no touch.
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    if (Input.GetTouch(i).fingerId == fingerId)
                    {
                        isJoyStickTouched = false;
                        joyTrans.position = joystickOrigionalpos;
                        fingerId = -1;
                        runIdleAnim();
                    }
                }
            }

        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (guiTexture != null)
                    if (guiTexture.HitTest(Input.mousePosition))
                    {
                        print("Joystick Touch");
                        isJoyStickTouched = true;
                        // Only the mouse path writes StaticVariables.isTouchPressed; the touch
                        // path leaves it unchanged.
                        StaticVariables.isTouchPressed = true;
                    }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                isJoyStickTouched = false;
                joyTrans.position = joystickOrigionalpos;
                StaticVariables.isTouchPressed = false;
                print("Joystick Touch Not");
                runIdleAnim();
            }
        }

        if (isJoyStickTouched)
        {
            // Leaving the left quarter of the screen drops the stick back to rest. On mobile the
            // grabbing touch is checked, not the emulated mouse.
            float inputX = Input.mousePosition.x;
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            { inputX = TouchPosition.x; }
            if (inputX < Screen.width / 4)
            {
                joyTrans.position = moveJoyStick();
                moveHorseWithRotation();
            }
            else
            {
                isJoyStickTouched = false;
                joyTrans.position = joystickOrigionalpos;

                runIdleAnim();
            }


        }
    }

    Vector3 moveJoyStick()
    {
        float inputX = Input.mousePosition.x / Screen.width;
        float inputY = Input.mousePosition.y / Screen.height;

        // On mobile the stick follows TouchPosition, saved when the grabbing touch hit the
        // texture, rather than the mouse position.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        { inputX = TouchPosition.x / Screen.width; inputY = TouchPosition.y / Screen.height; }

        Vector3 tempPos = Vector3.ClampMagnitude(new Vector3(inputX - joystickOrigionalpos.x, inputY - joystickOrigionalpos.y, 0), maxJoyDelta) + joystickOrigionalpos;
        joyDelta = new Vector3(-1 * (tempPos.y - joystickOrigionalpos.y), 0, tempPos.x - joystickOrigionalpos.x);

        distanceSpeed = Vector3.Distance(tempPos, joystickOrigionalpos);
        if (joyTrans.position.y < 0.11)
        {
            isMovingBackWard = true;
        }
        else
        {
            isMovingBackWard = false;
        }

        // Distances under 0.04, or moving backward, give speed 2 with walk2; 0.04–0.07 gives 1.5
        // with walk, and above 0.07 gives 3 with run.
        if (distanceSpeed < 0.04 || isMovingBackWard)
        {
            speed = 2;
            runWalkAnim(2);
        }
        else if (distanceSpeed >= 0.04 && distanceSpeed <= 0.07)
        {
            speed = 1.5f;
            runWalkAnim(0);
        }
        else if (distanceSpeed > 0.07)
        {
            speed = 3;
            runWalkAnim(1);
        }

        return tempPos;
    }
    /// <summary>
    /// With animIndex starting at 1 the index runs 1, 2, 1, 2, and every entry it reaches is
    /// "idle".
    /// </summary>
    public void runIdleAnim()
    {
        player.animation.Play(AnimationClipsIdle[animIndex]);
        animIndex++;
        if (animIndex > 2)
        {
            animIndex = 1;
        }
    }
    public void runWalkAnim(int animIndexX)
    {
        player.animation.Play(AnimationClipsWalk[animIndexX]);
    }

    /// <summary>
    /// Turning is joyDelta.z * speed * 10 degrees per frame. Backward motion is a fixed 10 units
    /// per second in reverse and ignores playerSpeed and speed. Otherwise the player moves forward
    /// at playerSpeed * speed, e.g. 0.5 * 1.5 = 0.75 units per second.
    /// </summary>
    public void moveHorseWithRotation()
    {
        player.Rotate(player.up * joyDelta.z * speed * 10);

        if (isMovingBackWard)
            controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * 10 * -1));
        else
            controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * playerSpeed * speed));
    }

}
