/*
 * Holds a target count set in the Inspector; nothing here reads it.
 */
using UnityEngine;

public class currentLevelTargets : MonoBehaviour
{
	public int noOfTargets;

}
