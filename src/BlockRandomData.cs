using UnityEngine;

/// <summary>
/// The block shapes, as 0/1 matrices indexed [x, y] the way Block.RandomBlock lays them out, and
/// the colour (0-6) each shape is dealt for the current game.
/// </summary>
public static class BlockRandomData {

	// The first numSmallShapes shapes are the small ones that a magic hat gives.
	static int[][,] shapes = {
		new int[,] {{1}},
		new int[,] {{1, 1}},
		new int[,] {{1}, {1}},
		new int[,] {{1, 1}, {1, 0}},
		new int[,] {{1, 1}, {0, 1}},
		new int[,] {{1, 0}, {1, 1}},
		new int[,] {{0, 1}, {1, 1}},
		new int[,] {{1, 1, 1}},
		new int[,] {{1}, {1}, {1}},
		new int[,] {{1, 1}, {1, 1}},
		new int[,] {{1, 1, 1, 1}},
		new int[,] {{1}, {1}, {1}, {1}},
		new int[,] {{1, 1, 1, 1, 1}},
		new int[,] {{1}, {1}, {1}, {1}, {1}},
		new int[,] {{1, 1, 1}, {1, 1, 1}, {1, 1, 1}},
		new int[,] {{1, 1, 1}, {1, 0, 0}, {1, 0, 0}},
		new int[,] {{1, 1, 1}, {0, 0, 1}, {0, 0, 1}},
		new int[,] {{1, 0, 0}, {1, 0, 0}, {1, 1, 1}},
		new int[,] {{0, 0, 1}, {0, 0, 1}, {1, 1, 1}},
	};
	static int numSmallShapes = 7;
	static int numColors = 7;
	static int[] shapeColors = new int[shapes.Length];

	public static void RandomShapeColors () {
		for (int i = 0; i < shapeColors.Length; i++) {
			shapeColors[i] = Random.Range(0, numColors);
		}
	}

	public static int[,] getRandomShapeData (bool isSmall, out int shapeName) {
		int index = Random.Range(0, isSmall ? numSmallShapes : shapes.Length);
		shapeName = shapeColors[index];
		return shapes[index];
	}
}
