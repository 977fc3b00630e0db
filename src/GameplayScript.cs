using UnityEngine;

/// <summary>
/// On the chase levels' "Gameplay Script" object: hides and shows the gameplay controls and
/// stops the sounds.
/// </summary>
public class GameplayScript : MonoBehaviour
{
	public GameObject[] controls;

	public void hideAll()
	{
		foreach (GameObject control in controls)
		{
			control.SetActive(false);
		}
	}

	public void showAll()
	{
		foreach (GameObject control in controls)
		{
			control.SetActive(true);
		}
	}

	public void StopAllAudio()
	{
		foreach (AudioSource source in FindObjectsOfType<AudioSource>())
		{
			source.Stop();
		}
	}
}
