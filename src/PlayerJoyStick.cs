/*
 * Drives the player from an on-screen stick while the game is not paused. Update grabs the first
 * touch that hits this object's GUITexture and remembers its fingerId. While the stick is held,
 * moveJoyStick clamps it toward that touch, stores the offset in joyDelta and picks speed and
 * clip, then moveHorseWithRotation turns and moves the player's CharacterController from joyDelta.
 * Lifting every finger, or dragging past the left quarter, returns the stick to its start and
 * plays an idle clip.
 */
using UnityEngine;

public class PlayerJoyStick : MonoBehaviour
{
    public Transform player;
    public float playerSpeed = 0.5f;
    public float maxJoyDelta = 0.05f;
    private int touchToWatch = -1;
    public GameObject MainCamera;

    bool isMovingBackWard;

    Vector3 joystickOrigionalpos;
    Vector3 joyDelta;
    Transform joyTrans;
    public bool isJoyStickTouched;
    float speed = 1f;
    float distanceSpeed;
    string[] AnimationClipsIdle;
    string[] AnimationClipsWalk;
    int animIndex = 2;
    CharacterController controller;
    public bool isWallAppear;
    private AudioScript mAudioScript;

    void Start()
    {

        // These four clip names must exist in the player's Animation component; each plays at 1.5
        // times normal speed.
        player.animation["run"].speed = 1.5f;
        player.animation["Run 2"].speed = 1.5f;
        player.animation["walk"].speed = 1.5f;
        player.animation["walk2"].speed = 1.5f;

        joyTrans = transform;
        joystickOrigionalpos = transform.position;
        controller = player.gameObject.GetComponent<CharacterController>();
        // Every idle entry is "idle"; walk indices 0 and 2 play "walk" and index 1 plays "run".
        AnimationClipsIdle = new string[] { "idle", "idle", "idle" };
        AnimationClipsWalk = new string[] { "walk", "run", "walk" };
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
        controller = player.GetComponent<CharacterController>();
    }
    void Update()
    {
        if (!StaticVariables.game_Pause)
        {
            // The first touch that hits the stick texture is captured. Its fingerId is kept in
            // touchToWatch, since its index shifts when an earlier finger lifts.
            if (Input.touchCount > 0 && !isJoyStickTouched)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (guiTexture != null)
                    {
                        if (guiTexture.HitTest(Input.GetTouch(i).position))
                        {
                            isJoyStickTouched = true;
                            StaticVariables.isTouchPressed = true;
                            touchToWatch = Input.GetTouch(i).fingerId;
                            break;
                        }
                    }
                }
            }
            else if (Input.touchCount == 0 && isJoyStickTouched)
            {
                // Releasing all fingers also clears isTouchPressed and resets touchToWatch to -1,
                // which no fingerId matches.
                isJoyStickTouched = false;
                StaticVariables.isTouchPressed = false;
                joyTrans.position = joystickOrigionalpos;
                touchToWatch = -1;
                runIdleAnim();
            }
            if (isJoyStickTouched && Input.touchCount > 0)
            {

                // The check uses the watched touch. Once it is outside the left quarter (x < 270 on
                // a 1080 px screen fails), the stick snaps back and the idle clip plays.
                if (watchedTouch().position.x < Screen.width / 4)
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
    }
    Vector3 moveJoyStick()
    {
        Vector2 touchPosition = watchedTouch().position;
        float inputX = touchPosition.x / Screen.width;
        float inputY = touchPosition.y / Screen.height;

        // The touch becomes 0–1 screen fractions, the units of the stick's start position, and the
        // offset is clamped to maxJoyDelta: at 0.05, a touch 0.2 right of the start moves the
        // stick only 0.05.
        Vector3 tempPos = Vector3.ClampMagnitude(new Vector3(inputX - joystickOrigionalpos.x, inputY - joystickOrigionalpos.y, 0), maxJoyDelta) + joystickOrigionalpos;
        joyDelta = new Vector3(-1 * (tempPos.y - joystickOrigionalpos.y), 0, tempPos.x - joystickOrigionalpos.x);

        distanceSpeed = Vector3.Distance(tempPos, joystickOrigionalpos);
        // This reads the stick's y from before this frame's move and compares it with the absolute
        // height 0.11, not with an offset from the start.
        if (joyTrans.position.y < 0.11)
        {
            isMovingBackWard = true;
        }
        else
        {
            isMovingBackWard = false;
        }
        // Distances under 0.04, or moving backward, give speed 3 with clip 2; 0.04–0.07 gives
        // speed 2 with walk, and above 0.07 gives speed 3 with run. With the default maxJoyDelta
        // of 0.05 the distance stays at most 0.05.
        if (distanceSpeed < 0.04 || isMovingBackWard)
        {
            speed = 3;
            runWalkAnim(2);
        }
        else if (distanceSpeed >= 0.04 && distanceSpeed <= 0.07)
        {
            speed = 2;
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
    /// The touch that holds the stick, or touch 0 once that finger is gone.
    /// </summary>
    Touch watchedTouch()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).fingerId == touchToWatch)
            {
                return Input.GetTouch(i);
            }
        }
        return Input.GetTouch(0);
    }
    /// <summary>
    /// Starting at 2, the index runs 2, 1, 2, 1 and never returns to 0.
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
    /// Turning is joyDelta.z * speed * 15 degrees per frame, not scaled by time: 0.03 at speed 2
    /// turns 0.9 degrees. Pushing the stick up makes joyDelta.x negative, and the * -1 turns that
    /// into forward movement.
    /// </summary>
    public void moveHorseWithRotation()
    {
        player.Rotate(player.up * joyDelta.z * speed * 15);
        controller.Move((player.forward * joyDelta.x - player.right * joyDelta.z) * playerSpeed * Time.deltaTime * -1 * speed * 10);
    }
}
