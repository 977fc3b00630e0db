using System;
using UnityEngine;

/// <summary>
/// Hit points of an enemy or a civilian. The first time they reach 0 it tells GameManager: an
/// object tagged Enemy is an enemy, any other a civilian. The dead no longer stop bullets.
/// </summary>
public class DamageManager : MonoBehaviour
{
	public static event Action onEnemyDeath;
	public static event Action onCivilianDeath;

	public int hp = 100;

	public void ApplyDamage(int damage)
	{
		if (hp <= 0)
		{
			return;
		}
		hp = Math.Max(hp - damage, 0);
		if (hp == 0)
		{
			foreach (Collider body in GetComponentsInChildren<Collider>())
			{
				body.enabled = false;
			}
			if (gameObject.tag == "Enemy")
			{
				onEnemyDeath?.Invoke();
			}
			else
			{
				onCivilianDeath?.Invoke();
			}
		}
	}
}
