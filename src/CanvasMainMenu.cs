/*
 * Main menu buttons, each logging an analytics event before acting. The grid-size buttons set the
 * static board dimensions and then open the new-game dialog, which later loads the game scene that
 * reads them. Other buttons open settings, the leaderboard, the store page, the remove-ads
 * purchase, or switch day/night theme. Tetris loads its own scene directly.
 */
using UnityEngine;
using Soomla.Store;

public class CanvasMainMenu : CanvasGame {
public override void Start () {
		base.Start ();
		GlobalServices.googleAnalytics.LogScreen("Home");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ButtonPlay10x10() {
		GlobalServices.googleAnalytics.LogEvent("Home", "Click", "Play 10x10", 0);
		// Board size must be set before the dialog spawns, because the dialog itself does not
		// choose it.
		Board.matrixWidth = Board.matrixHeight = 10;
		GameObject prefab = Resources.Load("Prefab/CanvasNewGame") as GameObject;
		Instantiate(prefab);
	}
	public void ButtonPlay11x11() {
		GlobalServices.googleAnalytics.LogEvent("Home", "Click", "Play 11x11", 0);
		Board.matrixWidth = Board.matrixHeight = 11;
		GameObject prefab = Resources.Load("Prefab/CanvasNewGame") as GameObject;
		Instantiate(prefab);
	}
	public void ButtonPlay12x12() {
		GlobalServices.googleAnalytics.LogEvent("Home", "Click", "Play 12x12", 0);
		Board.matrixWidth = Board.matrixHeight = 12;
		GameObject prefab = Resources.Load("Prefab/CanvasNewGame") as GameObject;
		Instantiate(prefab);
	}
	public void ButtonPlayTetris() {
		GlobalServices.googleAnalytics.LogEvent("Home", "Click", "Play Tetris", 0);
		Application.LoadLevel("MainTetrisGame");
	}
	public void ButtonLeader() {
		GlobalServices.googleAnalytics.LogEvent("Home", "Click", "Leaderboard", 0);
		// Shows the leaderboard only after a successful sign-in. If sign-in fails it only logs,
		// and the UI is not shown.
		if(!Social.localUser.authenticated)
		{
			Social.localUser.Authenticate((bool success) => {
				if(success)
				{
					Debug.Log("Login Sucess");
					Social.ShowLeaderboardUI();
				}
				else
				Debug.Log("Login failed");
			});
		}
		else
		{
			Social.ShowLeaderboardUI();
		}
		
	}
	public void ButtonSettings() {
		GlobalServices.googleAnalytics.LogEvent("Home", "Click", "Settings", 0);
		GameObject prefab = Resources.Load("Prefab/CanvasSelectSkin") as GameObject;
		Instantiate(prefab);
	}
	
	public void ButtonRate() {
		GlobalServices.googleAnalytics.LogEvent("Home", "Click", "Rate", 0);
		Application.OpenURL("market://details?id=com.dorlario.blockpuzzlekingpop");
	}
	public void ButtonNoAds() {
		GameData data = GameData.getSharedGamedata();
		// The flag is true while ads are still active, so a purchase is started. Otherwise ads are
		// already removed and a confirmation canvas is shown instead.
		if(data.isAdmobEnable) {
			GlobalServices.googleAnalytics.LogEvent("Home", "Click", "Remove Ads", 0);
			StoreInventory.BuyItem(InAppAssets.REMOVE_ADS_PRODUCT_ID);
		} else {
			GameObject prefab = Resources.Load("Prefab/CanvasDidRemoveAds") as GameObject;
			Instantiate(prefab);
		}
	}
	public void ButtonToogleDayNight() {
		GlobalServices.googleAnalytics.LogEvent("Home", "Click", "Change Day/Night Mode", 0);
		ThemeModeController.ToogleThemeMode();
	}
}
