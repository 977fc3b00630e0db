// Stand-in for the Simple Waypoint System plug-in's splineMove: moves its object from waypoint to
// waypoint at its speed, in straight lines, once StartMove is called.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Transform[] waypoints = new Transform[0];
        public float speed = 5;
        public int currentPoint;
        bool moving;

        public void StartMove()
        {
            currentPoint = 0;
            moving = waypoints.Length > 0;
            if (moving) transform.position = waypoints[0].position;
        }

        public void Stop() => moving = false;

        public void ChangeSpeed(float value) => speed = value;

        void Update()
        {
            if (!moving || currentPoint >= waypoints.Length - 1) return;
            Vector3 next = waypoints[currentPoint + 1].position;
            transform.position = Vector3.MoveTowards(transform.position, next, speed * Time.deltaTime);
            if (transform.position == next) currentPoint++;
        }
    }
}
