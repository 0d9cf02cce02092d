/*
 * Shows the chosen skin's grid on each started background grid and repaints them all when the
 * choice changes. Start adds a controller to a static list and OnDestroy removes it;
 * UpdateToSkinIndex and ToogleThemeMode write GameData and then repaint each listed controller.
 * ToNextSkin wraps round: with four skins, index 3 goes to 0.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on a scene's background grid and shows the current skin's grid for day or night mode.
/// </summary>
public class ThemeModeController : MonoBehaviour {

	// One skin per button of the skin panel.
	static SkinData[] skins = {
		new SkinData("Skin1", true),
		new SkinData("Skin2", false),
		new SkinData("Skin3", true),
		new SkinData("Skin4", false),
	};
	static List<ThemeModeController> liveControllers = new List<ThemeModeController>();

	public static SkinData currentSkin {
		// Read from GameData on each use; an index outside 0 to 3 throws.
		get { return skins[GameData.getSharedGamedata().currentSkinIndex]; }
	}

	void Start () {
		liveControllers.Add(this);
		ShowSkin();
	}

	void OnDestroy () {
		liveControllers.Remove(this);
	}

	void ShowSkin () {
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = currentSkin.GetBgrSprite();
		spriteRenderer.color = currentSkin.GetBgrColor();
	}

	static void ShowSkinEverywhere () {
		foreach (ThemeModeController controller in liveControllers) {
			controller.ShowSkin();
		}
	}

	public static void UpdateToSkinIndex (int index) {
		GameData.getSharedGamedata().currentSkinIndex = index;
		ShowSkinEverywhere();
	}

	public static void ToNextSkin () {
		UpdateToSkinIndex((GameData.getSharedGamedata().currentSkinIndex + 1) % skins.Length);
	}

	public static void ToogleThemeMode () {
		GameData data = GameData.getSharedGamedata();
		data.isDayMode = !data.isDayMode;
		ShowSkinEverywhere();
	}
}
