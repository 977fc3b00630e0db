/*
 * Orbits this object around target about the world up axis. While a finger is down, each frame's
 * horizontal drag turns it directly and adds to touchXDistance, with time slowed to 0.025. After
 * release, time runs at 0.1 and the summed drag becomes a spin speed. That speed is clamped to
 * ±MaxRotationSpeed and shrinks toward ±MinRotationSpeed, where it keeps spinning.
 */
using UnityEngine;

public class RotatingArroundOrig : MonoBehaviour {

	public float touchSpeed = 2.0f;
	public float RotationSpeed;
	public float MinRotationSpeed;
	public float CarDecrementSpeed = 10;
	public float MaxRotationSpeed = 500;
	public float touchXDistance;

	public GameObject target;

	public Vector2 touchDeltaPosition;
	public Vector2 touchDeltaPositionWindowPercentage;
	public Vector3 pos;


	// Update is called once per frame
	void Update () 
	{


		if(Input.touchCount > 0) 
		{


			Time.timeScale = 0.025f;
			Touch touch = Input.GetTouch(0);			

			print ("Mouse button Down");
			if (touch.phase == TouchPhase.Began)
			{

				touchXDistance = 0;

			} 


			// Get movement of the finger since last frame
			touchDeltaPosition = Input.GetTouch(0).deltaPosition;

			// Dividing by the 1024x768 reference and multiplying back cancel out, so the net delta
			// is deltaPosition times touchSpeed: 20 px with touchSpeed 2 gives 40.
			touchDeltaPositionWindowPercentage.x = ( ( touchDeltaPosition.x *100) / 1024f )/ 100;
			touchDeltaPositionWindowPercentage.y = ((touchDeltaPosition.y * 100) / 768f) / 100;
			
			touchDeltaPosition.x = 1024f *  touchDeltaPositionWindowPercentage.x * touchSpeed;
				
			touchDeltaPosition.y = 768f  * touchDeltaPositionWindowPercentage.y * touchSpeed;

						
						

			pos = transform.position;
			
			touchXDistance += touchDeltaPosition.x;

			transform.RotateAround(target.transform.position, Vector3.up, touchDeltaPosition.x *Time.deltaTime * 10);			

		} else {

			print ("Mouse button Up");

			Time.timeScale = 0.1f;
			bool isMinSpeed = false;

			// A drag total within ±MinRotationSpeed snaps to the minimum with the same sign, and
			// zero counts as positive, so a release never stops the spin.
			if ( touchXDistance <= MinRotationSpeed && touchXDistance >= 0)
			{
				isMinSpeed = true;
				touchXDistance = MinRotationSpeed;
				RotationSpeed = touchXDistance;

				
			} else if ( touchXDistance >= -1 * MinRotationSpeed && touchXDistance < 0)
			{
				isMinSpeed = true;
				touchXDistance = (-1) * MinRotationSpeed;
				RotationSpeed = touchXDistance;
				
			}

			if(!isMinSpeed)
			{
				if(touchXDistance > MaxRotationSpeed)
				{
					touchXDistance = MaxRotationSpeed;
				}
				
				if(touchXDistance < -1 * MaxRotationSpeed)
				{
					touchXDistance = -1 * MaxRotationSpeed;
				}


				
				if(touchXDistance > MinRotationSpeed)
				{		
					
					// Each frame takes away CarDecrementSpeed plus the scaled frame time. Starting
					// from 300 with a step of 10, it falls to just under 290 and reaches
					// MinRotationSpeed after about (300 - Min) / 10 frames.
					touchXDistance -= Time.deltaTime + CarDecrementSpeed;
					
					if(touchXDistance < MinRotationSpeed)
					{
						touchXDistance = MinRotationSpeed;
					}
					
					RotationSpeed = touchXDistance;
				} 
				
				else if(touchXDistance < -1 * MinRotationSpeed)
				{
					
					touchXDistance += Time.deltaTime + CarDecrementSpeed;
					
					if(touchXDistance > -1 * MinRotationSpeed)
					{
						touchXDistance = -1 * MinRotationSpeed;
					}
					
					RotationSpeed = touchXDistance;
					
				}
			}
			
			transform.RotateAround(target.transform.position, Vector3.up, RotationSpeed * Time.deltaTime);			
			
		}
	}
}
