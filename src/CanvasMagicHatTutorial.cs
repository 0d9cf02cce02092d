/*
 * Two-page tutorial panel: the first Next shows page two, and any later Next hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasMagicHatTutorial : CanvasGame {
public Text textPage;
	public Text textContent1;
	public Text textContent2;
	private int page = 1;
	public void ButtonNextPage() {
		// page starts at 1. The first click makes it 2, and every click after that reaches the
		// else branch and hides the panel.
		page++;
		if (page == 2) {
			textContent1.gameObject.SetActive(false);
			textContent2.gameObject.SetActive(true);
			textPage.text = "2/2";
		}
		else {
			HidePanelMain();
		}
	}
}
