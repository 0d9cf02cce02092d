/*
 * Sets up the play scene and runs the block-dragging game. Start builds the layout from the
 * camera's view, stacking the banner strip, the block list, the board and the menu from the bottom
 * up, and restores any saved progress for the current mode and board width. Update turns single
 * touches into drags of the block-list pieces. A piece dropped on the board scores points. A piece
 * dropped on the hat area spends a magic hat to swap it for a small block. After each change the
 * progress is saved, and the board is asked whether any piece still fits, which decides game over.
 * The static mode and the static instance pointer are shared with other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	/// <summary>
	/// Static, so it keeps its value across scene loads. It must be set before Start runs, because
	/// Start passes it to the Board and uses it to choose the saved-progress and best-score slots.
	/// </summary>
	public static GameMode gameMode = GameMode.Classic;
	private GameData gameData;
    public GameState gameState;
	private Bounds cameraBounds;
	private float admobHeight;

	/// <summary>
	/// Set in Start and cleared in OnDestroy. GlobalServices checks it for null to decide whether a
	/// hat purchase can update the on-screen count.
	/// </summary>
	public static GameController sharedGameController = null;

	// main menu
	public Canvas canvasMain;
	public GameObject panelMainMenu;
	public GameObject panelAdmob;
	public GameObject board;
	public GameObject blockList;
	public GameObject blockPrefab;
	public GameObject menuPanel;
	public GameObject magicHatPos;
	public GameObject magicHat;
	public GameObject hatBounds;
	public GameObject hatPosition;
	public GameObject magicWandParent;
	public GameObject particleMagicHatApply;
	public GameObject panelNumHatAdd;
	public Text textNumHatAdd;
	public Text textNumMagicHat;
	public Text textPointsAdd;
	public Text textPointsScored;
	public Text textBestScore;
	public Canvas mainCanvas;

    public GameObject canvasGameOver;
	public int pointsScored;
	int lastPointsScored;
	float pointsAnimDuration;
    /// <summary>
    /// The number of 1000-point milestones already rewarded with a hat, compared against
    /// pointsScored / 1000 after each drop.
    /// </summary>
    int currentNumHatAdded;

	GameObject gameObjectToDrag;

	bool draggingMode;
    /// <summary>
    /// The lift added to a dragged block so it sits above the finger. It is recomputed at each
    /// touch start from the block's height.
    /// </summary>
    Vector3 deltaVector = new Vector3(0, 1, 0);
	/// <summary>
	/// The touch's world position minus the block's position when the drag began, so the block
	/// keeps its grip point instead of jumping to the finger.
	/// </summary>
	Vector3 offset;
	Vector3 v3Target;
	Vector3 touchWorldPos;

	/// <summary>
	/// These hold the dragged block's start position, scale and list slot, so a rejected drop can
	/// send it back.
	/// </summary>
	Vector3 dragObjectOriginal;
	Vector3 localScaleOriginal;
	Vector3 localPosOriginal;
	Vector3 dragToPoint;

	/// <summary>
	/// Seconds since the last block touch. Once it reaches 10, a hint is shown.
	/// </summary>
	float hintTime = 0;

	/// <summary>
	/// The block returned by Board.CheckGameOver. A null result after a drop ends the game, and a
	/// non-null one is the block that plays the hint animation.
	/// </summary>
	GameObject blockHint;
	/// <summary>
	/// Saved before the hint animation starts, so StopRunHintAnimation can restore the block's real
	/// scale.
	/// </summary>
	Vector3 blockHintScale = Vector3.zero;
	bool isShowHint;

	public enum GameState{
        Playing,
		Pause,
		GameOver,
	}

	public enum GameMode{
		None,
		Classic,
		Bomb,
		Hard
	}

	void Start () {

		GlobalServices.googleAnalytics.LogScreen("Game");
		GameProgress1010 gameProgress = GetGameProgress();

		BlockRandomData.RandomShapeColors();

		gameData = GameData.getSharedGamedata();
		gameState = GameState.Playing;

		sharedGameController = this;

		UpdateBestScoreText();
		UpdateNumMagicHatText();

		// The layout below works in world units from the bottom of the view. For example, if the
		// camera is 10 high (half height 5) and the banner is 1.5, the block list is also 1.5 high
		// and centred at 1.5 + 0.75 - 5 = -2.75.
		cameraBounds = Utilities.OrthographicBounds();
		float cameraHalfWidth = cameraBounds.size.x / 2f;
		float cameraHalfHeight = cameraBounds.size.y / 2f;

		// UI size divided by 100 gives world units, so 100 canvas units equal one world unit.
		// The canvas offsets below multiply by 100 for the same reason. Example: a 150-unit banner
		// is 1.5 world units high.
		admobHeight = panelAdmob.GetComponent<RectTransform> ().rect.size.y/100f;

		RectTransform mainCanvasRect = canvasMain.GetComponent<RectTransform> ();
		// Sizes the canvas to the camera rectangle, using 100 canvas units per world unit, so the
		// UI fills the view.
		mainCanvasRect.offsetMax = new Vector2 (cameraHalfWidth * 100, cameraHalfHeight * 100);
		mainCanvasRect.offsetMin = new Vector2 (-cameraHalfWidth * 100, -cameraHalfHeight * 100);

		float blockListHeight = admobHeight;
		blockList.GetComponent<BlockList> ().blockListHeight = blockListHeight;
		Vector3 blockListPos = blockList.transform.position;
		blockListPos.y = admobHeight + blockListHeight / 2 - cameraHalfHeight;
		blockList.transform.position = blockListPos;

		float menuHeight = panelMainMenu.GetComponent<RectTransform> ().rect.size.y/100f;

        magicHat.transform.position = magicHatPos.transform.position;
        textNumMagicHat.transform.position = hatPosition.transform.position;

        // The board takes the height left over. Continuing the example with a 1-unit menu: 10 -
        // 1.5 - 1.5 - 1 = 6, centred at -5 + 1.5 + 1.5 + 3 = 1, so it spans -2 to 4 and the menu
        // covers 4 to 5.
        float boardHeight = cameraHalfHeight * 2 - admobHeight  - blockListHeight - menuHeight;
		Board boardScript = board.GetComponent<Board> ();
		// The mode is handed to the board before InitBoard runs.
		boardScript.gameMode = gameMode;
		Vector3 boardPos = board.transform.position;
		boardPos.y = -cameraHalfHeight + admobHeight + blockListHeight + boardHeight / 2;
		board.transform.position = boardPos;
		// With a saved game, the board matrix, the bomb counter, the pending blocks and the score
		// are restored. Otherwise an empty board and new random blocks are used.
		if (gameProgress != null) {
			boardScript.InitBoard (boardHeight, gameProgress.matrix);
			boardScript.bombGenerateCount = gameProgress.bombGenerateCount;
			blockList.GetComponent<BlockList> ().RandomBlocks (gameProgress.blockList);
			// Example: a saved score of 2350 gives currentNumHatAdded 2, so the next hat comes
			// when a drop takes the score to 3000 or more.
			pointsScored = gameProgress.pointsScored;
			// Hats for the 1000-point milestones already passed were given before.
			currentNumHatAdded = pointsScored / 1000;
			UpdatePointsScoredText ();
		} else {
            boardScript.InitBoard (boardHeight, null);
			blockList.GetComponent<BlockList> ().RandomBlocks (null);
		}
	}

	void Layout(){

	}

	/// <summary>
	/// Maps Board.matrixWidth 10, 11 and 12 to slots 0, 1 and 2. Any other width gives -1, which
	/// turns off saving, best scores and leaderboard reporting.
	/// </summary>
	int GetDataIndex(){
        int dataIndex = Board.matrixWidth - 10;
		if (dataIndex < 0 || dataIndex > 2) {
			return -1;
		}
		return dataIndex;
	}

	/// <summary>
	/// Bomb and Hard have their own arrays. Classic and None both read the classic array. The
	/// result is null when the width has no slot or the slot holds no saved game.
	/// </summary>
	GameProgress1010 GetGameProgress(){
		int index = GetDataIndex ();
		if (index < 0) {
			return null;
		}
		ProgressData progressData = ProgressData.getSharedProgressData ();
		if (gameMode == GameMode.Bomb) {
			return progressData.progressBomb [index];
		} else if (gameMode == GameMode.Hard) {
			return progressData.progressHard [index];
		}
		return progressData.progressClassic [index];
	}

	/// <summary>
	/// Passing null clears the slot. After writing the slot, the whole progress store is persisted.
	/// If the width has no slot, nothing is written or saved.
	/// </summary>
	void SaveGameProgress(GameProgress1010 savedProgress){
		int index = GetDataIndex ();
		if (index < 0) {
			return;
		}
		ProgressData progressData = ProgressData.getSharedProgressData ();
		if (gameMode == GameMode.Bomb) {
			progressData.progressBomb [index] = savedProgress;
		} else if (gameMode == GameMode.Hard) {
			progressData.progressHard [index] = savedProgress;
		} else {
			progressData.progressClassic [index] = savedProgress;
		}
		SaveLoadProgress.SaveGame ();
	}

	/// <summary>
	/// Instantiates the purchase menu prefab from Resources and keeps no reference to it.
	/// </summary>
	public void ShowCanvasBuyMagicHat(){
		GlobalServices.googleAnalytics.LogEvent ("Game", "Click", "Magic Hat Menu", 0);
		GameObject canvasMenu = Resources.Load ("Prefab/CanvasBuyMagicHat") as GameObject;
		GameObject.Instantiate (canvasMenu);

	}

	/// <summary>
	/// Called by GlobalServices when the three-hat purchase succeeds, so the label refreshes along
	/// with the count.
	/// </summary>
	public void BuyMagicHat(){
		gameData.numMagicHat += 3;
		UpdateNumMagicHatText ();
	}

	/// <summary>
	/// The saved slot is cleared first, so a later scene load cannot restore the abandoned board.
	/// The milestone counter is reset so hats can be earned again from 1000 points.
	/// </summary>
	public void RestartGame(){

		SaveGameProgress (null); 
		currentNumHatAdded = 0; // set current num hat added = 0

		// start new game
		pointsScored = 0;
		UpdateNumMagicHatText();
		UpdatePointsScoredText ();
		UpdateBestScoreText ();
		board.GetComponent<Board> ().Reset ();
		blockList.GetComponent<BlockList> ().Reset ();
		gameState = GameState.Playing;

	}

	public void PauseGame(){

		GlobalServices.googleAnalytics.LogEvent ("Game", "Click", "Pause", 0);
		// While the state is Pause, Update returns before the hint timer and the touch handling
		// run.
		gameState = GameState.Pause;
		GameObject canvasMenu = Resources.Load ("Prefab/CanvasPause") as GameObject;
		GameObject.Instantiate (canvasMenu);

	}

	void UpdateNumMagicHatText(){
		textNumMagicHat.text = gameData.numMagicHat.ToString ();
	}

	void UpdatePointsScoredText(){
		textPointsScored.text = pointsScored.ToString ();
	}

    /// <summary>
    /// If the width has no slot, the text is left unchanged.
    /// </summary>
    void UpdateBestScoreText()
    {
		int index = GetDataIndex ();
		if (index >= 0) {
			if (gameMode == GameMode.Bomb) {
				textBestScore.text = gameData.bestScoredBomb [index].ToString ();
			} else if (gameMode == GameMode.Hard) {
				textBestScore.text = gameData.bestScoredHard [index].ToString ();
			} else {
				textBestScore.text = gameData.bestScored [index].ToString ();
			}
		}
	}

	/// <summary>
	/// The saved game is removed so the next start is fresh. The best score is replaced only when
	/// strictly beaten. The leaderboard id depends on the mode, with its own variant for 12-wide
	/// boards. The score is reported only when the player is signed in, and the result is only
	/// logged. The game-over canvas appears even when the width has no slot.
	/// </summary>
	public void GameOver(bool bombExploded){

		int index = GetDataIndex ();
		if (index >= 0) {
			SaveGameProgress (null); // remove saved game
			string idLeaderBoard = string.Empty;
			if (gameMode == GameMode.Bomb) {
				if (pointsScored > gameData.bestScoredBomb [index]) {
					gameData.bestScoredBomb [index] = pointsScored;
				}
				idLeaderBoard = "LEADERBOARD_ID_BOMB";
                if(Board.matrixWidth == 12){
					idLeaderBoard = "LEADERBOARD_ID_BOMB_12";
                }
			} else if (gameMode == GameMode.Hard) {
				if (pointsScored > gameData.bestScoredHard [index]) {
					gameData.bestScoredHard [index] = pointsScored;
				}
				idLeaderBoard = "LEADERBOARD_ID_HARD";
				if(Board.matrixWidth == 12){ 
				    idLeaderBoard = "LEADERBOARD_ID_HARD_12";
				}
			} else {
				if (pointsScored > gameData.bestScored [index]) {
					gameData.bestScored [index] = pointsScored;
				}
				idLeaderBoard = "LEADERBOARD_ID_CLASSIC";
				if(Board.matrixWidth == 12){ 
				    idLeaderBoard = "LEADERBOARD_ID_CLASSIC_12";
				}
			}
			if (Social.localUser.authenticated) {
				Social.ReportScore (pointsScored, idLeaderBoard, (bool success) => {
					if (success) {
						Debug.Log ("Success");
					}
				});
			}
		}
		gameState = GameState.GameOver;
		GameObject canvasGameOverPrefab = Resources.Load ("Prefab/CanvasGameOver") as GameObject;
		canvasGameOver = Instantiate (canvasGameOverPrefab);

		// The explosion flag reaches the game-over canvas only in Bomb mode.
		if (gameMode == GameMode.Bomb && bombExploded) {
			canvasGameOver.GetComponent<CanvasGameOver> ().isBombExplode = true;
		}
	}

	/// <summary>
	/// Advances the theme, then asks the board and the block list to redraw with it.
	/// </summary>
	public void ChangeToNextSkin(){
		ThemeModeController.ToNextSkin ();
		UpdateSkin ();
	}

	public void UpdateSkin(){    	
		board.GetComponent<Board> ().UpdateSkin ();
		blockList.GetComponent<BlockList> ().UpdateSkin ();
	}

	RaycastHit hit;

	void Update () {

		if (gameState == GameState.GameOver)
			return;
		if (gameState == GameState.Pause) {
			return;
		}

		// The hint counts time only while nothing is being dragged and no hint is showing.
		// isShowHint is set even when the board finds no block, so the hint is not retried on
		// every frame.
		if (draggingMode == false && isShowHint == false) {
			hintTime += Time.deltaTime; // for hint
			if (hintTime >= 10f) {  // show hint after 10s
				if (blockHint == null) {
					blockHint = board.GetComponent<Board> ().CheckGameOver ();
				}

				if (blockHint != null) {
					blockHintScale = blockHint.transform.localScale;
					blockHint.GetComponent<Block> ().RunHintAnimation (blockHintScale);
				}
			
				isShowHint = true;
			}
		}

		// A frame with more than one touch is ignored entirely, so two fingers cannot drive two
		// drags.
		if (Input.touches.Length > 1) {
			return;
		}
		foreach (Touch touch in Input.touches) {

			switch (touch.phase) {
			case TouchPhase.Began:

				// gameObjectToDrag is set for any collider that is hit, but only a Block starts a
				// drag. Other hits still reach the game-over check when the touch ends.
				Ray ray = Camera.main.ScreenPointToRay (touch.position);
				if (Physics.Raycast (ray, out hit)) {
					gameObjectToDrag = hit.collider.gameObject;
					if (gameObjectToDrag.GetComponent<Block> ()) { // if current touched gameObject is Block
						hintTime = 0; // to reset waiting time to get hint
						if (blockHint != null && isShowHint == true) { // stop show hint
							blockHint.GetComponent<Block> ().StopRunHintAnimation (blockHintScale);
							isShowHint = false;
						}
						localScaleOriginal = gameObjectToDrag.transform.localScale;
                        localPosOriginal = gameObjectToDrag.GetComponent<Block>().posInBlockList;
						dragObjectOriginal = gameObjectToDrag.transform.position;
                        // The lift is the larger of half the block height and 1.5 tiles, plus one
                        // tile. For example, with a block height of 2 and a tile height of 0.5:
                        // max(1, 0.75) + 0.5 = 1.5.
                        deltaVector = new Vector3(0, Mathf.Max(gameObjectToDrag.GetComponent<Block>().blockHeight*0.5f, Board.tileHeight * 1.5f) + Board.tileHeight); 
						dragToPoint = gameObjectToDrag.transform.position + deltaVector;
						iTween.ScaleTo (gameObjectToDrag, Vector3.one, 0.5f);
						iTween.MoveTo (gameObjectToDrag, dragToPoint, 0.5f);
						touchWorldPos = Camera.main.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y));
						offset = touchWorldPos - dragObjectOriginal;
						draggingMode = true;
					}
				}

				break;

			case TouchPhase.Moved:
				// Stopping the tween lets the finger override the lift-and-grow animation. The
				// position is the touch point minus the grip offset, plus the lift.
				if (gameObjectToDrag && gameObjectToDrag.GetComponent<Block>() != null && draggingMode == true) {
					iTween.Stop (gameObjectToDrag);
					gameObjectToDrag.transform.localScale = Vector3.one;
					touchWorldPos = Camera.main.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y));
					v3Target = touchWorldPos - offset;
					gameObjectToDrag.transform.position = new Vector3 (v3Target.x, v3Target.y) + deltaVector;
					board.GetComponent<Board> ().CheckBlockIsValid (gameObjectToDrag, true);
					Bounds hatBoundsRect = hatBounds.GetComponent<BoxCollider2D>().bounds;
					if (hatBoundsRect.Contains(gameObjectToDrag.transform.position)) {
						Block draggingBlockObject = gameObjectToDrag.GetComponent<Block> ();
						float blockWidth = draggingBlockObject.blockWidth * gameObjectToDrag.transform.localScale.x;
						float blockHeight = draggingBlockObject.blockHeight * gameObjectToDrag.transform.localScale.y;
						float bigSide = Mathf.Max (blockWidth, blockHeight);
						// A block wider than the hat is shrunk so its larger side is 80% of the
						// hat width. For example, with a hat 2 wide and a block 3 wide, the scale
						// is 2 × 0.8 / 3 ≈ 0.53. The scale was reset to one just above, so the
						// sizes are unscaled.
						if (bigSide > hatBoundsRect.size.x) { // resize the dragging block to 80% of hat magic
							gameObjectToDrag.transform.localScale = hatBoundsRect.size.x *0.8f/bigSide * Vector3.one;
						}
						iTween.RotateTo (magicWandParent, new Vector3 (0, 0, 25), 0.5f);

					} else {
						gameObjectToDrag.transform.localScale = Vector3.one;
						iTween.RotateTo (magicWandParent, Vector3.zero, 0.5f);
					}
				}
			
				break;

			case TouchPhase.Ended:

				if (gameObjectToDrag) {
					if (gameObjectToDrag.GetComponent<Block> () != null) {
                        Bounds hatBoundsRect = hatBounds.GetComponent<BoxCollider2D>().bounds;
						if (hatBoundsRect.Contains (gameObjectToDrag.transform.position)) {
							// Spending a hat swaps the dragged piece for a small block and saves.
							// An existing saved game only gets its block list updated, while a
							// missing one is built from the whole controller. With no hats left,
							// the piece returns to its slot and the purchase menu opens.
							if (gameData.numMagicHat > 0) {
								AudioManager.PlaySound (AudioManager.Instance ().newMagicHat);
								gameData.numMagicHat--;
								if (gameData.numMagicHat < 0) {
									gameData.numMagicHat = 0;
								}
								UpdateNumMagicHatText ();
								particleMagicHatApply.GetComponent<ParticleSystem> ().Play ();
								blockList.GetComponent<BlockList> ().ReplaceBlockWithSmallBlock (gameObjectToDrag);
								GameProgress1010 currentGameProgress = GetGameProgress();
                                if (currentGameProgress != null) {
                                    currentGameProgress.SaveBlockList(blockList.GetComponent<BlockList>());
                                } else {
                                    currentGameProgress = GameProgress1010.GetGameProgress(this);
                                }
                                SaveGameProgress (currentGameProgress);
							} else {
								gameObjectToDrag.transform.localScale = localScaleOriginal;
                                iTween.MoveTo(gameObjectToDrag, localPosOriginal, 0.2f);
                                ShowCanvasBuyMagicHat();
							}

						} else {
							// A return value of 0 means the piece could not be placed, so it is
							// sent back to its list slot at its original scale.
							int scoredPoints = board.GetComponent<Board> ().SetSelectedBlock (gameObjectToDrag);
							if (scoredPoints == 0) {// cannot put block on above
								AudioManager.PlaySound (AudioManager.Instance ().returned);
								iTween.Stop (gameObjectToDrag);
								gameObjectToDrag.transform.localScale = localScaleOriginal;
                                iTween.MoveTo(gameObjectToDrag, localPosOriginal, 0.5f);
							} else {
								// run animation add points
		                        AudioManager.PlaySound (AudioManager.Instance ().drop);
								lastPointsScored = pointsScored;
								pointsScored += scoredPoints;

								// run animation new hat
								int numHatAdded = pointsScored / 1000;
								// A hat is earned when the score crosses into a new thousand. For
								// example, 950 + 120 = 1070 gives 1 > 0, so one hat animation
								// starts.
								if (numHatAdded > 0 && numHatAdded > currentNumHatAdded) {
									currentNumHatAdded = numHatAdded;
									RunAnimationAddMagicHat ();
								}


								pointsAnimDuration = 0.5f;
								// The score label counts up from the old total to the new one over
								// 0.5 s. The "+n" label starts at the drop point, rises 1 unit,
								// then falls back, and is hidden when done.
								StartCoroutine (Utilities.CoroutineIncreasePoint (textPointsScored, pointsAnimDuration, lastPointsScored, pointsScored));
								textPointsAdd.text = "+" + scoredPoints;
								textPointsAdd.gameObject.SetActive (true);
								textPointsAdd.transform.position = gameObjectToDrag.transform.position;
								iTween.MoveBy (textPointsAdd.gameObject, iTween.Hash ("amount", new Vector3 (0, 1f, 0), "time", 1f, "easeType", iTween.EaseType.easeOutExpo));
								iTween.MoveBy (textPointsAdd.gameObject, iTween.Hash ("amount", new Vector3 (0, -1f, 0), "delay", 0.3f, "time", 0.4f, "easeType", iTween.EaseType.easeOutBack, "onComplete", "HideTextPoint", "onCompleteTarget", gameObject));
								// Remove block from BlockList
								blockList.GetComponent<BlockList> ().RemoveBlock (gameObjectToDrag);
								// set (save) game progress
								// build game progress
								GameProgress1010 gameProgress = GameProgress1010.GetGameProgress (this);
								// The progress is built after RemoveBlock, so it sees the block
								// list without the piece just placed.
								SaveGameProgress (gameProgress);
							}
						}

						// Clears the drag state for every block touch that ends, whether it was
						// placed, returned or spent on a hat.
						gameObjectToDrag = null;
						iTween.RotateTo (magicWandParent, Vector3.zero, 0.5f);
						draggingMode = false;
					}

					// Refreshes blockHint after each touch that hit something. A null result means
					// no pending piece fits, which ends the game without an explosion.
					if (gameState == GameState.Playing) {  // check game human lost
						blockHint = board.GetComponent<Board> ().CheckGameOver ();
						if (blockHint == null) {
							GameOver (false);
						}
					}
				}

				break;
			}

		}

	}

	/// <summary>
	/// Called by name through the iTween onComplete set in Update, so renaming it breaks that
	/// callback without an error.
	/// </summary>
	void HideTextPoint(){
		textPointsAdd.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the "+hat" panel at 0.6 of the score text's height above it, pops it from half size
	/// with an elastic ease, and fades its text over 1 s. After 0.9 s it moves toward the hat and
	/// shrinks to nothing over 0.7 s, then DidRunAnimationAddMagicHat runs.
	/// </summary>
	void RunAnimationAddMagicHat(){
		panelNumHatAdd.gameObject.SetActive (true);
		Color textColor = textNumHatAdd.color;
		textColor.a = 1;
		textNumHatAdd.color = textColor;
		panelNumHatAdd.transform.localScale = Vector3.one;
		Rect rect = textPointsScored.GetComponent<RectTransform> ().rect;
		Vector3 pos = textPointsScored.transform.position;
		pos.y += rect.height * 0.6f;
		panelNumHatAdd.transform.position = pos;
		panelNumHatAdd.transform.localScale = Vector3.one*0.5f;
		iTween.ScaleTo (panelNumHatAdd.gameObject, iTween.Hash ("scale", Vector3.one, "time", 1f, "easeType", iTween.EaseType.easeOutElastic));
		StartCoroutine(Utilities.CoroutineFadeOutText (textNumHatAdd, 1f));
		iTween.MoveTo (panelNumHatAdd.gameObject, iTween.Hash ("position", Camera.main.WorldToScreenPoint (magicHat.transform.position),"delay", 0.9f, "time", 0.7f, "onComplete", "DidRunAnimationAddMagicHat", "onCompleteTarget", gameObject));
		iTween.ScaleTo (panelNumHatAdd.gameObject, iTween.Hash ("scale", Vector3.zero,  "delay", 0.9f, "time", 0.7f));
	}

	void DidRunAnimationAddMagicHat(){
		// hat play animation grow up and down and increase eff sound.
		AudioManager.PlaySound (AudioManager.Instance().newMagicHat);
		iTween.ScaleFrom (textNumMagicHat.gameObject, iTween.Hash ("scale", new Vector3(1.5f, 1.5f, 1.5f),  "delay",0f, "time", 1.5f, "easeType", iTween.EaseType.easeOutElastic));
		panelNumHatAdd.gameObject.SetActive (false);
		// The earned hat is added to the count only here, when the fly-in animation finishes.
		gameData.numMagicHat++;
		UpdateNumMagicHatText ();
		particleMagicHatApply.GetComponent<ParticleSystem> ().Play ();
	}

	/// <summary>
	/// Only refreshes blockHint. It does not end the game when the result is null.
	/// </summary>
	public void CheckGameOVer(){
		blockHint = board.GetComponent<Board> ().CheckGameOver ();

	}

	void OnApplicationQuit()
	{
	}
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus == true) { // when exit app
		} else {
			// When the app resumes mid-drag, the piece snaps straight back to its list slot and
			// original scale, without a tween.
			if (draggingMode == true) { // reset drag block
				iTween.Stop (gameObjectToDrag);
				gameObjectToDrag.transform.localScale = localScaleOriginal;
				gameObjectToDrag.transform.position = localPosOriginal;
				draggingMode = false;
			}
		}
	}

	void OnDestroy(){
		// Clearing the pointer makes purchases made after this scene is gone write to GameData
		// directly.
		sharedGameController = null;
	}
}
