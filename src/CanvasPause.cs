/*
 * Pause panel shared by two games. isTetris decides whether restart, resume and home act on
 * GameManager or on GameController. Sound and music toggles flip flags in the shared GameData,
 * push them to AudioManager, and refresh the button sprites. Closing the panel resumes play in
 * DidHidePanelMain.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasPause : CanvasGame {
	public Sprite spriteSoundOn, spriteSoundOff;
	public Sprite spriteMusicOn, spriteMusicOff;
	public Button buttonToogleMusic, buttonToogleSound;
	public Image imgButtonToogleSound, imgButtonToogleMusic;
	public bool isTetris;
	// Use this for initialization
	public override void Start () {
		base.Start();
		UpdateSoundButton();
		UpdateMusicButton();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private string GetCurrentSceneName() {
		if(isTetris) {
			// Tetris events get the scene name appended, so a scene "MainTetrisGame" gives the
			// category "Pause Game MainTetrisGame". Other scenes keep "Pause Game".
			return " " + Application.loadedLevelName;
		}
		return string.Empty;
	}
	public void RestartGame() {
		GlobalServices.googleAnalytics.LogEvent("Pause Game" + GetCurrentSceneName(), "Click", "Restart", 0);
		// Hiding first lets DidHidePanelMain return the game to its running state alongside the
		// restart.
		HidePanelMain();
		if(!isTetris) {
			GameController.sharedGameController.RestartGame();
		} else {
			GameManager.RestartGame();
		}
	}
	public void BackToHome() {
		GlobalServices.googleAnalytics.LogEvent("Pause Game" + GetCurrentSceneName(), "Click", "Back To Home", 0);
		if(isTetris) {
			// Only the Tetris game saves progress before leaving.
			GameManager.sharedInstance.SavePausedProgress();
		}
		Application.LoadLevel("MainMenuScene");
	}
	public void ToogleSound() {
		GlobalServices.googleAnalytics.LogEvent("Pause Game" + GetCurrentSceneName(), "Click", "Sound On/Off", 0);
		GameData data = GameData.getSharedGamedata();
		// Changes the in-memory GameData only. Nothing here writes it to disk.
		data.isSoundOff = !data.isSoundOff;
		AudioManager.UpdateSound();
		UpdateSoundButton();
	}
	public void ToogleMusic() {
		GlobalServices.googleAnalytics.LogEvent("Pause Game" + GetCurrentSceneName(), "Click", "Music On/Off", 0);
		GameData data = GameData.getSharedGamedata();
		data.isMusicOff = !data.isMusicOff;
		AudioManager.UpdateMusic();
		UpdateMusicButton();
	}
	public void UpdateSoundButton() {
		GameData data = GameData.getSharedGamedata();
		if(!data.isSoundOff) {
			imgButtonToogleSound.sprite = spriteSoundOn;
		} else {
			imgButtonToogleSound.sprite = spriteSoundOff;
		}
	}
	public void UpdateMusicButton() {
		GameData data = GameData.getSharedGamedata();
		if(!data.isMusicOff) {
			imgButtonToogleMusic.sprite = spriteMusicOn;
		} else {
			imgButtonToogleMusic.sprite = spriteMusicOff;
		}
	}
	public override void DidHidePanelMain ()
	{
		if(isTetris) {
			// Resume must happen before the base hide logic runs.
			GameManager.isPaused = false;
		} else {
			GameController.sharedGameController.gameState = GameController.GameState.Playing;
		}
		base.DidHidePanelMain ();
	}
}
