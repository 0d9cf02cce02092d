using System;

/// <summary>
/// The saved games, one slot per board width 10-12 in each mode, and the kept Tetris score.
/// </summary>
[Serializable]
public class ProgressData {
	private static ProgressData sharedProgressData;

	/// <summary>
	/// Loaded from disk once and then shared, as GameData is.
	/// </summary>
	public static ProgressData getSharedProgressData() {
		if (sharedProgressData == null) {
			sharedProgressData = SaveLoadProgress.LoadGame();
		}
		return sharedProgressData;
	}
	public GameProgress1010[] progressClassic = new GameProgress1010[3];
	public GameProgress1010[] progressBomb = new GameProgress1010[3];
	public GameProgress1010[] progressHard = new GameProgress1010[3];
	public int progressTetris;
}
