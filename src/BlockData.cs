/*
 * A waiting block in a save: its shape matrix and colour number.
 */
using System;

[Serializable]
public class BlockData {
	public int[,] matrix;
	public int blockColor;
}
