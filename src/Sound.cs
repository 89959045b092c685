/*
 * Keeps a sound toggle in step with the stored "audio" value, where 1 (the default when unset)
 * means sound on, by pausing AudioListener and swapping SoundOn and SoundOff.
 */
using UnityEngine;


public class Sound : MonoBehaviour
{

	public static Sound instance;
	
	public GameObject SoundOn;
	public GameObject SoundOff;
	// Use this for initialization
	void Start()
	{
		instance = this;

		audioStatus();
	}

	public void audioStatus()
	{
		if (PlayerPrefs.GetInt("audio", 1) == 1)
		{
			AudioListener.pause = false;
			SoundOn.SetActive(true);
			SoundOff.SetActive(false);
		}
		else
		{
			AudioListener.pause = true;
			SoundOn.SetActive(false);
			SoundOff.SetActive(true);
		}
	}

	public void AudioController(bool _isOn)
	{

		// Passing true pauses audio and stores 0.
		AudioListener.pause = _isOn;
		if (!_isOn)
		{
			PlayerPrefs.SetInt("audio", 1);
			SoundOn.SetActive(true);
			SoundOff.SetActive(false);
		}
		else
		{
			PlayerPrefs.SetInt("audio", 0);
			SoundOn.SetActive(false);
			SoundOff.SetActive(true);
		}
	}
}
