/*
 * Resource names for one skin, derived from a base block name. The names are loaded from Resources
 * under "Skin/" on request. The background sprite and colour follow GameData's day/night flag.
 */
using UnityEngine;

public class SkinData
{
	public string bgrName, bgrDayName, blockName, blockDayName;
	private Sprite bgrSprite, blockSprite;
	public bool isHaveBgrColor;
	private Sprite[] sprites;
	private string folderName = "Skin/";
	public SkinData(string blockNameVal, bool haveBgrColor) {
		blockName = blockNameVal;
		// For a base name "X" the names become "XD", "XGrid" and "XGridD".
		blockDayName = blockNameVal + "D";
		bgrName = blockNameVal + "Grid";
		bgrDayName = blockNameVal + "GridD";
		isHaveBgrColor = haveBgrColor;
	}
	private int NameToIndex(string name) {
		return 0;
	}
	private string GetPathFromResourceName(string name) {
		return folderName + name;
	}
	public Sprite GetBlockSprite(int index)
	{
		if(sprites == null) {
			// Seven block sprites are loaded once, from "Skin/X/1" to "Skin/X/7", so index must be
			// 0 to 6.
			sprites = new Sprite[7];
			for(int i = 0; i < sprites.Length; i++) {
				sprites[i] = Resources.Load<Sprite>(folderName + blockName + "/" + (i+1));
			}
		}
		return sprites[index];
	}
	public Sprite GetBgrSprite()
	{
		Sprite sprite = null;
		// Day mode tries the day grid first, then the night grid.
		if(GameData.getSharedGamedata().isDayMode) {
			sprite = Resources.Load<Sprite>(GetPathFromResourceName(bgrDayName));
			if(!sprite) {
				sprite = Resources.Load<Sprite>(GetPathFromResourceName(bgrName));
			}
		} else {
			sprite = Resources.Load<Sprite>(GetPathFromResourceName(bgrName));
		}
		if(!sprite) {
			// If no grid sprite exists, the first block sprite is used as background.
			return GetBlockSprite(0);
		}
		return sprite;
	}
	public Color GetBgrColor() {
		// Skins without a background colour always return white in either mode.
		if(!isHaveBgrColor) {
			return Color.white;
		}
		if(GameData.getSharedGamedata().isDayMode) {
			return Utilities.hexToColor("#DADADA");
		}
		return Utilities.hexToColor("#444444");
	}
}
