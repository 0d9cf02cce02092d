/*
 * Idle logo animation built from looping iTween tweens started once in Start. The halo spins
 * slowly, each block rocks back and forth, and the crown pulses.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasLogo : MonoBehaviour {
	public Image imgHalo;
	public Image imgCrown;
	public Image[] imgBlocks;
	// Use this for initialization
	void Start () {
		// Rotates to -180 degrees over 10 seconds. With linear easing and loop mode it restarts
		// from its start angle each cycle.
		iTween.RotateTo(imgHalo.gameObject, iTween.Hash("rotation", new Vector3(0, 0, -180), "time", 10f, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.loop));
		foreach (Image img in imgBlocks) {
			// Each block picks its own angle between -20 and -30 degrees once at Start, so the
			// blocks swing out of step.
			iTween.RotateTo(img.gameObject, iTween.Hash("rotation", new Vector3(0, 0, -Random.Range(20f,30f)), "time", 1f, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
		}
		// Grows to 1.1 times its size and back, one second each way.
		iTween.ScaleTo(imgCrown.gameObject, iTween.Hash("scale", Vector3.one*1.1f, "time", 1f, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
