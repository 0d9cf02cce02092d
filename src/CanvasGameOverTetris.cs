/*
 * Game-over pop-up that reads its score from GameManager. After the CanvasGame slide-in it counts
 * the score up over 0.5 s and may show an interstitial ad. Its buttons restart the game or return
 * to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleAnalyticsUnity;
public class CanvasGameOverTetris : CanvasGame {

    public Text textFinalPoints;
	// Use this for initialization
	public override void Start () {
	    base.Start();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void RestartGame()
    {
        GlobalServices.googleAnalytics.LogEvent("Game Over Tetris", "Click", "Restart", 0);
        HidePanelMain();
        GameManager.RestartGame();
    }

    public void BackToHome()
    {
        GlobalServices.googleAnalytics.LogEvent("Game Over Tetris", "Click", "Back To Home", 0);
        HidePanelMain();
        Application.LoadLevel("MainMenuScene");
    }

    public override void DidShowPanelMain()
    {

        AudioManager.PlaySound(AudioManager.Instance().gameOver);

        float time = 0.5f;
        StartCoroutine(Utilities.CoroutineIncreasePoint(textFinalPoints,time,0,GameManager.score));

        GameData gameData = GameData.getSharedGamedata();
        // The interstitial appears only while ads are enabled.
        if (gameData.isAdmobEnable)
        {
            GameObject admobObject = GameObject.Find("Admob");
            admobObject.GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
    }
}
