/*
 * Runs a three-gun shop screen backed by PlayerPrefs. Start loads the coin balance and the owned
 * flags, then restores the gun saved under "Gun". Next and Previous step Select between 1 and 3
 * and call the matching Selected method, which sets Gun, lets CheckBuyStatus swap the Buy and
 * Select buttons and price texts, and shows only that gun's two models. Buying spends coins when
 * the balance covers the price; otherwise it opens a dialogue for the in-app purchase. Purchase
 * callbacks and the rewarded-video event update the same flags, prefs and texts.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShopManager : MonoBehaviour , IGSSInAppPurchases {
	
	public GameObject DefaultSniper;
	public GameObject SeekRifle;
	public GameObject Scar20;
	
	public GameObject GunDefaultSniper;
	public GameObject GunSeekRifle;
	public GameObject GunScar20;
	
	public AudioSource FireSound;
	
	public Button Buy;
	
	public GameObject BuyDialogue;
	public GameObject GunPurchasedDialogue;
	public GameObject RateUsDialogue;
	
	public GameObject NextButton;
	public GameObject PreviousButton;
	public GameObject SelectButton;
	
	int TotalCoins;
	public Text Coins;
	
	int TotalCost;
	public Text Cost;
	
	public Text BuyCost;
	
	private int Gun;
	
	private bool Gun1;
	private bool Gun1Upgrade;
	private bool Gun1Upgrade2;
	
	private bool Gun2;
	private bool Gun2Upgrade;
	private bool Gun2Upgrade2;
	
	private bool Gun3;
	private bool Gun3Upgrade;
	private bool Gun3Upgrade2;
	
	private int Select;
	
	public GameObject watchVideoButton;
	public GameObject watchVideoButton2;
	public GameObject unlockAllButton;
	public GameObject loading;
	
	/// <summary>
	/// Indexed by gun number minus one; the code reads indices 0 to 2, so it needs at least three
	/// entries.
	/// </summary>
	public int[] gunCostCoins;
	/// <summary>
	/// Price strings shown when coins fall short; indices 1 and 2 are read for guns 2 and 3.
	/// </summary>
	public string[] gunCostInApps;
	
	public Text[] reloadText;
	
	public GameObject[] shopItems;
	
	
	
	
	public void PurchaseCanceled(string sku){}
	
	void OnDisable ()
	{
		// Undoes the subscription made in Start, so a disabled shop no longer receives the reward
		// callback.
		ConsoliAds.onRewardedVideoAdShownEvent -= incentivizeUsers;
	}
	
	// Use this for initialization
	void Start ()
	{
		
		ConsoliAds.onRewardedVideoAdShownEvent += incentivizeUsers;
		
		
		TotalCoins = PlayerPrefs.GetInt("Coins", 0);
		
		Coins.text = TotalCoins.ToString();
		
		Cost.text =  gunCostCoins[0].ToString();
		
		// Must run before the gun is selected below, because the Selected methods read Gun1 to
		// Gun3 to choose between Buy and Select.
		CheckPlayerPrefs();
		
		// A saved value outside 1 to 3 selects nothing and leaves Select at 0, so Next and
		// Previous then only rewrite the cost text.
		Gun = PlayerPrefs.GetInt("Gun" ,1);
		
		if(Gun == 1)
		{
			DefaultSniperSelected();
			Select = 1;
			
			PreviousButton.gameObject.SetActive(false);
		}
		else if(Gun == 2)
		{
			
			SeekRifleSelected();
			Select = 2;
		}
		else if(Gun == 3)
		{
			Scar20Selected();
			Select = 3;
			
			NextButton.gameObject.SetActive(false);
		}
		
		setReloadData();
	}
	
	// Update is called once per frame	
	void Update ()
	{
		
	}
	
	public void watchVideoButtonClicked ()
	{
		// The coins are granted later by incentivizeUsers when the shown event fires, not here.
		ConsoliPELDERIXUtills.showRewardedVideo();
	}
	
	public void incentivizeUsers ()
	{
		Debug.Log("Rewarded User with 100 Coins");
		ConsoliAds.Instance.LogScreen("Watch Video 100 Coins Rewarded Screen");
		TotalCoins += 100;
		
		PlayerPrefs.SetInt("Coins" , TotalCoins);
		
		Coins.text = TotalCoins.ToString();
		
		BuyDialogue.gameObject.SetActive(false);
	}
	
	
	public void PurchaseSuccessful(string Id)
	{
		Debug.Log("PurchaseSuccessful => " + Id);
		
		// Ids other than the three handled here are only logged.
		if(Id.Equals("com.pelderix.vendetta.subwaycrime.unlockall"))
		{
			UnlockAllUpdatePrefs();
			Debug.Log("PurchaseSuccessful => UnlockAllWeapons");
			ConsoliAds.Instance.LogScreen("In Apps => UnlockAllWeapons Screen");
		}
		else if(Id.Equals("com.pelderix.vendetta.subwaycrime.gun2"))
		{
			Gun2 = true; 
			PlayerPrefs.SetInt("Gun2" , 1);
			Debug.Log("PurchaseSuccessful => Gun2");
			ConsoliAds.Instance.LogScreen("In Apps => Gun2 Screen");
			BuyDialogue.gameObject.SetActive(false);
		}
		else if(Id.Equals("com.pelderix.vendetta.subwaycrime.gun3"))
		{
			Gun3 = true;
			PlayerPrefs.SetInt("Gun3" , 1);
			Debug.Log("PurchaseSuccessful => Gun3");
			ConsoliAds.Instance.LogScreen("In Apps => Gun3 Screen");
			BuyDialogue.gameObject.SetActive(false);
		}
	}
	
	public void handlerIAPItem (string id)
	{
		// Passes this shop as the receiver of the purchase result, which comes back through
		// PurchaseSuccessful or PurchaseCanceled.
		PELDERIXInAppPurchases.PurchaseItem(id , this);
	}
	
	public void unlockAllButtonClicked ()
	{
		if(PlayerPrefs.GetInt(myPlayerPrefs.isAudio , 0) == 0)
		{
			// An isAudio value of 0 means sound is on; the same check comes before every click
			// sound.
			audio.Play();
		}
		
		handlerIAPItem("com.pelderix.vendetta.subwaycrime.unlockall"); 
	}
	
	private void setReloadData()
	{
		if(PlayerPrefs.GetInt(myPlayerPrefs.isQuickReload, 0) == 1)
		{
			// Runs only when the quick reload pref is 1; otherwise the three texts keep their
			// scene values. reloadText needs at least three entries.
			reloadText[0].text = "2.5 Sec";
			reloadText[1].text = "3.5 Sec";
			reloadText[2].text = "3.5 Sec";
		}
	}
	
	private void CheckPlayerPrefs ()
	{
		
		// Gun1 defaults to 1, so the first gun counts as owned on a fresh install; the others
		// default to 0.
		if(PlayerPrefs.GetInt("Gun1" ,1) == 1)
		{
			Gun1 = true;
		}
		
		if(PlayerPrefs.GetInt("Gun2" ,0) == 1)
		{
			Gun2 = true;
		}
		
		if(PlayerPrefs.GetInt("Gun3" ,0) == 1)
		{
			Gun3 = true;
		}
	}
	
	private void CheckBuyStatus (bool status)
	{
		
		// TotalCost is reassigned only on the unowned path for guns 2 and 3; in every other case
		// the previous TotalCost is written to both texts.
		if(status == true)
		{
			Buy.gameObject.SetActive(false);
			
			SelectButton.gameObject.SetActive(true);
		}
		else
		{
			Buy.gameObject.SetActive(true);
			
			SelectButton.gameObject.SetActive(false);
			
			if(Gun == 2)
			{
				TotalCost = gunCostCoins[1];
			}
			else if(Gun == 3)
			{
				TotalCost = gunCostCoins[2];
			}
		}
		
		Cost.text = TotalCost.ToString();
		
		BuyCost.text = TotalCost.ToString();
	}
	
	
	public void DefaultSniperSelected()
	{
		Gun = 1;
		
		if(!Gun1Upgrade2)
		{
			CheckBuyStatus(Gun1);
		}
		
		DefaultSniper.gameObject.SetActive(true);
		SeekRifle.gameObject.SetActive(false);
		Scar20.gameObject.SetActive(false);
		
		GunDefaultSniper.gameObject.SetActive(true);
		GunSeekRifle.gameObject.SetActive(false);
		GunScar20.gameObject.SetActive(false);
	}
	
	public void SeekRifleSelected()
	{
		Gun = 2;
		
		if(!Gun2Upgrade2)
		{
			CheckBuyStatus(Gun2);
		}
		
		DefaultSniper.gameObject.SetActive(false);
		SeekRifle.gameObject.SetActive(true);
		Scar20.gameObject.SetActive(false);
		
		GunDefaultSniper.gameObject.SetActive(false);
		GunSeekRifle.gameObject.SetActive(true);
		GunScar20.gameObject.SetActive(false);
	}
	
	public void Scar20Selected()
	{
		Gun = 3;
		
		if(!Gun3Upgrade2)
		{
			CheckBuyStatus(Gun3);
		}
		
		DefaultSniper.gameObject.SetActive(false);
		SeekRifle.gameObject.SetActive(false);
		Scar20.gameObject.SetActive(true);
		
		GunDefaultSniper.gameObject.SetActive(false);
		GunSeekRifle.gameObject.SetActive(false);
		GunScar20.gameObject.SetActive(true);
	}
	
	public void BuyClicked()
	{
		
		if(PlayerPrefs.GetInt(myPlayerPrefs.isAudio , 0) == 0)
		{
			audio.Play();
		}
		
		if(Gun == 2)
		{
			// Example: with 500 coins and a price of 300, gun 2 is marked owned, the Select button
			// is shown, and 200 coins remain, which are shown and saved below.
			if(TotalCoins >= gunCostCoins[1])
			{
				Gun2 = true; 
				PlayerPrefs.SetInt("Gun2" , 1);
				
				CheckBuyStatus(Gun2);
				
				TotalCoins -= gunCostCoins[1];
				
				GunPurchasedDialogue.gameObject.SetActive(true);
				
				
			}
			else
			{
				BuyCost.text = gunCostInApps[1];
				BuyDialogue.gameObject.SetActive(true);
			}
		}
		else if(Gun == 3)
		{
			if (TotalCoins >= gunCostCoins[2])
			{
				Gun3 = true;
				PlayerPrefs.SetInt("Gun3" , 1);
				
				CheckBuyStatus(Gun3);
				
				TotalCoins -= gunCostCoins[2];
				
				GunPurchasedDialogue.gameObject.SetActive(true);
				
			}
			else
			{
				BuyCost.text = gunCostInApps[2];
				BuyDialogue.gameObject.SetActive(true);
			}
		}
		
		// Runs for every gun, so the balance is rewritten even when nothing was bought.
		Coins.text = TotalCoins.ToString();
		
		PlayerPrefs.SetInt("Coins" , TotalCoins);	
	}
	
	public void BuyNoClicked ()
	{
		
		if(PlayerPrefs.GetInt(myPlayerPrefs.isAudio , 0) == 0)
		{
			audio.Play();
		}
		
		BuyDialogue.gameObject.SetActive(false);
	}

	
	public void BuyYesClicked()
	{
		
		if(PlayerPrefs.GetInt(myPlayerPrefs.isAudio , 0) == 0)
		{
			audio.Play();
		}
		
		// Uses Select rather than Gun; Start, Next and Previous always set both together.
		if(Select == 2)
		{
			handlerIAPItem("com.pelderix.vendetta.subwaycrime.gun2");
		}
		else if(Select == 3)
		{
			handlerIAPItem("com.pelderix.vendetta.subwaycrime.gun3");
		}
		
	}
	
	public void OkPurchasedClicked ()
	{
		
		if(PlayerPrefs.GetInt(myPlayerPrefs.isAudio , 0) == 0)
		{
			audio.Play();
		}
		
		GunPurchasedDialogue.gameObject.SetActive(false);
	}
	
	public void RateUsClicked ()
	{
		
		if(PlayerPrefs.GetInt(myPlayerPrefs.isAudio , 0) == 0)
		{
			audio.Play();
		}
		
		RateUsDialogue.gameObject.SetActive(true);
	}
	
	public void OkRateUsClicked ()
	{
		
		if(PlayerPrefs.GetInt(myPlayerPrefs.isAudio , 0) == 0)
		{
			audio.Play();
		}
		
		RateUsDialogue.gameObject.SetActive(false);
	}
	
	public void SelectClicked()
	{
		
		if(PlayerPrefs.GetInt(myPlayerPrefs.isAudio , 0) == 0)
		{
			FireSound.Play();
		}
		
		// Start restores this saved gun next time; the level name is stored before the loading
		// object is activated.
		PlayerPrefs.SetInt("Gun" , Gun);
		
		for(int i=0;i<shopItems.Length;i++)
		{
			shopItems[i].SetActive(false);
		}
		
		PlayerPrefs.SetString(myPlayerPrefs.levelToBeLoaded , "Levels");
		
		loading.SetActive(true);
		

	}
	
	
	
	
	public void NextClicked()
	{
		
		if(PlayerPrefs.GetInt(myPlayerPrefs.isAudio , 0) == 0)
		{
			audio.Play();
		}
		
		if(Select == 1)
		{
			SeekRifleSelected();
			Select = 2;
			
			PreviousButton.gameObject.SetActive(true);
			
			// Set after SeekRifleSelected, so the coin price of gun 2 is shown even when it is
			// already owned.
			TotalCost = gunCostCoins[1];
		}
		else if(Select == 2)
		{
			Scar20Selected();
			Select = 3;
			
			// Reaching gun 3 hides Next, and Previous hides itself at gun 1, so the ends of the
			// range cannot be passed.
			NextButton.gameObject.SetActive(false);
			
			TotalCost = gunCostCoins[2];
		}
		
		
		Cost.text = TotalCost.ToString();
		
	}
	
	public void PreviousClicked()
	{
		
		if(PlayerPrefs.GetInt(myPlayerPrefs.isAudio , 0) == 0)
		{
			audio.Play();
		}
		
		if(Select == 2)
		{
			DefaultSniperSelected();
			Select = 1;
			
			PreviousButton.gameObject.SetActive(false);
			
			TotalCost = gunCostCoins[0];
		}
		else if(Select == 3)
		{
			SeekRifleSelected();
			Select = 2;
			
			NextButton.gameObject.SetActive(true);
			
			TotalCost = gunCostCoins[1];
		}
		
		
		Cost.text = TotalCost.ToString();
		
	}
	
	/// <summary>
	/// Used by the unlock-all purchase: both paid guns become owned, Select is shown and the price
	/// reads 0, then the flags are reread from prefs.
	/// </summary>
	void UnlockAllUpdatePrefs()
	{
		Gun2 = true;
		PlayerPrefs.SetInt("Gun2" , 1);
		
		Gun3 = true;
		PlayerPrefs.SetInt("Gun3" , 1);
		
		Buy.gameObject.SetActive(false);
		SelectButton.gameObject.SetActive(true);
		
		Cost.text = "0";
		
		CheckPlayerPrefs();
		
		unlockAllButton.SetActive(false);
		
	}
}
