/*
 * Moves this object each frame toward the object found as Player_Pistols, at speed units per
 * second, while facing it.
 */
using UnityEngine;

public class bulletMovement : MonoBehaviour
{
	public float speed;
	public GameObject Player;

	void Awake()
	{
		Player = GameObject.Find ("Player_Pistols"); 
	}
	
	void Update()
	{
		float step = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position,Player.transform.position,step);
		transform.LookAt(Player.transform);
	}
}
