/*
 * Turns this object every frame to face target, which newTarget can replace.
 */
using UnityEngine;

public class TargetLookAt : MonoBehaviour 
{
	public	Transform	target;

	void 	Start () 
	{
		
	}
	
	void 	Update () 
	{
		this.gameObject.transform.LookAt(target);
	}

	public	void	newTarget (Transform newTar)
	{
		target = newTar;
	}
}
