using UnityEngine;

public class MainCameraController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void Awake(){
		// Caps rendering at 60 frames per second.
		Application.targetFrameRate = 60;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
