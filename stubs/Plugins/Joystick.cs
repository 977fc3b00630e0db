// Stand-ins for the touch-joystick library: CNJoystick tells whether its stick is being moved,
// and Controller3DExample is the joystick-driven mover that GameManager switches on and off.
using UnityEngine;

public class CNJoystick : MonoBehaviour
{
    public bool isMoving;
}

public class Controller3DExample : MonoBehaviour
{
}
