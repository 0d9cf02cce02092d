// The game's scenes and prefabs as the engine's scene files would hold them, built in code: every
// field that a script reads is wired, every button is there by name with its click sound.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every scene and prefab from code: Register hands each builder to Host under the scene
/// name or Resources path the game loads, and the helpers below create named objects sized by
/// RectTransform so Player can find them by name and tap them.
/// </summary>
public static class Scenes {
	public const string First = "FirstScene";

	public static void Register() {
		Host.RegisterScene(First, BuildFirstScene);
		Host.RegisterScene("MainMenuScene", BuildMainMenu);
		Host.RegisterScene("GameScene", BuildGameScene);
		Host.RegisterScene("MainTetrisGame", BuildTetrisScene);
		// Prefab builders are keyed by the path passed to Resources.Load, such as
		// Prefab/CanvasPauseTetris that GameManager.PauseGame loads.
		Host.RegisterPrefab("Prefab/Tile", () => {
			GameObject tile = new GameObject("Tile");
			// A one-unit tile centred on its pivot, from -0.5 to 0.5 on each axis.
			tile.AddComponent<RectTransform>().rect = new Rect(-0.5f, -0.5f, 1, 1);
			tile.AddComponent<SpriteRenderer>();
			tile.AddComponent<Tile>();
			return tile;
		});
		Host.RegisterPrefab("Prefab/Block", () => {
			GameObject block = new GameObject("Block");
			// The Block prefab loads the Tile prefab for its tilePrefab when it is built.
			block.AddComponent<Block>().tilePrefab = Prefab("Prefab/Tile");
			block.AddComponent<BoxCollider>();
			return block;
		});
		Host.RegisterPrefab("Prefab/Particle", () => {
			GameObject particle = new GameObject("Particle");
			particle.AddComponent<ParticleSystem>();
			return particle;
		});
		Host.RegisterPrefab("Bomb", () => {
			GameObject bomb = new GameObject("Bomb");
			// The count label starts at "9" and the warning child starts hidden.
			bomb.AddComponent<Bomb>().textBombCount = Label(bomb, "BombCount", "9");
			GameObject warning = Child(bomb, "BombWarning");
			warning.AddComponent<BombWarning>();
			warning.AddComponent<Animator>().events["isExploded"] = "didExploded";
			warning.SetActive(false);
			return bomb;
		});
		Host.RegisterPrefab("Prefab/CanvasNewGame", () => {
			CanvasNewGame panel = Panel<CanvasNewGame>("CanvasNewGame");
			Button(panel.panelMain, "Classic", panel.ButtonClassic);
			Button(panel.panelMain, "Bomb", panel.ButtonBombMode);
			Button(panel.panelMain, "Hard", panel.ButtonHardMode);
			Button(panel.panelMain, "Close", panel.HidePanelMain);
			return panel.gameObject;
		});
		Host.RegisterPrefab("Prefab/CanvasSelectSkin", () => {
			CanvasSelectSkin panel = Panel<CanvasSelectSkin>("CanvasSelectSkin");
			panel.imageLight = Picture(panel.panelMain, "Light", "UI/Light");
			// Four buttons, one for each of the four skins ThemeModeController holds; their names
			// Skin1 to Skin4 are what tap takes.
			panel.buttons = new Button[4];
			for (int i = 0; i < panel.buttons.Length; i++) {
				// A copy per pass: the lambda would otherwise capture the loop's single i and
				// every button would select index 4.
				int index = i;
				panel.buttons[i] = Button(panel.panelMain, "Skin" + (i + 1), () => panel.ButtonSelect(index));
				// x = 150 i - 225 spaces them 150 apart around the centre: -225, -75, 75, 225.
				panel.buttons[i].transform.localPosition = new Vector3(150 * i - 225, 0);
			}
			Button(panel.panelMain, "Back", panel.ButtonBack);
			return panel.gameObject;
		});
		Host.RegisterPrefab("Prefab/CanvasDidRemoveAds", () => {
			// Built on the base CanvasGame, with only a message and a Close button.
			CanvasGame panel = Panel<CanvasGame>("CanvasDidRemoveAds");
			Label(panel.panelMain, "Message", "Ads removed");
			Button(panel.panelMain, "Close", panel.HidePanelMain);
			return panel.gameObject;
		});
		Host.RegisterPrefab("Prefab/CanvasBuyMagicHat", () => {
			CanvasBuyMagicHat panel = Panel<CanvasBuyMagicHat>("CanvasBuyMagicHat");
			Button(panel.panelMain, "Buy", panel.ButtonBuyMagicHat);
			Button(panel.panelMain, "NoAds", panel.ButtonNoAds);
			Button(panel.panelMain, "Question", panel.ButtonQuestion);
			Button(panel.panelMain, "Back", panel.ButtonBack);
			return panel.gameObject;
		});
		Host.RegisterPrefab("Prefab/CanvasMagicHatTutorial", () => {
			CanvasMagicHatTutorial panel = Panel<CanvasMagicHatTutorial>("CanvasMagicHatTutorial");
			// The tutorial opens on 1/2 with the second text hidden.
			panel.textPage = Label(panel.panelMain, "Page", "1/2");
			panel.textContent1 = Label(panel.panelMain, "Content1", "Drop a block on the magic hat to swap it for a small one.");
			panel.textContent2 = Label(panel.panelMain, "Content2", "Every 1000 points earns a hat.");
			panel.textContent2.gameObject.SetActive(false);
			Button(panel.panelMain, "Next", panel.ButtonNextPage);
			return panel.gameObject;
		});
		// Both pause prefabs come from PausePanel and differ only in isTetris.
		Host.RegisterPrefab("Prefab/CanvasPause", () => PausePanel(false));
		Host.RegisterPrefab("Prefab/CanvasPauseTetris", () => PausePanel(true));
		Host.RegisterPrefab("Prefab/CanvasGameOver", () => {
			CanvasGameOver panel = Panel<CanvasGameOver>("CanvasGameOver");
			panel.textTitle = Label(panel.panelMain, "Title", "NO MORE MOVES");
			panel.textFinalPoints = Label(panel.panelMain, "FinalPoints", "0");
			panel.mainImage = Picture(panel.panelMain, "MainImage", "UI/GameOver");
			// The message panel hangs on the canvas rather than on panelMain, so it is a sibling
			// of the sliding panel.
			panel.panelMessage = Ui(panel.gameObject, "PanelMessage", 600, 200);
			panel.imageMessage = Picture(panel.panelMessage, "ImageMessage", "UI/Message");
			panel.spriteMessageBombExploded = Resources.Load<Sprite>("UI/MessageBombExploded");
			panel.spriteBombExploded = Resources.Load<Sprite>("UI/BombExploded");
			panel.panelLeftHand = Ui(panel.panelMain, "LeftHand", 100, 100);
			panel.panelRightHand = Ui(panel.panelMain, "RightHand", 100, 100);
			Button(panel.panelMain, "Restart", panel.RestartGame);
			Button(panel.panelMain, "Home", panel.BackToHome);
			return panel.gameObject;
		});
		Host.RegisterPrefab("Prefab/CanvasGameOverTetris", () => {
			CanvasGameOverTetris panel = Panel<CanvasGameOverTetris>("CanvasGameOverTetris");
			panel.textFinalPoints = Label(panel.panelMain, "FinalPoints", "0");
			Button(panel.panelMain, "Restart", panel.RestartGame);
			Button(panel.panelMain, "Home", panel.BackToHome);
			return panel.gameObject;
		});
	}

	static void BuildFirstScene() {
		// Built in the first scene: among the services is the ad script, whose Awake keeps it
		// across scene loads.
		Camera().AddComponent<MainCameraLoadScene>();
		new GameObject("GAv3").AddComponent<GoogleAnalyticsV3>();
		new GameObject("GlobalServices").AddComponent<GlobalServices>();
		new GameObject("Admob").AddComponent<GoogleMobileAdsDemoScript>();
		GameObject audioObject = new GameObject("AudioManager");
		AudioManager audio = audioObject.AddComponent<AudioManager>();
		// Reflection fills every public AudioClip field with a clip named after the field, and
		// every AudioClip[] field with two clips named the field plus a and b, so no sound field
		// is null and each clip can be told apart by name.
		foreach (FieldInfo field in typeof(AudioManager).GetFields()) {
			if (field.FieldType == typeof(AudioClip)) {
				field.SetValue(audio, new AudioClip { name = field.Name });
			} else if (field.FieldType == typeof(AudioClip[])) {
				field.SetValue(audio, new[] { new AudioClip { name = field.Name + "a" }, new AudioClip { name = field.Name + "b" } });
			}
		}
		// Three sources on one object: general sounds, button clicks preloaded with buttonClicked,
		// and music that starts playing here with musicBackground.
		audio.audioSource = audioObject.AddComponent<AudioSource>();
		audio.audioSourceButton = audioObject.AddComponent<AudioSource>();
		audio.audioSourceButton.clip = audio.buttonClicked;
		audio.audioSourceMusic = audioObject.AddComponent<AudioSource>();
		audio.audioSourceMusic.clip = audio.musicBackground;
		audio.audioSourceMusic.Play();
	}

	static void BuildMainMenu() {
		Camera();
		Background();
		// The logo canvas spans the screen width and is 400 pixels high; its three blocks share
		// one sprite.
		GameObject logo = Ui(null, "CanvasLogo", Screen.width, 400);
		CanvasLogo canvasLogo = logo.AddComponent<CanvasLogo>();
		canvasLogo.imgHalo = Picture(logo, "Halo", "UI/Halo");
		canvasLogo.imgCrown = Picture(logo, "Crown", "UI/Crown");
		canvasLogo.imgBlocks = new[] { Picture(logo, "LogoBlock1", "UI/LogoBlock"), Picture(logo, "LogoBlock2", "UI/LogoBlock"), Picture(logo, "LogoBlock3", "UI/LogoBlock") };
		CanvasMainMenu menu = Panel<CanvasMainMenu>("CanvasMainMenu");
		Button(menu.panelMain, "Play10x10", menu.ButtonPlay10x10);
		Button(menu.panelMain, "Play11x11", menu.ButtonPlay11x11);
		Button(menu.panelMain, "Play12x12", menu.ButtonPlay12x12);
		Button(menu.panelMain, "PlayTetris", menu.ButtonPlayTetris);
		Button(menu.panelMain, "Leader", menu.ButtonLeader);
		Button(menu.panelMain, "Settings", menu.ButtonSettings);
		Button(menu.panelMain, "Rate", menu.ButtonRate);
		Button(menu.panelMain, "NoAds", menu.ButtonNoAds);
		Button(menu.panelMain, "DayNight", menu.ButtonToogleDayNight);
		// The Exit label is plain text carrying ExitTextScript, not a Button, so tap reaches it
		// through OnMouseUp.
		Label(menu.panelMain, "ExitText", "Exit").gameObject.AddComponent<ExitTextScript>();
	}

	// Layout on the 720 x 1280 screen (12.8 world units high): the ad strip and the waiting
	// blocks at the bottom, the board in the middle, the menu bar with the hat at the top.
	static void BuildGameScene() {
		Camera();
		Background();
		// CanvasMain is full screen; the menu bar (150 high) and the ad strip (100 high) are its
		// children.
		GameObject canvas = Ui(null, "CanvasMain", Screen.width, Screen.height);
		canvas.AddComponent<Canvas>();
		GameObject menuBar = Ui(canvas, "PanelMainMenu", Screen.width, 150);
		GameObject admob = Ui(canvas, "PanelAdmob", Screen.width, 100);

		GameObject boardObject = new GameObject("Board");
		Board board = boardObject.AddComponent<Board>();
		// BoardBounds sits inside BoardBgr, and both start at 1 x 1; Board holds their
		// RectTransforms.
		GameObject boardBgr = Ui(boardObject, "BoardBgr", 1, 1);
		board.boardBgrRT = boardBgr.GetComponent<RectTransform>();
		board.boundsRT = Ui(boardBgr, "BoardBounds", 1, 1).GetComponent<RectTransform>();
		board.sampleTile1 = Child(boardObject, "SampleTile1");
		board.sampleTile2 = Child(boardObject, "SampleTile2");
		board.testTile = Child(boardObject, "TestTile");
		board.spriteRenderShadow1 = Child(boardObject, "Shadow1").AddComponent<SpriteRenderer>();
		board.spriteRenderShadow2 = Child(boardObject, "Shadow2").AddComponent<SpriteRenderer>();
		board.tilePrefab = Prefab("Prefab/Tile");
		board.particleExplosionPrefab = Prefab("Prefab/Particle").GetComponent<ParticleSystem>();
		board.spriteTileBgr = Resources.Load<Sprite>("UI/TileBgr");

		GameObject blockListObject = new GameObject("BlockList");
		BlockList blockList = blockListObject.AddComponent<BlockList>();
		blockList.blockPrefab = Prefab("Prefab/Block");
		blockList.tilePrefab = Prefab("Prefab/Tile");
		blockList.listBlockBgr = new[] { Ui(blockListObject, "BlockBgr1", 1, 1), Ui(blockListObject, "BlockBgr2", 1, 1), Ui(blockListObject, "BlockBgr3", 1, 1) };

		GameController game = new GameObject("GameController").AddComponent<GameController>();
		// The same canvas and menu bar go into both field names GameController has for each.
		game.canvasMain = game.mainCanvas = canvas.GetComponent<Canvas>();
		game.panelMainMenu = game.menuPanel = menuBar;
		game.panelAdmob = admob;
		game.board = boardObject;
		game.blockList = blockListObject;
		game.blockPrefab = blockList.blockPrefab;
		// Hat objects are placed in world units; HatBounds, the point Player.Hat drags to, sits on
		// the hat at (2.6, 5.5) and the hat count 0.6 lower.
		game.magicHatPos = Child(null, "MagicHatPos", new Vector3(2.6f, 5.5f));
		game.magicHat = Child(null, "MagicHat");
		game.magicHat.AddComponent<SpriteRenderer>();
		game.hatBounds = Child(null, "HatBounds", new Vector3(2.6f, 5.5f));
		game.hatBounds.transform.localScale = new Vector3(1.4f, 1.4f, 1);
		game.hatBounds.AddComponent<BoxCollider2D>();
		game.hatPosition = Child(null, "HatCountPos", new Vector3(2.6f, 4.9f));
		game.magicWandParent = Child(null, "MagicWand");
		game.particleMagicHatApply = Child(null, "HatParticle");
		game.particleMagicHatApply.AddComponent<ParticleSystem>();
		game.textPointsScored = Label(menuBar, "Score", "0");
		game.textBestScore = Label(menuBar, "Best", "0");
		game.textNumMagicHat = Label(menuBar, "Hats", "0");
		// PointsAdd and PanelHatAdd start hidden.
		game.textPointsAdd = Label(canvas, "PointsAdd", "");
		game.textPointsAdd.gameObject.SetActive(false);
		game.panelNumHatAdd = Ui(canvas, "PanelHatAdd", 200, 80);
		game.textNumHatAdd = Label(game.panelNumHatAdd, "HatAdd", "+1");
		game.panelNumHatAdd.SetActive(false);
		Button(menuBar, "Pause", game.PauseGame);
		Button(menuBar, "HatShop", game.ShowCanvasBuyMagicHat);
		Button(menuBar, "NextSkin", game.ChangeToNextSkin);
	}

	static void BuildTetrisScene() {
		Camera();
		Background();
		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		// The Tetris scene gets only its manager and a Pause button.
		Button(Ui(null, "CanvasTetris", Screen.width, Screen.height), "Pause", manager.PauseGame);
	}

	static GameObject PausePanel(bool isTetris) {
		CanvasPause panel = Panel<CanvasPause>("CanvasPause");
		panel.isTetris = isTetris;
		panel.spriteSoundOn = Resources.Load<Sprite>("UI/SoundOn");
		panel.spriteSoundOff = Resources.Load<Sprite>("UI/SoundOff");
		panel.spriteMusicOn = Resources.Load<Sprite>("UI/MusicOn");
		panel.spriteMusicOff = Resources.Load<Sprite>("UI/MusicOff");
		Button(panel.panelMain, "Restart", panel.RestartGame);
		Button(panel.panelMain, "Home", panel.BackToHome);
		panel.buttonToogleSound = Button(panel.panelMain, "Sound", panel.ToogleSound);
		panel.buttonToogleMusic = Button(panel.panelMain, "Music", panel.ToogleMusic);
		// Button() added an Image to each button, so these find the images whose sprites the on
		// and off pairs above can replace.
		panel.imgButtonToogleSound = panel.buttonToogleSound.GetComponent<Image>();
		panel.imgButtonToogleMusic = panel.buttonToogleMusic.GetComponent<Image>();
		Button(panel.panelMain, "Resume", panel.HidePanelMain);
		return panel.gameObject;
	}

	static GameObject Camera() {
		GameObject camera = new GameObject("Main Camera");
		// orthographicSize 6.4 makes the view 12.8 units high; on a 720 x 1280 screen that is 100
		// pixels per unit and 7.2 units wide, as Utilities.OrthographicBounds computes it.
		camera.AddComponent<Camera>().orthographicSize = 6.4f;
		camera.AddComponent<MainCameraController>();
		return camera;
	}

	// The background covers the view; the grid above it follows the skin and the day mode.
	static void Background() {
		// A 9 x 12 background; the grid object with ThemeModeController is what show prints with
		// its colour.
		GameObject background = Ui(null, "Background", 9, 12);
		background.AddComponent<SpriteRenderer>();
		background.AddComponent<BackgroundResize>();
		GameObject grid = Child(null, "BackgroundGrid");
		grid.AddComponent<SpriteRenderer>();
		grid.AddComponent<ThemeModeController>();
	}

	// A full-screen canvas whose main panel slides in, over a dimmed background.
	static T Panel<T>(string name) where T : CanvasGame, new() {
		GameObject canvas = Ui(null, name, Screen.width, Screen.height);
		canvas.AddComponent<Canvas>();
		T panel = canvas.AddComponent<T>();
		panel.panelBgr = Picture(canvas, "PanelBgr", null).gameObject;
		panel.panelMain = Ui(canvas, "PanelMain", 600, 800);
		return panel;
	}

	static GameObject Prefab(string path) { return (GameObject)Resources.Load(path); }

	static GameObject Child(GameObject parent, string name, Vector3 position = default(Vector3)) {
		GameObject child = new GameObject(name);
		if (parent != null) child.transform.parent = parent.transform;
		// Position is set after parenting, so it is relative to the parent, or to the world origin
		// when there is none.
		child.transform.localPosition = position;
		return child;
	}

	static GameObject Ui(GameObject parent, string name, float width, float height) {
		GameObject ui = Child(parent, name);
		// The rect is centred on the pivot: width 200 runs from -100 to 100.
		ui.AddComponent<RectTransform>().rect = new Rect(-width / 2, -height / 2, width, height);
		return ui;
	}

	static Text Label(GameObject parent, string name, string text) {
		Text label = Ui(parent, name, 200, 80).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Image Picture(GameObject parent, string name, string sprite) {
		Image image = Ui(parent, name, 100, 100).AddComponent<Image>();
		// A null path leaves the image without a sprite, which show then skips.
		image.sprite = sprite == null ? null : Resources.Load<Sprite>(sprite);
		return image;
	}

	static Button Button(GameObject parent, string name, Action onClick) {
		GameObject ui = Ui(parent, name, 200, 80);
		ui.AddComponent<Image>();
		ButtonAudioSource click = ui.AddComponent<ButtonAudioSource>();
		click.audioSource = AudioManager.AudioSourceButton();
		Button button = ui.AddComponent<Button>();
		// The click sound is added first, so onClick starts it before running the handler.
		button.onClick.AddListener(click.PlayButtonClicked);
		button.onClick.AddListener(onClick);
		return button;
	}
}
