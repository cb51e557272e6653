using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Holds the game's shared sounds and its audio mixer; the first instance is kept across scenes.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager instance;

	public AudioMixer _audioMaster;
	public AudioClip[] BGAudio;
	public AudioClip honkAudio;
	public AudioClip blipAudio;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
