/*
 * Checks the game's rules end to end, mostly by seeding a saved board through the GameTest
 * helpers, loading it with Play and driving moves as text commands through Do. Grids are written
 * as strings: each row string is read from column 0, '.' is an empty cell, a letter is a filled
 * cell and a digit is a bomb with that count. Assertions then read the game's shared static state
 * (Game, Data, Progress, Board) and the captured output. They cover scoring, placement limits,
 * refills, save slots, best scores, bombs, hats, save files, skins and colour parsing.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

// The rules that play rests on.
public class RuleTests : GameTest {

	// A bar along row 0 completes the filled columns under it, and row 0 when its right half is filled.
	[Theory]
	[InlineData(0, true, 0, 15)]
	[InlineData(2, false, 0, 35)]
	[InlineData(3, false, 0, 65)]
	[InlineData(4, false, 0, 105)]
	[InlineData(5, false, 0, 155)]
	[InlineData(5, true, 0, 215)]
	[InlineData(1, false, 4, 55)]
	public void ClearedLinesAndBombsScoreByTheTable(int columns, bool row, int bomb, int points) {
		// Row 0 gets its right half filled only when row is true, and rows 1 to 9 each get the
		// first columns cells filled; for columns 2 that is "aa" in each.
		string[] rows = Enumerable.Range(0, 10).Select(y => y == 0 ? (row ? ".....aaaaa" : "") : new string('a', columns)).ToArray();
		// Replaces the first cell of row 1 with the bomb digit, so columns 1 and bomb 4 turn "a"
		// into "4".
		if (bomb > 0) rows[1] = bomb + rows[1].Substring(1);
		string mode = bomb > 0 ? "Bomb" : "Classic";
		Save(10, mode, rows, Bar, Dot);
		Play(10, mode);
		Do("place 0 0 0");
		Assert.Equal(points, Game.pointsScored);
	}

	[Fact]
	public void BlocksDoNotFitPastTheEdgeOrOnFilledCells() {
		Save(10, "Classic", new[] { "", "", "", "", "", "", "", "", "", ".........a" }, Bar, Dot);
		Play(10, "Classic");
		Do("place 0 6 0", "place 0 5 9");
		// Column 6 sends the five-cell bar past the right edge and row 9 already holds column 9,
		// so both placements are refused: two blocks still wait and only the seeded cell is
		// filled.
		Assert.Equal((2, 1), (Blocks.Count, Filled().Count(c => c == '#')));
		Do("place 0 5 0");
		// Filled ends row 0 with '|', so the first 11 characters show columns 5 to 9 taken by the
		// bar.
		Assert.Equal(".....#####|", Filled()[..11]);
	}

	[Theory]
	[InlineData("Hard", 3)]
	[InlineData("Classic", 2)]
	public void HardRefillsAfterEveryPlacement(string mode, int waiting) {
		Play(10, mode);
		Do("place 0 0 0");
		Assert.Equal(waiting, Blocks.Count);
	}

	[Fact]
	public void EachModeAndSizeSavesToItsOwnSlot() {
		Play(11, "Bomb");
		Do("place 0 0 0");
		// Size 11 uses slot 1 of the Bomb array, as slots run from size 10.
		Assert.Equal(new[] { false, true, false }, Progress.progressBomb.Select(p => p != null));
		Assert.All(Progress.progressClassic.Concat(Progress.progressHard), Assert.Null);
	}

	[Fact]
	public void WidthsOutsideTenToTwelveKeepNoSaveOrBest() {
		Board.matrixWidth = Board.matrixHeight = 9;
		GameController.gameMode = GameController.GameMode.Classic;
		Application.LoadLevel("GameScene");
		Player.Run(2);
		Do("place 0 0 0");
		Game.GameOver(false);
		Assert.All(Progress.progressClassic, Assert.Null);
		Assert.Equal(0, Data.bestScored.Sum());
		Assert.DoesNotContain("LEADERBOARD", output.ToString());
	}

	[Theory]
	[InlineData("Bomb", 12, "LEADERBOARD_ID_BOMB_12")]
	[InlineData("Hard", 11, "LEADERBOARD_ID_HARD")]
	public void GameOverKeepsTheBestScoreOfItsModeAndSize(string mode, int size, string leaderboard) {
		Play(size, mode);
		Game.pointsScored = 40;
		Game.GameOver(false);
		Game.pointsScored = 30;
		Game.GameOver(false);
		int[] best = mode == "Bomb" ? Data.bestScoredBomb : Data.bestScoredHard;
		Assert.Equal(40, best[size - 10]);
		// The total staying at 40 shows the later score of 30 changed nothing and no other slot or
		// array took a score.
		Assert.Equal(40, best.Sum() + Data.bestScored.Sum());
		Social.ShowLeaderboardUI();
		Assert.Contains("leaderboard: " + leaderboard + "=40", output.ToString());
	}

	[Fact]
	public void BombCountsDownAndWarnsAtThree() {
		// Seeds a bomb with count 4 at column 3 of row 3, away from where the dot is placed.
		Save(10, "Bomb", new[] { "", "", "", "...4" }, Dot, Dot, Dot);
		Play(10, "Bomb");
		Transform bomb = Board.matrixFill[3, 3].transform.Find("Bomb");
		GameObject warning = bomb.Find("BombWarning").gameObject;
		Assert.False(warning.activeInHierarchy);
		Do("place 0 0 0");
		Assert.Equal("3", bomb.GetComponent<Bomb>().textBombCount.text);
		Assert.True(warning.activeInHierarchy);
		Assert.Equal(GameController.GameState.Playing, Game.gameState);
	}

	[Fact]
	public void WithNoHatsTheBlockGoesBackAndTheShopOpens() {
		Data.numMagicHat = 0;
		Play(10, "Classic");
		GameObject block = Waiting(0);
		Do("hat 0");
		Assert.Same(block, Waiting(0));
		Assert.Equal(block.GetComponent<Block>().posInBlockList.ToString(), block.transform.position.ToString());
		Assert.NotNull(Find("CanvasBuyMagicHat"));
		Assert.Equal(0, Data.numMagicHat);
	}

	[Fact]
	public void EveryThousandPointsEarnsOneHat() {
		// Starting from 999, one placed dot crosses 1000 and adds one hat; the next dot stays
		// below 2000 and adds none.
		Save(10, "Classic", new string[0], Dot, Dot, Dot).pointsScored = 999;
		Play(10, "Classic");
		Do("place 0 0 0");
		Assert.Equal((4, "4"), (Data.numMagicHat, TextOf("Hats")));
		Do("place 0 5 5");
		Assert.Equal(4, Data.numMagicHat);
	}

	[Fact]
	public void SavesRoundTripAndForeignTypesGiveDefaults() {
		Data.numMagicHat = 9;
		SaveLoad.SaveGame();
		Assert.Equal(9, SaveLoad.LoadGame().numMagicHat);
		Save(10, "Hard", new[] { "a2" }, Square);
		SaveLoadProgress.SaveGame();
		GameProgress1010 loaded = SaveLoadProgress.LoadGame().progressHard[0];
		// In "a2" the letter becomes colour 0 at matrix[0, 0] and the digit becomes a bomb count
		// of 2 at matrix[1, 0].
		Assert.Equal((0, 2), (loaded.matrix[0, 0].shapeColorName, loaded.matrix[1, 0].bombCount));
		Assert.Equal(Square, loaded.blockList[0].matrix);
		foreach (string file in new[] { "/savedGames.gd", "/savedProgress.gd" }) {
			// Both files are overwritten with a Hashtable, not the types the loaders read.
			using (FileStream stream = File.Create(Application.persistentDataPath + file)) new BinaryFormatter().Serialize(stream, new Hashtable { { "numMagicHat", 9 } });
		}
		Assert.Equal(3, SaveLoad.LoadGame().numMagicHat);
		Assert.Null(SaveLoadProgress.LoadGame().progressHard[0]);
	}

	[Fact]
	public void NextSkinWrapsToTheFirst() {
		// Index 3 is expected to be the last skin, so stepping on returns to 0.
		Data.currentSkinIndex = 3;
		ThemeModeController.ToNextSkin();
		Assert.Equal(0, Data.currentSkinIndex);
	}

	[Fact]
	public void ColoursParseFromHexAndBytes() {
		Color color = Utilities.hexToColor("#FF8000");
		// 0x80 is 128, giving 128/255 for green, and alpha is 1 when the hex gives none.
		Assert.Equal((1f, 128 / 255f, 0f, 1f), (color.r, color.g, color.b, color.a));
		Assert.Equal(150 / 255f, Utilities.getColorFromRGBA(255, 255, 255, 150).a);
	}
}
