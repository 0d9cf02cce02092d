/*
 * Mode picker: each button stores a mode and hides the panel. The scene switch then happens in the
 * hide callback, so it runs only after the panel has finished closing.
 */
using UnityEngine;

public class CanvasNewGame : CanvasGame {
	private GameController.GameMode gameMode;
	// Update is called once per frame
	void Update () {
	
	}
	public void ButtonClassic() {
		GlobalServices.googleAnalytics.LogEvent("Home", "Play", "Classic", 0);
		gameMode = GameController.GameMode.Classic;
		HidePanelMain();
	}
	public void ButtonBombMode() {
		GlobalServices.googleAnalytics.LogEvent("Home", "Play", "Bomb", 0);
		gameMode = GameController.GameMode.Bomb;
		HidePanelMain();
	}
	public void ButtonHardMode() {
		GlobalServices.googleAnalytics.LogEvent("Home", "Play", "Hard", 0);
		gameMode = GameController.GameMode.Hard;
		HidePanelMain();
	}
	public override void DidHidePanelMain ()
	{
		base.DidHidePanelMain ();
		// If the panel closes while gameMode is still None, no scene loads and the menu stays.
		if(gameMode != GameController.GameMode.None) {
			// Stored statically so the next scene can read it after the load.
			GameController.gameMode = gameMode;
			Application.LoadLevel("GameScene");
		}
	}
}
