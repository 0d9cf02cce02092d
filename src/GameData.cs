/*
 * Player settings and best scores, kept as one lazily loaded shared instance. The first access
 * reads it from disk through SaveLoad. Changes stay in memory until SaveLoad.SaveGame writes them.
 * Serializable is what lets BinaryFormatter store it.
 */
using System;
[Serializable]
public class GameData
{
	private static GameData sharedGameData;

	public static GameData getSharedGamedata()
	{
		if (sharedGameData == null)
		{
			sharedGameData = SaveLoad.LoadGame();
		}
		return sharedGameData;
	}
	public bool isRated;
	public bool isAdmobEnable = true;
	public int[] bestScored;
	public int[] bestScoredBomb;
	public int[] bestScoredHard;
	public int bestScoredTetris;
	public int numMagicHat = 3;
	public bool isDayMode;
	public int currentSkinIndex;
	public bool isSoundOff;
	public bool isMusicOff;
	
	public GameData ()
	{
		isRated = false;
		isAdmobEnable = true;
		// Each best-score array holds three entries.
		bestScored = new int[3];
		bestScoredBomb = new int[3];
		bestScoredHard = new int[3];
		numMagicHat = 3;
		isDayMode = false;
		currentSkinIndex = 0;
		isSoundOff = false;
		isMusicOff = false;
	}
}
