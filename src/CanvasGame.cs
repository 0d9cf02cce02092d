/*
 * Base for pop-up canvases. On Start the main panel slides down from just above the screen to its
 * center in 0.5 s. HidePanelMain slides it back up while fading the background, then destroys the
 * whole canvas. DidShowPanelMain and DidHidePanelMain are overridable hooks that iTween calls by
 * name when each tween ends.
 */
using UnityEngine;

public class CanvasGame : MonoBehaviour {

    public GameObject panelBgr;
    public GameObject panelMain;
    Vector3 finalPosition;
	// Use this for initialization
	public virtual void Start () {
        finalPosition = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f);
        ShowPanelMain();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public virtual void ShowPanelMain()
    {
        Vector3 oldPos = finalPosition;
        // An offset of half the screen plus half the panel places the panel just above the top
        // edge.
        float yOffset = Screen.height/2f + panelMain.GetComponent<RectTransform>().rect.height/2;
        oldPos += new Vector3(0,yOffset,0);
        panelMain.transform.position = oldPos;
        iTween.MoveTo(panelMain, iTween.Hash("position",finalPosition,"time",0.5f,"onComplete","DidShowPanelMain","onCompleteTarget",gameObject));
    }
    public virtual void DidShowPanelMain()
    {
        
    }
    public virtual void HidePanelMain()
    {
        Vector3 oldPos = finalPosition;
        float yOffset = Screen.height/2f + panelMain.GetComponent<RectTransform>().rect.height/2;
        oldPos += new Vector3(0,yOffset,0);
        iTween.MoveTo(panelMain,iTween.Hash("position",oldPos,"time",0.5f));
        // Destruction follows the 0.2 s background fade, not the 0.5 s slide.
        iTween.FadeTo(panelBgr, iTween.Hash("alpha", 0, "time", 0.2f, "onComplete", "DidHidePanelMain", "onCompleteTarget",gameObject) );
    }
    public virtual void DidHidePanelMain()
    {
        Destroy(gameObject);
    }
}
