using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// On the loading screen: once it shows, it loads the scene saved in levelToBeLoaded.
/// </summary>
public class loadingScript : MonoBehaviour
{
	void Start()
	{
		SceneManager.LoadScene(PlayerPrefs.GetString(myPlayerPrefs.levelToBeLoaded, "Menu"));
	}
}
