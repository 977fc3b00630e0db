using UnityEngine;

/// <summary>
/// Moves the player with the cursor buttons: GameManager sets yAxis to -1 for up and xAxis to -1
/// for right, and each frame the CharacterController moves that way.
/// </summary>
public class movePlayer : MonoBehaviour
{
	public float xAxis;
	public float yAxis;
	public float speed = 4f;

	void Update()
	{
		Vector3 direction = transform.forward * -yAxis + transform.right * -xAxis;
		direction.y = 0;
		GetComponent<CharacterController>().Move(direction * speed * Time.deltaTime);
	}
}
