using UnityEngine;

/// <summary>
/// On the civilians and the hostage: the "scared" and "died" messages set their Animator's bools.
/// </summary>
public class civilianScript : MonoBehaviour
{
	void scared()
	{
		GetComponent<Animator>().SetBool("scared", true);
	}

	void died()
	{
		GetComponent<Animator>().SetBool("died", true);
	}
}
