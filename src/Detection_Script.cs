/*
 * Each frame, casts an 8-unit ray along this object's up axis. If the ray hits anything whose root
 * is tagged Player, the script halts Prisoner_01's path movement, animation and tackling, enables
 * the Level 6 Start camera and the gunfire audio, and calls the level-failed routine.
 */
using UnityEngine;

/// <summary>
/// Detection_ Script.
/// </summary>
public class Detection_Script : MonoBehaviour 
{
	public GameObject detection;
	
	private void Update() 
	{
		Debug.DrawRay(transform.position, transform.up * 8, Color.red);
	
		RaycastHit hit;
		// This runs every frame, so the fail call repeats while the player stays in the ray.
		if (Physics.Raycast(transform.position, transform.up, out hit, 8))  //if a line hits an object within 8 units
		{
			if (hit.transform.root.tag == "Player")
			{
				print("player found");
			detection.renderer.material.color = Color.red;
				
					GameObject.Find("Prisoner_01").GetComponent<SWS.splineMove>().Stop();
					GameObject.Find("Prisoner_01").GetComponent<Animator> ().enabled = false;
					GameObject.Find("Prisoner_01").GetComponent<TackleDown> ().enabled = false;
				
				GameObject.Find("Level 6 Start").GetComponent<Camera>().enabled = true;
				GameObject.Find("Gun Fire").GetComponent<AudioSource>().enabled = true;
				GameObject.Find ("Gamefail").GetComponent<GameFail>().GameFailedLevel7();
			


			}
		}
	}
}
