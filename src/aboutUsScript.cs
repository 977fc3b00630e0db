/*
 * Button handlers for an about-us screen. Each public method opens one fixed web or store page
 * through Application.OpenURL, which passes the address to the platform's browser or store app.
 * The handlers keep no state and can be called in any order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class aboutUsScript : MonoBehaviour {

	public GameObject[] otherDilogues;

	public void facebookButtonClicked()
	{
        Application.OpenURL("http://www.facebook.com/ExampleStudio");
	}

	public void twitterButtonClicked()
	{
        Application.OpenURL("https://twitter.com/examplestudio");
	}

	public void gPlusButtonClicked()
	{
		Application.OpenURL ("https://plus.google.com/+ExampleStudioChannel/posts");
	}

	public void youtubeButtonClicked()
	{
		Application.OpenURL ("https://www.youtube.com/user/examplestudio");
	}

	/// <summary>
	/// Opens the developer's listing page on Google Play rather than a single app's page.
	/// </summary>
	public void moreButtonClicked()
	{
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}

	/// <summary>
	/// This handler and the three below each open one app's Google Play details page, chosen by its
	/// package id.
	/// </summary>
	public void trainSniper()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.mountain.train.sniper");
	}

	public void policeBus()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.policeairplane.prisonertransport");
	}

	public void cityHeli()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.city.helicopter.rescue.flight");
	}

	public void armyTank()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.army.bus.driver");
	}

}
