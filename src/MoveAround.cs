/*
 * Orbits this object around target while the first touch drags on screen, turning more slowly as
 * the selected gun zooms in. Start sizes the drag area to the screen and picks the gun from the
 * saved "Gun" preference. Each Update sets rotationSpeed and touchSpeed from that gun's zoom
 * state, zeroes roll and updates TouchRotateArea from touch 0. While TouchRotateArea is set, it
 * turns the touch delta into two RotateAround calls.
 */
using UnityEngine;

public class MoveAround : MonoBehaviour
{
    public float rotationSpeed = 9f;
    public float touchSpeed = 2f;
    public float touchXDistance = 0.0f;
    public float touchYDistance = 0.0f;
    public GameObject[] Guns;
    private GameObject Gun;

    /// <summary>
    /// The rectangle covers the whole screen at the size read in Start, so any touch that begins
    /// inside it starts a drag.
    /// </summary>
    Rect DragArea;

    public GameObject target;
    public Vector2 touchDeltaPosition;
    public Vector2 touchDeltaPositionWindowPercentage;
    public Vector3 pos;
    public float horizontal_Multiple;
    public float vertical_Multiple;

    public bool TouchRotateArea=false;

    void OnGUI() { }

    void Start()
    {
        DragArea = new Rect(0f, 0f, Screen.width, Screen.height);
        // "Gun" defaults to 1, so an unset preference selects Guns[0]; the values 2 and 3 select
        // Guns[1] and Guns[2].
        if (PlayerPrefs.GetInt("Gun",1) == 1)
        {
            Gun = Guns[0];
        }
        else if (PlayerPrefs.GetInt("Gun") == 2)
        {
            Gun = Guns[1];
        }
        else if (PlayerPrefs.GetInt("Gun") == 3)
        {
            Gun = Guns[2];
        }
    }
    void Update()
    {

        // Both speeds are overwritten every frame, so Inspector values do not last: zoom index 3
        // gives 4.5 and 0.1, index 0 gives 6 and 0.6, and no zoom gives 6.5 and 0.8.
        if (Gun.GetComponent<Gun>().IndexZoom == 3 && Gun.GetComponent<Gun>().Zooming)
        {
            rotationSpeed = 4.5f;
            touchSpeed = 0.1f;
        }
        else if (Gun.GetComponent<Gun>().IndexZoom == 2 && Gun.GetComponent<Gun>().Zooming)
        {
            rotationSpeed = 5f;
            touchSpeed = 0.2f;
        }
        else if (Gun.GetComponent<Gun>().IndexZoom == 1 && Gun.GetComponent<Gun>().Zooming)
        {
            rotationSpeed = 5.5f;
            touchSpeed = 0.4f;
        }
        else if (Gun.GetComponent<Gun>().IndexZoom == 0 && Gun.GetComponent<Gun>().Zooming)
        {
            rotationSpeed = 6f;
            touchSpeed = 0.6f;
        }
        else
        {
            rotationSpeed = 6.5f;
            touchSpeed = 0.8f;
        }

        // Roll is cleared at the start of each frame, removing tilt left by the Vector3.back
        // orbit.
        gameObject.transform.eulerAngles=new Vector3(gameObject.transform.eulerAngles.x, gameObject.transform.eulerAngles.y, 0);
        if (Input.touchCount > 0)
        {
            // Only the first touch drives the drag. It starts on Began inside DragArea and stops
            // on Ended or Canceled.
            Touch mainTouch = Input.GetTouch(0);
            if (mainTouch.phase == TouchPhase.Began)
            {
                if (DragArea.Contains(Input.GetTouch(0).position))
                {                    
                    TouchRotateArea=true;
                }
            }
            if (mainTouch.phase == TouchPhase.Ended || mainTouch.phase == TouchPhase.Canceled)
            {
                TouchRotateArea = false;
            }
        }
        Debug.Log("TouchRotateArea = "+TouchRotateArea);
        if (TouchRotateArea)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                this.touchXDistance = 0.0f;
                this.touchYDistance = 0.0f;
            }
            this.touchDeltaPosition = Input.GetTouch(0).deltaPosition;
            // Dividing by the screen size and multiplying back cancels out, so the delta is in
            // effect deltaPosition * touchSpeed: 20 px at 0.8 becomes 16.
            this.touchDeltaPositionWindowPercentage.x = this.touchDeltaPosition.x * 100 / Screen.width / 100;
            this.touchDeltaPositionWindowPercentage.y = this.touchDeltaPosition.y * 100 / Screen.height / 100;

            this.touchDeltaPosition.x = Screen.width * this.touchDeltaPositionWindowPercentage.x * this.touchSpeed;
            this.touchDeltaPosition.y = Screen.height * this.touchDeltaPositionWindowPercentage.y * this.touchSpeed;

            this.pos = transform.position;
            this.touchXDistance = this.touchXDistance + this.touchDeltaPosition.x;

            // Horizontal drag orbits about world up scaled by vertical_Multiple, and vertical drag
            // about Vector3.back scaled by horizontal_Multiple; 16 * 0.02 s * 6.5 * 1 turns 2.08
            // degrees.
            transform.RotateAround(this.target.transform.position, Vector3.up, this.touchDeltaPosition.x * Time.deltaTime * this.rotationSpeed * vertical_Multiple);
            transform.RotateAround(this.target.transform.position, Vector3.back, this.touchDeltaPosition.y * Time.deltaTime * this.rotationSpeed * horizontal_Multiple);
        }
    }

}
