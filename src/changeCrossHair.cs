using UnityEngine;

public class changeCrossHair : MonoBehaviour {

	public GameManager gameManagerHandler;
	public float DetectorLength = 20000f;

	void Update ()
	{
		// With z of 0 the point lies on the camera's own plane at screen center, and the ray
		// starts there.
		Vector3 position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, 0) );// get the 3D position of the screen center

		// RaycastAll does not order its hits, so an enemy hit anywhere along the ray sets the
		// enemy crosshair and ends the search, and other hits alone set it to normal.
		RaycastHit[] hits = Physics.RaycastAll(position, transform.forward, DetectorLength);
			foreach (RaycastHit hit in hits)
			{
				// With no hits, the crosshair index keeps its previous value.
				if(hit.collider)
				{
					if (hit.collider.tag=="Enemy" || hit.collider.tag=="Head")
					{
						// Child 2 of the parent holds the guns, and gunSelected counts from 1,
						// hence the minus one.
						transform.parent.GetChild(2).GetChild(gameManagerHandler.gunSelected - 1).GetComponent<Gun>().crossHairIndex = 1;
						break;
					} else	{
						transform.parent.GetChild(2).GetChild(gameManagerHandler.gunSelected - 1).GetComponent<Gun>().crossHairIndex=0;

					}
				}
			}
	
	}


}
