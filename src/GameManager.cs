using UnityEngine;

/// <summary>
/// The Tetris scene's controller: its score, pause and kept progress. The Tetris board itself is
/// not part of this source.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager sharedInstance;
	public static int score;
	public static bool isPaused;

	void Start () {
		sharedInstance = this;
		// Resumes the score kept when the scene was left from the pause panel.
		score = ProgressData.getSharedProgressData().progressTetris;
	}

	public void PauseGame () {
		GlobalServices.googleAnalytics.LogEvent("Tetris", "Click", "Pause", 0);
		isPaused = true;
		GameObject canvasMenu = Resources.Load("Prefab/CanvasPauseTetris") as GameObject;
		GameObject.Instantiate(canvasMenu);
	}

	public static void RestartGame () {
		score = 0;
		isPaused = false;
		ProgressData.getSharedProgressData().progressTetris = 0;
		SaveLoadProgress.SaveGame();
	}

	public void SavePausedProgress () {
		ProgressData.getSharedProgressData().progressTetris = score;
		SaveLoadProgress.SaveGame();
	}
}
