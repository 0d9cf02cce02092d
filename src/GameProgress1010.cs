/*
 * Snapshots a block game into plain serializable data. GetGameProgress stores a TileData, colour
 * and bomb count, for each filled board cell, leaving empty cells null, then copies the board's
 * bomb counter, the waiting blocks through SaveBlockList and the score.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A saved block game: the filled tiles, the bomb counter, the waiting blocks and the score.
/// </summary>
[Serializable]
public class GameProgress1010 {
	public TileData[,] matrix;
	public int bombGenerateCount;
	public BlockData[] blockList;
	public int pointsScored;

	public void SaveBlockList(BlockList list) {
		List<BlockData> blocks = new List<BlockData>();
		foreach (GameObject block in list.listBlocks) {
			Block blockObj = block.GetComponent<Block>();
			// Each entry keeps the block's renderMatrix and its shapeName as the colour, in list
			// order.
			blocks.Add(new BlockData { matrix = blockObj.renderMatrix, blockColor = blockObj.shapeName });
		}
		blockList = blocks.ToArray();
	}

	public static GameProgress1010 GetGameProgress(GameController controller) {
		GameProgress1010 progress = new GameProgress1010();
		Board board = controller.board.GetComponent<Board>();
		progress.matrix = new TileData[Board.matrixWidth, Board.matrixHeight];
		for (int i = 0; i < Board.matrixWidth; i++) {
			for (int j = 0; j < Board.matrixHeight; j++) {
				GameObject tile = board.matrixFill[i, j];
				// The bool test is false for null and destroyed tiles, which stay null in the
				// saved matrix.
				if (tile) {
					Tile tileObj = tile.GetComponent<Tile>();
					progress.matrix[i, j] = new TileData { shapeColorName = tileObj.shapeName, bombCount = tileObj.bombCount };
				}
			}
		}
		progress.bombGenerateCount = board.bombGenerateCount;
		progress.SaveBlockList(controller.blockList.GetComponent<BlockList>());
		progress.pointsScored = controller.pointsScored;
		return progress;
	}
}
