using UnityEngine;

public class MainCameraLoadScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This scene only forwards straight to the main menu.
		Application.LoadLevel ("MainMenuScene");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
