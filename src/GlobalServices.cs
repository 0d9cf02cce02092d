/*
 * A long-lived service object that survives scene loads. It starts analytics, the in-app store and
 * Play Games sign-in, grants purchased items, and saves data when the app pauses or quits.
 */
using UnityEngine;
using GooglePlayGames;
using Soomla.Store;
using System.Collections.Generic;

public class GlobalServices : MonoBehaviour {

    /// <summary>
    /// GameController reads this in its Start and its menu handlers, so it must be assigned before
    /// they run.
    /// </summary>
    public static GoogleAnalyticsV3 googleAnalytics;
	private bool startApp;

	void Start () {

        googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();

		// The handlers are subscribed before the store is initialized, so events raised during
		// setup are not missed.
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		SoomlaStore.Initialize (new InAppAssets());
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) => {
			if(success){
				Debug.Log("Login Sucess");
			} else {
				Debug.Log("Login failed");
			}
		});
		SaveLoadProgress.SaveGame ();

	}

	void Awake(){
		// Keeps this object and the analytics object alive across scene loads.
		DontDestroyOnLoad (this);
        DontDestroyOnLoad(GameObject.Find("GAv3"));
	}

	public void onSoomlaStoreInitialized(){
	}

	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string,string> extra)
	{
		if (pvi.ItemId == InAppAssets.REMOVE_ADS_PRODUCT_ID) {
			GameObject adsObject = GameObject.Find ("Admob");
			adsObject.GetComponent<GoogleMobileAdsDemoScript> ().RemoveAd ();
		} else if (pvi.ItemId == InAppAssets.THREE_MAGIC_HATS) {
			// When a game scene is live, the hats go through BuyMagicHat so the label updates too.
			// Otherwise only the stored count changes.
			if (GameController.sharedGameController != null) {
				GameController.sharedGameController.BuyMagicHat ();
			} else {
				GameData.getSharedGamedata ().numMagicHat += 3;
			}
		}
	}

	public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi){
	}

	void Update () {

	}

	void OnApplicationQuit()
	{ 
		SaveLoad.SaveGame ();
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Going to the background saves the data. Coming back shows an interstitial ad when ads
		// are enabled.
		if (pauseStatus == true) { // when exit app
			SaveLoad.SaveGame ();
		} else {
			if (GameData.getSharedGamedata ().isAdmobEnable) {
                    GameObject adsObject = GameObject.Find("Admob");
                    adsObject.GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
            }
		}
	}
		
}
