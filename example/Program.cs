// The engine's part: loads the first scene, then turns typed commands into button presses,
// touches and app events, running frames of 1/60 s after each.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main(string[] args) {
		// The save folder is the first argument, or gamedata under the working directory; it is
		// created first because SaveLoadProgress writes its file straight into it.
		Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "gamedata");
		Directory.CreateDirectory(Application.persistentDataPath);
		Scenes.Register();
		Host.LoadScene(Scenes.First);
		// The same 40 frames that follow a command run once before the first prompt.
		Player.Run(Player.FramesAfterCommand);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			try {
				// An unknown first word gives false and the usage line; a missing or malformed
				// argument throws, and the catch prints the message and keeps reading.
				if (!Player.Command(line)) {
					Console.WriteLine("commands: tap NAME, place K COL ROW, hat K, wait SECONDS, pause, resume, show, quit");
				}
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}
}

public static class Player {
	/// <summary>
	/// 40 frames is two thirds of a second at the 60 frames per second that wait counts with.
	/// </summary>
	public const int FramesAfterCommand = 40;

	public static void Run(int frames) {
		for (int i = 0; i < frames; i++) Host.Frame();
	}

	public static bool Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length == 0 ? "" : words[0]) {
		case "": return true;
		// tap, pause and resume break out to the shared 40 frames below; every other command
		// returns on its own, place and hat after the frames Drag runs.
		case "tap": Tap(words[1]); break;
		case "place": Place(int.Parse(words[1]), int.Parse(words[2]), int.Parse(words[3])); return true;
		case "hat": Hat(int.Parse(words[1])); return true;
		// Seconds become frames at 60 per second, truncated: wait 0.5 runs 30 frames, wait 0.01
		// runs none. InvariantCulture keeps the dot as the decimal sign.
		case "wait": Run((int)(float.Parse(words[1], CultureInfo.InvariantCulture) * 60)); return true;
		case "pause": Host.Pause(true); break;
		case "resume": Host.Pause(false); break;
		case "show": Show(); return true;
		case "quit": Application.Quit(); return true;
		default: return false;
		}
		Run(FramesAfterCommand);
		return true;
	}

	// Presses the active button of that name (the newest panel's first), or clicks the object.
	public static void Tap(string name) {
		// With several objects of that name, the last one in Host.Objects is taken; with none this
		// throws, and Main prints the message.
		GameObject target = Host.Objects.LastOrDefault(o => o.name == name);
		if (target == null) throw new ArgumentException("nothing named " + name + " to tap");
		Button button = target.GetComponent<Button>();
		if (button != null) {
			button.onClick.Invoke();
		} else {
			target.SendMessage("OnMouseUp");
		}
	}

	// Drags waiting block K so that its top-left tile lands on the board cell.
	public static void Place(int k, int col, int row) {
		GameObject block = WaitingBlock(k);
		Vector3 cell = GameController.sharedGameController.board.GetComponent<Board>().matrix[col, row].transform.position;
		// grip is a function, so the top-left tile's centre is read where the block is after the
		// finger has moved.
		Drag(block, () => block.GetComponent<Block>().getTopLeftTileRect().center, cell);
	}

	public static void Hat(int k) {
		GameObject block = WaitingBlock(k);
		Drag(block, () => block.transform.position, GameController.sharedGameController.hatBounds.transform.position);
	}

	static GameObject WaitingBlock(int k) {
		if (GameController.sharedGameController == null) throw new InvalidOperationException("no block game is open");
		// k counts from 0 in list order, as show numbers the blocks; an index past the list
		// throws.
		return (GameObject)GameController.sharedGameController.blockList.GetComponent<BlockList>().listBlocks[k];
	}

	// The finger goes down on the block, moves to the target, then moves again by what is left
	// between the gripped point and the target, and lifts.
	static void Drag(GameObject block, Func<Vector3> grip, Vector3 target) {
		Camera camera = Camera.main;
		Vector3 finger = camera.WorldToScreenPoint(block.transform.position);
		Touch(TouchPhase.Began, finger);
		finger = camera.WorldToScreenPoint(target);
		Touch(TouchPhase.Moved, finger);
		// Each Touch runs one frame, so grip() now gives where the dragged block sits. Example: if
		// the gripped tile shows at screen (300, 500) and the cell at (320, 480), the finger moves
		// a further (20, -20), bringing the grip onto the cell.
		finger += camera.WorldToScreenPoint(target) - camera.WorldToScreenPoint(grip());
		Touch(TouchPhase.Moved, finger);
		Touch(TouchPhase.Ended, finger);
		Run(FramesAfterCommand);
	}

	static void Touch(TouchPhase phase, Vector3 position) {
		Host.Frame(1 / 60f, new Touch { phase = phase, position = position });
	}

	// The scene, each active text and image, the board and the waiting blocks.
	public static void Show() {
		Console.WriteLine("scene: " + Application.loadedLevelName);
		foreach (GameObject o in Host.Objects) {
			Text text = o.GetComponent<Text>();
			Image image = o.GetComponent<Image>();
			if (text != null) Console.WriteLine("  " + Root(o).name + " / " + o.name + ": " + text.text);
			if (image != null && image.sprite != null) Console.WriteLine("  " + Root(o).name + " / " + o.name + ": [" + image.sprite.name + "]");
			if (o.GetComponent<ThemeModeController>() != null) {
				SpriteRenderer grid = o.GetComponent<SpriteRenderer>();
				// Grid objects print their sprite and red channel, which change when
				// ThemeModeController repaints for a new skin or day mode.
				Console.WriteLine("  " + o.name + ": [" + grid.sprite.name + "] " + grid.color.r.ToString("0.00", CultureInfo.InvariantCulture));
			}
		}
		GameController game = GameController.sharedGameController;
		if (game == null) return;
		Board board = game.board.GetComponent<Board>();
		Console.WriteLine("board:");
		// Rows are the outer loop, so each printed line is one board row, matrixFill being indexed
		// [column, row].
		for (int j = 0; j < Board.matrixHeight; j++) {
			string row = "  ";
			for (int i = 0; i < Board.matrixWidth; i++) {
				GameObject tile = board.matrixFill[i, j];
				Tile tileObj = tile ? tile.GetComponent<Tile>() : null;
				// Empty cells print '.', bomb tiles their count as a digit (3 gives '3'), other
				// tiles a letter from their colour number (0 gives 'a', 2 gives 'c').
				row += tileObj == null ? '.' : tileObj.isHaveBomb ? (char)('0' + tileObj.bombCount) : (char)('a' + tileObj.shapeName);
			}
			Console.WriteLine(row);
		}
		int k = 0;
		foreach (GameObject block in game.blockList.GetComponent<BlockList>().listBlocks) {
			Block blockObj = block.GetComponent<Block>();
			Console.WriteLine("block " + k++ + " (scale " + block.transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture) + "):");
			for (int j = 0; j < blockObj.renderMatrix.GetLength(1); j++) {
				string row = "  ";
				for (int i = 0; i < blockObj.renderMatrix.GetLength(0); i++) row += blockObj.renderMatrix[i, j] == 1 ? '#' : '.';
				Console.WriteLine(row);
			}
		}
	}

	/// <summary>
	/// Climbs to the top of the hierarchy; an object with no parent is its own root, so the prefix
	/// names the canvas a text sits on.
	/// </summary>
	static GameObject Root(GameObject o) {
		Transform t = o.transform;
		while (t.parent != null) t = t.parent;
		return t.gameObject;
	}
}
