using UnityEngine;

/// <summary>
/// A level's surroundings. When the enemies are alerted, the people in it are scared and the
/// background sounds begin.
/// </summary>
public class surroundingEnvScript : MonoBehaviour
{
	public GameManager gameManagerHandler;

	private bool soundsStarted;

	public void alertTheEnvironment()
	{
		foreach (civilianScript person in GetComponentsInChildren<civilianScript>())
		{
			person.SendMessage("scared");
		}
		if (!soundsStarted)
		{
			soundsStarted = true;
			gameManagerHandler.playEnvSounds();
		}
	}
}
