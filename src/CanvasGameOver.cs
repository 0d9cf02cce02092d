/*
 * Game-over pop-up that reads its score from GameController. It picks its title, slides in through
 * CanvasGame, and once shown counts the score up and may show an interstitial ad. Its buttons hide
 * the panel, then restart the game or load the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleAnalyticsUnity;
public class CanvasGameOver : CanvasGame {

    public Image        mainImage;
    public GameObject   panelMessage;
    public Text         textFinalPoints;
    public Text          textTitle;
    public Image       imageMessage;
    public Sprite       spriteMessageBombExploded;
    public Sprite       spriteBombExploded;
    public bool         isTetris;
    public bool         isBombExplode;
    public GameObject   panelLeftHand;
    public GameObject   panelRightHand;
    ParticleSystem par1;
    ParticleSystem par2;

    public int displayPoints;
	// Use this for initialization
	public override void Start () {
        GlobalServices.googleAnalytics.LogScreen("Game Over");

        AudioManager.PlaySound(AudioManager.Instance().outOfMove);
        // The title keeps its prefab text unless isTetris or isBombExplode is set; isTetris wins
        // when both are set.
        if(isTetris)
        {
            textTitle.text = "GAME OVER";
        }
        if(!isTetris && isBombExplode)
        {
            textTitle.text = "BOMB EXPLODED";
        }

        // The base Start runs last, so the title is set before the slide-in begins.
        base.Start();
        
	}
    void Awake ()
    {

    }
    /// <summary>
    /// Swaps the message panel for the main panel and slides the main panel in.
    /// </summary>
    void DidShowPanelMessage()
    {
        panelMessage.gameObject.SetActive(false);
        panelMain.gameObject.SetActive(true);
        ShowPanelMain();

    }
    public override void DidShowPanelMain()
    {
        AudioManager.PlaySound(AudioManager.Instance().gameOver);

        float time = 0.5f;
        // Counts the displayed score up from 0 to the final points over 0.5 s.
        StartCoroutine(Utilities.CoroutineIncreasePoint(textFinalPoints,time,0,GameController.sharedGameController.pointsScored));


        GameData gameData = GameData.getSharedGamedata();
        // The interstitial is shown only while ads are enabled, through the object named Admob.
        if (gameData.isAdmobEnable)
        {
            GameObject admobObject = GameObject.Find("Admob");
            admobObject.GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
    }
	
    // Update is called once per frame
    void Update () {
	
	}


    public virtual void RestartGame()
    {

        GlobalServices.googleAnalytics.LogEvent("Game Over", "Click", "Restart", 0);
        HidePanelMain();
        // The panel starts hiding before the game restarts.
        GameController.sharedGameController.RestartGame();

    }
    public virtual void BackToHome()
    {
        GlobalServices.googleAnalytics.LogEvent("Game Over", "Click", "Back To Home", 0);
        HidePanelMain();
        Application.LoadLevel("MainMenuScene");
    }

    public override void HidePanelMain()
    {
        base.HidePanelMain();
    }
}
