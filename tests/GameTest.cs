/*
 * Gives each test a fresh start: the constructor resets the stub Host, moves persistentDataPath to
 * a new temporary folder, nulls the self-typed static field of GameData and of ProgressData,
 * captures console output and registers the scenes, then loads the first scene unless told not to.
 * The helpers drive play and read results back: Do asserts that each command is accepted, Touch
 * sends one touch, and Save writes a saved game straight into the shared progress. Dispose
 * restores the console and deletes the folder, and the assembly attribute keeps tests serial
 * because all of this state is static.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: a fresh engine, its own data folder, the example's scenes, started from the first
// scene as the program starts.
public abstract class GameTest : IDisposable {
	protected static readonly int[,] Dot = { { 1 } }, Square = { { 1, 1 }, { 1, 1 } }, Bar = { { 1 }, { 1 }, { 1 }, { 1 }, { 1 } };
	protected StringWriter output = new StringWriter();
	TextWriter console = Console.Out;

	protected GameTest(bool start = true) {
		Host.Reset();
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		foreach (Type type in new[] { typeof(GameData), typeof(ProgressData) }) {
			// Single throws unless exactly one private static field has the class's own type, so
			// adding a second such field would break every test.
			type.GetFields(BindingFlags.NonPublic | BindingFlags.Static).Single(f => f.FieldType == type).SetValue(null, null);
		}
		Console.SetOut(output);
		Scenes.Register();
		if (start) Start();
	}

	protected void Start() {
		Host.LoadScene(Scenes.First);
		Player.Run(Player.FramesAfterCommand);
	}

	public void Dispose() {
		Console.SetOut(console);
		Directory.Delete(Application.persistentDataPath, true);
	}

	protected static GameData Data { get { return GameData.getSharedGamedata(); } }
	protected static ProgressData Progress { get { return ProgressData.getSharedProgressData(); } }
	protected static GameController Game { get { return GameController.sharedGameController; } }
	protected static Board Board { get { return Game.board.GetComponent<Board>(); } }
	protected static ArrayList Blocks { get { return Game.blockList.GetComponent<BlockList>().listBlocks; } }
	protected static GameObject Waiting(int k) { return (GameObject)Blocks[k]; }

	protected static void Do(params string[] commands) {
		foreach (string command in commands) Assert.True(Player.Command(command));
	}
	protected static GameObject Find(string name) { return Host.Objects.LastOrDefault(o => o.name == name); }
	protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
	protected static string Filled() {
		// Rows run over y and columns over x, and each row ends in '|'. A null or destroyed tile
		// reads as '.', so a 2 by 2 board filled only at x 1, y 0 gives ".#|..|".
		return string.Concat(Enumerable.Range(0, Board.matrixHeight).Select(y => new string(Enumerable.Range(0, Board.matrixWidth).Select(x => Board.matrixFill[x, y] ? '#' : '.').ToArray()) + "|"));
	}

	protected static void Touch(TouchPhase phase, Vector3 world) {
		// Frame replaces Input.touches on every call, so the touch lasts for this one frame only.
		Host.Frame(1 / 60f, new Touch { phase = phase, position = Camera.main.WorldToScreenPoint(world) });
	}

	// A saved game in that mode and size: rows of '.' empty, a-g a colour, a digit a bomb.
	protected static GameProgress1010 Save(int size, string mode, string[] rows, params int[][,] blocks) {
		// Slot size - 10 of the mode's array is used, so size 11 lands in slot 1. Any mode but
		// Bomb or Hard goes to Classic, and rows or cells left out stay empty.
		GameProgress1010 progress = new GameProgress1010 { matrix = new TileData[size, size], blockList = blocks.Select(b => new BlockData { matrix = b }).ToArray() };
		for (int y = 0; y < rows.Length; y++) {
			for (int x = 0; x < rows[y].Length; x++) {
				char c = rows[y][x];
				if (c != '.') progress.matrix[x, y] = char.IsDigit(c) ? new TileData { bombCount = c - '0' } : new TileData { shapeColorName = c - 'a' };
			}
		}
		(mode == "Bomb" ? Progress.progressBomb : mode == "Hard" ? Progress.progressHard : Progress.progressClassic)[size - 10] = progress;
		return progress;
	}

	protected static void Play(int size, string mode) { Do("tap Play" + size + "x" + size, "tap " + mode); }

	// Every row and column has two isolated holes: a dot fits, nothing larger does.
	protected static string[] Holes() {
		// Row y has holes at x = y and x = (y + 5) % 10, so row 0 is open at 0 and 5, and row 7 at
		// 7 and 2.
		return Enumerable.Range(0, 10).Select(y => new string(Enumerable.Range(0, 10).Select(x => x == y || x == (y + 5) % 10 ? '.' : 'a').ToArray())).ToArray();
	}
}
