/*
 * Skin picker. A highlight image pulses its alpha and moves onto the chosen button, and
 * ThemeModeController applies the skin. Start preselects the saved skin index.
 */
using UnityEngine;
using UnityEngine.UI;
public class CanvasSelectSkin : CanvasGame {
	public Button[] buttons;
	public Image imageLight;
	public override void Start () {
		// Tweens the colour from alpha 255 to 80 and back. iTween calls SetAlphaLight by its
		// string name each frame, so renaming that method stops the pulse.
		iTween.ValueTo(gameObject, iTween.Hash("from", Utilities.getColorFromRGBA(255, 255, 255, 255), 
		                                       "to", Utilities.getColorFromRGBA(255, 255, 255, 80), "time", 1f, 
		               "onupdatetarget", gameObject, "onupdate", "SetAlphaLight", "loopType", iTween.LoopType.pingPong));
		GameData data = GameData.getSharedGamedata();
		// This also logs a ChangeSkin event each time the panel opens.
		ButtonSelect(data.currentSkinIndex);
		base.Start ();
	}
	void SetAlphaLight(Color color) {
		imageLight.color = color;
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void ButtonSelect(int index)
	{
		GlobalServices.googleAnalytics.LogEvent("Home", "Settings", "ChangeSkin", index);
		int i = 0;
		// Moves the light onto the button at position index. For an index outside the array the
		// light stays where it is, but the skin is still applied.
		foreach(Button button in buttons) {
			if(i == index) {
				imageLight.transform.position = button.transform.position;
			}
			i++;
		}
		ThemeModeController.UpdateToSkinIndex(index);
	}
	public void ButtonBack() {
		// Destroys the panel at once instead of going through the animated hide.
		Destroy(this.gameObject);
	}
}
