// Stand-in for the ad plug-in's script (GoogleMobileAdsDemoScript): no ad service runs here; it
// prints the interstitial it would show.
using System;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	// Kept across scene loads, since every scene finds it by name.
	void Awake() { DontDestroyOnLoad(this); }
	public void ShowInterstitial() { Console.WriteLine("ad: interstitial"); }
	public void RemoveAd() {
		GameData.getSharedGamedata().isAdmobEnable = false;
		SaveLoad.SaveGame();
	}
}
