/*
 * Unity component that requests a purchase of one fixed SKU, passing itself as the listener, and
 * logs the outcomes that come back through its IGSSInAppPurchases callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PELDERIXInAppSample : MonoBehaviour, IGSSInAppPurchases {

	void Start () {	
	}
	public void buttonClick(){
		PELDERIXInAppPurchases.PurchaseItem("com.pelderix.police.sniper.prison.gaurd.removeads",this);		
	}
	public void restorePurchases(){		
		Soomla.Store.SoomlaStore.RefreshMarketItemsDetails ();
	}
	public void PurchaseSuccessful (string sku)
	{
		// A result of "restored" is handled apart from the ad-removal SKU.
		if(sku.Equals("restored")){
			Debug.Log("RESTORED.....");
		}
		else if(sku.Equals("com.pelderix.police.sniper.prison.gaurd.removeads")){
			Debug.Log("Consumed Finished......Update Inventory");
		}
	}
	public void PurchaseCanceled (string sku)
	{
	}
}
