/*
 * Single audio hub that survives scene loads. Other code reaches its three sources (effects,
 * buttons, music) and its clips through static accessors that find and cache the scene object
 * named "AudioManager". UpdateSound and UpdateMusic enable or disable sources from the shared
 * GameData toggles. Start applies them once, and the pause menu calls them again after each
 * toggle.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public AudioSource audioSource, audioSourceButton, audioSourceMusic;
	public AudioClip musicBackground;
	public AudioClip[] collapseLevel1_1, collapseLevel1_2;
	public AudioClip[] collapseLevel2_1, collapseLevel2_2;
	public AudioClip[] collapseLevel3_1, collapseLevel3_2;
	public AudioClip bombExploded, outOfMove, buttonClicked;
	public AudioClip fingerMove, drop, returned, newBlocks, gameOver;
	public AudioClip bombOpen, newMagicHat;
	private static AudioManager sharedInstance;
	private static AudioSource sharedAudioSource, sharedAudioSourceBackground;
	public static AudioManager Instance()
	{
		// Looked up once and then cached. If no object named "AudioManager" exists, Find returns
		// null and GetComponent throws.
		if (sharedInstance == null)
		{
			var gameObject = GameObject.Find("AudioManager");
			sharedInstance = gameObject.GetComponent<AudioManager>();
		}
		return sharedInstance;
	}

	public static AudioSource AudioSource()
	{
		return Instance().audioSource;
	}
	public static AudioSource AudioSourceMusic()
	{
		return Instance().audioSourceMusic;
	}
	
	public static AudioSource AudioSourceButton()
	{
		return Instance().audioSourceButton;
	}
	
	public static void PlaySound(AudioClip clip)
	{
		AudioSource().PlayOneShot(clip);
	}
	// Use this for initialization
	void Start () {
		UpdateSound();
		UpdateMusic();
	}
	public static void UpdateSound() {
		GameData data = GameData.getSharedGamedata();
		bool isEnable = !data.isSoundOff;
		// A disabled AudioSource plays nothing, so the sound flag mutes both the button source and
		// the effects source used by PlaySound.
		AudioSourceButton().enabled = isEnable;
		AudioSource().enabled = isEnable;
	}
	public static void UpdateMusic() {
		GameData data = GameData.getSharedGamedata();
		bool isEnable = !data.isMusicOff;
		AudioSourceMusic().enabled = isEnable;
	}
	void Awake() 
	{
		// Keeps this object across scene loads, so the cached static reference stays usable.
		DontDestroyOnLoad(this);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
