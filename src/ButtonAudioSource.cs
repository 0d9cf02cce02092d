using UnityEngine;
public class ButtonAudioSource : MonoBehaviour {
	public AudioSource audioSource;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void PlayButtonClicked() {
		// Plays the clip set on this source, not a clip passed in.
		audioSource.Play();
	}
}
