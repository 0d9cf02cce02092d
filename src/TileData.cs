/*
 * A filled board cell in a save: colour number and bomb count.
 */
using System;

[Serializable]
public class TileData {
	public int shapeColorName;
	public int bombCount;
}
