/*
 * Plays the example through its scenes, one test for each feature, and each test calls Start
 * itself so that it can prepare data first. Tests act through tap, place, hat and similar commands
 * or through raw touches. They then check scene names, shared data, objects found by name, and the
 * captured console, which holds the lines from the stub store, url opener and leaderboard as well
 * as the "ad:" and "analytics:" lines the tests look for. The stub market never pays, so tests
 * that need a paid purchase raise StoreEvents.OnMarketPurchase themselves.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each thing the game offers, played through the example's scenes.
public class PlayTests : GameTest {
	public PlayTests() : base(false) {}

	[Fact]
	public void StartUpSignsInStoresSettingsAndOpensTheMenu() {
		Data.isMusicOff = true;
		Start();
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		Assert.True(Social.localUser.authenticated);
		Assert.True(File.Exists(Application.persistentDataPath + "/savedProgress.gd"));
		Assert.False(AudioManager.AudioSourceMusic().enabled);
		Assert.True(AudioManager.AudioSource().enabled);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.NotNull(GlobalServices.googleAnalytics);
		Do("tap NoAds");
		Assert.Contains("store: " + InAppAssets.REMOVE_ADS_PRODUCT_ID + " not paid", output.ToString());
	}

	[Fact]
	public void NewGamePanelPicksSizeAndMode() {
		Start();
		Do("tap Play11x11", "tap Close");
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		Assert.Null(Find("CanvasNewGame"));
		Play(11, "Hard");
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.Equal(GameController.GameMode.Hard, Board.gameMode);
		Assert.Equal(11, Board.matrix.GetLength(0));
	}

	[Fact]
	public void PlayTetrisLoadsTheTetrisScene() {
		Start();
		Do("tap PlayTetris");
		Assert.Equal("MainTetrisGame", Application.loadedLevelName);
		Assert.NotNull(GameManager.sharedInstance);
	}

	[Fact]
	public void LeaderboardShowsReportedScores() {
		Start();
		// After the dot fills the hole at 0,0, neither square fits any isolated hole, and the test
		// expects the single point to be reported. The stub prints the board as "leaderboard:
		// LEADERBOARD_ID_CLASSIC=1".
		Save(10, "Classic", Holes(), Dot, Square, Square);
		Play(10, "Classic");
		Do("place 0 0 0", "tap Home");
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		Social.localUser.authenticated = false;
		Do("tap Leader");
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("leaderboard: LEADERBOARD_ID_CLASSIC=1", output.ToString());
	}

	[Fact]
	public void SkinPanelHighlightsAndAppliesTheSkin() {
		Start();
		Data.currentSkinIndex = 1;
		Do("tap Settings");
		// Positions are compared as strings, which Vector3.ToString rounds to two decimals. Skin
		// index 1 belongs to button Skin2, and tapping Skin4 sets index 3.
		Assert.Equal(Find("Skin2").transform.position.ToString(), Find("Light").transform.position.ToString());
		Do("tap Skin4");
		Assert.Equal(Find("Skin4").transform.position.ToString(), Find("Light").transform.position.ToString());
		Assert.Equal(3, Data.currentSkinIndex);
		// The stub Resources names each placeholder sprite by its path, so the sprite name shows
		// which art was loaded.
		Assert.Equal("Skin/Skin4Grid", Find("BackgroundGrid").GetComponent<SpriteRenderer>().sprite.name);
		Do("tap Back");
		Assert.Null(Find("CanvasSelectSkin"));
	}

	[Fact]
	public void RateOpensTheStorePage() {
		Start();
		Do("tap Rate");
		Assert.Contains("open url: market://details?id=", output.ToString());
	}

	[Fact]
	public void RemoveAdsNeedsAPaidPurchase() {
		Start();
		Do("tap NoAds");
		Assert.True(Data.isAdmobEnable);
		Assert.Null(Find("CanvasDidRemoveAds"));
		// After the purchase event, the saved file on disk must already have ads off, and NoAds
		// then opens the confirmation panel instead of the store.
		StoreEvents.OnMarketPurchase(InAppAssets.NO_ADS_LTVG, "", new Dictionary<string, string>());
		Assert.False(SaveLoad.LoadGame().isAdmobEnable);
		Do("tap NoAds");
		Assert.NotNull(Find("CanvasDidRemoveAds"));
	}

	[Fact]
	public void DayNightFlipsTheGrid() {
		Start();
		SpriteRenderer grid = Find("BackgroundGrid").GetComponent<SpriteRenderer>();
		Assert.Equal(("Skin/Skin1Grid", Utilities.hexToColor("#444444")), (grid.sprite.name, grid.color));
		Do("tap DayNight");
		Assert.True(Data.isDayMode);
		Assert.Equal(("Skin/Skin1GridD", Utilities.hexToColor("#DADADA")), (grid.sprite.name, grid.color));
	}

	[Fact]
	public void ExitQuitsAndSaves() {
		Start();
		Data.numMagicHat = 7;
		Do("tap ExitText");
		Assert.True(Host.quit);
		Assert.Equal(7, SaveLoad.LoadGame().numMagicHat);
	}

	[Fact]
	public void MenuLogoAnimatesAndBackgroundCovers() {
		Start();
		// Stub tweens end at once, so the logo already holds its final rotation and scale. The
		// background width is checked to four decimals, since 12.8/12 is about 1.0667.
		Assert.Equal(-180, Find("Halo").transform.rotation.eulerAngles.z);
		Assert.Equal(Vector3.one * 1.1f, Find("Crown").transform.localScale);
		Assert.Equal(12.8f / 12, Find("Background").transform.localScale.x, 4);
	}

	[Fact]
	public void PlacingScoresClearsSavesAndResumes() {
		Start();
		// Row 0 is full from x 2 to 9 and column 0 from row 2 down, and the square is the only
		// waiting block.
		Save(10, "Classic", new[] { "..aaaaaaaa", "", "a", "a", "a", "a", "a", "a", "a", "a" }, Square);
		Play(10, "Classic");
		Do("place 0 9 9");
		// Placing at 9 9 is refused: nothing is scored, and the square returns to its list
		// position.
		Assert.Equal((1, 0), (Blocks.Count, Game.pointsScored));
		Assert.Equal(Waiting(0).GetComponent<Block>().posInBlockList.ToString(), Waiting(0).transform.position.ToString());
		Do("place 0 0 0");
		// The square at 0 0 completes row 0 and column 0, so both clear and only cell 1,1 stays
		// filled. The test expects 34 points for this, followed by three new blocks.
		Assert.Equal(34, Game.pointsScored);
		Assert.Equal("34", TextOf("Score"));
		Assert.Equal(3, Blocks.Count);
		string board = Filled();
		Assert.Equal("..........|.#........|" + string.Concat(Enumerable.Repeat("..........|", 8)), board);
		// Going Home and starting the same size and mode again must bring back both the score and
		// the board.
		Do("tap Pause", "tap Home", "tap Play10x10", "tap Classic");
		Assert.Equal(34, Game.pointsScored);
		Assert.Equal(board, Filled());
	}

	[Fact]
	public void GameOverKeepsBestScoreAndRestarts() {
		Start();
		// The dot adds one point to the saved 100, so 101 becomes the best score and the finished
		// game is dropped from progress.
		Save(10, "Classic", Holes(), Dot, Square, Square).pointsScored = 100;
		Play(10, "Classic");
		Do("place 0 0 0");
		Assert.Equal(GameController.GameState.GameOver, Game.gameState);
		Assert.Equal(101, Data.bestScored[0]);
		Assert.Null(Progress.progressClassic[0]);
		Assert.Equal("101", TextOf("FinalPoints"));
		Assert.Contains("ad: interstitial", output.ToString());
		Do("tap Restart");
		Assert.Equal((GameController.GameState.Playing, "0", 3), (Game.gameState, TextOf("Score"), Blocks.Count));
		Assert.DoesNotContain('#', Filled());
	}

	[Fact]
	public void HintPulsesAFittingBlockUntilTouched() {
		Start();
		Play(10, "Classic");
		GameObject block = Waiting(0);
		Vector3 scale = block.transform.localScale;
		// The stub ends the pulse tween at once, so after the wait the first block sits at exactly
		// 1.5 times its scale. Touching the block must restore its scale.
		Do("wait 10");
		Assert.Equal(scale * 1.5f, block.transform.localScale);
		Touch(TouchPhase.Began, block.transform.position);
		Touch(TouchPhase.Moved, new Vector3(-3, 5.5f));
		Touch(TouchPhase.Ended, new Vector3(-3, 5.5f));
		Assert.Equal(scale, block.transform.localScale);
	}

	[Fact]
	public void MagicHatSwapsForASmallBlock() {
		Start();
		Save(10, "Classic", new string[0], Bar, Bar, Bar);
		Play(10, "Classic");
		Do("hat 1");
		// Hats start at 3 and one is spent. Length of a 2D array counts every cell, so the new
		// block has at most four cells, and the saved game must hold the same matrix.
		Assert.Equal(2, Data.numMagicHat);
		Assert.Equal("2", TextOf("Hats"));
		Block small = Waiting(1).GetComponent<Block>();
		Assert.True(small.renderMatrix.Length <= 4);
		Assert.Equal(small.renderMatrix, Progress.progressClassic[0].blockList[1].matrix);
	}

	[Fact]
	public void HatShopBuysHatsAndShowsTheTutorial() {
		Start();
		Play(10, "Classic");
		// The stub market cancels Buy, so hats stay at 3 until the purchase event adds three more.
		Do("tap HatShop", "tap Buy");
		Assert.Equal("3", TextOf("Hats"));
		StoreEvents.OnMarketPurchase(InAppAssets.THREE_MAGIC_HATS_PACK, "", new Dictionary<string, string>());
		Assert.Equal("6", TextOf("Hats"));
		Data.isAdmobEnable = false;
		Do("tap NoAds");
		Assert.NotNull(Find("CanvasDidRemoveAds"));
		Do("tap Close", "tap Question");
		Assert.Equal("1/2", TextOf("Page"));
		Do("tap Next");
		Assert.Equal("2/2", TextOf("Page"));
		Assert.NotNull(Find("Content2"));
		Do("tap Next");
		Assert.Null(Find("CanvasMagicHatTutorial"));
		Do("tap Back");
		Assert.Null(Find("CanvasBuyMagicHat"));
	}

	[Fact]
	public void BombExplodesAndEndsTheGame() {
		Start();
		// The saved bomb at 3,3 holds 1, a colour tile sits at 5,5, and four placements are
		// already counted. After the dot at 0,0, the test expects a bomb of 9 on one of those two
		// tiles and the old bomb to end the game.
		Save(10, "Bomb", new[] { "", "", "", "...1", "", ".....a" }, Dot, Dot, Dot).bombGenerateCount = 4;
		Play(10, "Bomb");
		Do("place 0 0 0");
		Assert.Contains(new[] { Board.matrixFill[0, 0], Board.matrixFill[5, 5] }, t => t.GetComponent<Tile>().bombCount == 9);
		Assert.Equal(GameController.GameState.GameOver, Game.gameState);
		Assert.Equal("BOMB EXPLODED", TextOf("Title"));
	}

	[Fact]
	public void FifthPlacementThatEmptiesTheBoardAddsNoBomb() {
		Start();
		Save(10, "Bomb", new[] { "aaaaaaaaa." }, Dot, Dot, Dot).bombGenerateCount = 4;
		Play(10, "Bomb");
		// The command runs on a task with a ten-second limit, so a placement that never returns
		// fails the test instead of hanging it. The dot at 9 0 completes row 0.
		Assert.True(System.Threading.Tasks.Task.Run(() => Do("place 0 9 0")).Wait(10000));
		// The emptied board gets no bomb even though this was the fifth placement, and the count
		// goes back to 0.
		Assert.Equal((GameController.GameState.Playing, 0), (Game.gameState, Board.bombGenerateCount));
		Assert.DoesNotContain('#', Filled());
	}

	[Fact]
	public void PauseMenuRestartsTogglesAndResumes() {
		Start();
		Play(10, "Classic");
		Do("place 0 0 0", "tap Pause");
		Assert.Equal(GameController.GameState.Pause, Game.gameState);
		Do("tap Sound", "tap Music");
		Assert.True(Data.isSoundOff && Data.isMusicOff);
		Assert.False(AudioManager.AudioSourceButton().enabled || AudioManager.AudioSourceMusic().enabled);
		// As with the skin grid, the sprite names are the paths of the off art.
		Assert.Equal("UI/SoundOff", Find("Sound").GetComponent<Image>().sprite.name);
		Assert.Equal("UI/MusicOff", Find("Music").GetComponent<Image>().sprite.name);
		Do("tap Resume");
		Assert.Equal(GameController.GameState.Playing, Game.gameState);
		Assert.Null(Find("CanvasPause"));
		Do("tap Pause", "tap Restart");
		Assert.Null(Progress.progressClassic[0]);
		Assert.Equal((GameController.GameState.Playing, 0, 3), (Game.gameState, Game.pointsScored, Blocks.Count));
		Assert.DoesNotContain('#', Filled());
		Do("tap Pause", "tap Home");
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void NextSkinReskinsBoardAndBlocks() {
		Start();
		Save(10, "Classic", new[] { "c" }, Dot, Dot, Dot);
		Play(10, "Classic");
		Do("tap NextSkin");
		Assert.Equal(1, Data.currentSkinIndex);
		// The saved 'c' is colour index 2, and once the skin index goes from 0 to 1 it shows as
		// sprite 3 of the second skin.
		Assert.Equal("Skin/Skin2/3", Board.matrixFill[0, 0].GetComponent<SpriteRenderer>().sprite.name);
		Assert.StartsWith("Skin/Skin2/", Waiting(0).GetComponent<Block>().matrix[0, 0].GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void TetrisPauseKeepsProgressAndResumes() {
		Start();
		Do("tap PlayTetris");
		// The score is set directly. It must survive Home and a fresh start of the scene, and
		// Restart must zero both the score and the saved Tetris progress.
		GameManager.score = 50;
		Do("tap Pause");
		Assert.True(GameManager.isPaused);
		Do("tap Sound", "tap Resume");
		Assert.False(GameManager.isPaused);
		Assert.Contains("analytics: Pause Game MainTetrisGame / Click / Sound On/Off", output.ToString());
		Do("tap Pause", "tap Home");
		GameManager.score = 0;
		Do("tap PlayTetris");
		Assert.Equal(50, GameManager.score);
		Do("tap Pause", "tap Restart");
		Assert.Equal(0, GameManager.score);
		Assert.Equal(0, SaveLoadProgress.LoadGame().progressTetris);
	}

	[Fact]
	public void TetrisGameOverCountsUpTheScore() {
		Start();
		Do("tap PlayTetris");
		GameManager.score = 70;
		// The game-over panel is built straight from its prefab, and Player.Run then lets it show
		// the score set above.
		Object.Instantiate(Resources.Load("Prefab/CanvasGameOverTetris"));
		Player.Run(Player.FramesAfterCommand);
		Assert.Equal("70", TextOf("FinalPoints"));
		Do("tap Restart");
		Assert.Equal(0, GameManager.score);
		Object.Instantiate(Resources.Load("Prefab/CanvasGameOverTetris"));
		Do("tap Home");
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void BackgroundSavesAndReturnsTheDraggedBlock() {
		Start();
		Play(10, "Classic");
		// The save file is removed first, so finding it again proves that the pause wrote it. The
		// block is mid-drag at the origin when the pause comes.
		File.Delete(Application.persistentDataPath + "/savedGames.gd");
		GameObject block = Waiting(2);
		Vector3 position = block.transform.position, scale = block.transform.localScale;
		Touch(TouchPhase.Began, position);
		Touch(TouchPhase.Moved, Vector3.zero);
		Do("pause");
		Assert.True(File.Exists(Application.persistentDataPath + "/savedGames.gd"));
		Do("resume");
		Assert.Contains("ad: interstitial", output.ToString());
		Assert.Equal((position.ToString(), scale), (block.transform.position.ToString(), block.transform.localScale));
	}

	[Fact]
	public void CorruptSaveGivesDefaults() {
		File.WriteAllText(Application.persistentDataPath + "/savedGames.gd", "not a save");
		File.WriteAllText(Application.persistentDataPath + "/savedProgress.gd", "not a save");
		Start();
		Assert.Equal((3, true), (Data.numMagicHat, Data.isAdmobEnable));
		Assert.Null(Progress.progressClassic[0]);
	}

	[Fact]
	public void GradientColoursVerticesByHeight() {
		Gradient gradient = new GameObject("Title").AddComponent<Gradient>();
		gradient.bottomColor = new Color32(0, 0, 0, 255);
		gradient.topColor = new Color32(200, 100, 40, 255);
		// Heights 10, 0 and 40 span bottom 0 to top 40, so the first vertex sits a quarter of the
		// way up and should get red 50, a quarter of 200. The last vertex gets the full top
		// colour.
		List<UIVertex> vertices = new[] { 10f, 0f, 40f }.Select(y => new UIVertex { position = new Vector3(0, y) }).ToList();
		gradient.ModifyMesh(new VertexHelper(vertices));
		Assert.Equal(new[] { (byte)50, (byte)0, (byte)200 }, vertices.Select(v => v.color.r));
		Assert.Equal(new Color32(200, 100, 40, 255), vertices[2].color);
	}
}
