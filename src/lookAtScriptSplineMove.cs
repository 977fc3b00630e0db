using UnityEngine;

/// <summary>
/// Keeps an enemy on a path facing its target while lookAt is set; setTarget picks one of the
/// targets.
/// </summary>
public class lookAtScriptSplineMove : MonoBehaviour
{
	public bool lookAt;
	public Transform target;
	public Transform[] targets;

	public void setTarget(int index)
	{
		target = targets[index];
		lookAt = true;
	}

	void Update()
	{
		if (lookAt && target != null)
		{
			transform.LookAt(target);
		}
	}
}
