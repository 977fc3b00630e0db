/*
 * Turns this object's local pitch and yaw from touch drags inside dragArea. enableTouch is set
 * once two touches appear, and this class never clears it. After that, a single touch rotates only
 * while cnJoyStick.isMoving is false, and with two touches each one inside the area rotates on its
 * own.
 */
using UnityEngine;

public class RotatePlayer : MonoBehaviour
{
    public CNJoystick cnJoyStick;
    public float rotationSpeedFactor;
    public bool enableTouch;
    /// <summary>
    /// Width / 1.175 is about 85% of the screen, e.g. 1634 of 1920 px, read in Start. Touches on
    /// the right strip never rotate.
    /// </summary>
    Rect dragArea;

    void OnGUI() { }
    void Start()
    {
        dragArea = new Rect(0f, 0f, Screen.width / 1.175f, Screen.height);
    }
    void Update()
    {

        if (Input.touchCount == 2)
        {
            enableTouch = true;
        }
        if (Input.touchCount == 1 && enableTouch)
        {
            if (dragArea.Contains(Input.GetTouch(0).position))
            {
                if (!cnJoyStick.isMoving)
                {
                    // Vertical drag changes pitch (x) and horizontal drag changes yaw (y): a delta
                    // of (10, -4) px at factor 0.2 adds 2 degrees of yaw and -0.8 of pitch.
                    float xTouch = Input.GetTouch(0).deltaPosition.y * rotationSpeedFactor;
                    float yTouch = Input.GetTouch(0).deltaPosition.x * rotationSpeedFactor;
                    transform.localEulerAngles = new Vector3(transform.localEulerAngles.x + xTouch, transform.localEulerAngles.y + yTouch, transform.localEulerAngles.z);
                }
            }
        }

        // Both touches add their rotation in the same frame, and the joystick's isMoving check is
        // not applied here.
        if (Input.touchCount == 2 && enableTouch)
        {
            if (dragArea.Contains(Input.GetTouch(1).position))
            {
                float xTouch1 = Input.GetTouch(1).deltaPosition.y * rotationSpeedFactor;
                float yTouch1 = Input.GetTouch(1).deltaPosition.x * rotationSpeedFactor;
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x + xTouch1, transform.localEulerAngles.y + yTouch1, transform.localEulerAngles.z);

            }

            if (dragArea.Contains(Input.GetTouch(0).position))
            {
                float xTouch2 = Input.GetTouch(0).deltaPosition.y * rotationSpeedFactor;
                float yTouch2 = Input.GetTouch(0).deltaPosition.x * rotationSpeedFactor;
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x + xTouch2, transform.localEulerAngles.y + yTouch2, transform.localEulerAngles.z);

            }

        }

    }
}
