using System.Collections;
using UnityEngine;

/// <summary>
/// An armed man. Once he sees the player (lookAtPlayer) he turns to him and fires every
/// fireInterval seconds; each shot hits the player's bulletDetection. A man on a path
/// (splineMoveScript) starts walking it the first time. A dead man stops.
/// </summary>
public class Enemy_Ralleria : MonoBehaviour
{
	public float fireInterval = 2f;

	private bool isFiring;

	private bool isWalking;

	void lookAtPlayer()
	{
		bulletDetection player = FindObjectOfType<bulletDetection>();
		if (player != null && !isDead())
		{
			transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
		}
		splineMoveScript path = GetComponent<splineMoveScript>();
		if (path != null && !isWalking && !isDead())
		{
			isWalking = true;
			path.start();
		}
		makeFire();
	}

	public void makeFire()
	{
		if (isFiring || isDead())
		{
			return;
		}
		isFiring = true;
		StartCoroutine(fireAtPlayer());
	}

	public void _StopCoroutine()
	{
		isFiring = false;
		StopAllCoroutines();
	}

	IEnumerator fireAtPlayer()
	{
		while (true)
		{
			yield return new WaitForSeconds(fireInterval);
			bulletDetection player = FindObjectOfType<bulletDetection>();
			if (isDead() || player == null)
			{
				isFiring = false;
				yield break;
			}
			if (GetComponent<Animator>() != null)
			{
				GetComponent<Animator>().SetBool("Fire", true);
			}
			player.actionOnBulletHit();
		}
	}

	bool isDead()
	{
		return GetComponent<DamageManager>() != null && GetComponent<DamageManager>().hp <= 0;
	}
}
