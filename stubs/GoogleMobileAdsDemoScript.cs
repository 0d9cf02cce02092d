// Stand-in for the ad plug-in's script (GoogleMobileAdsDemoScript): no ad service runs here.
using System;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public void ShowInterstitial() { Console.WriteLine("ad: interstitial"); }
	public void RemoveAd() {
		GameData.getSharedGamedata().isAdmobEnable = false;
		SaveLoad.SaveGame();
	}
}
