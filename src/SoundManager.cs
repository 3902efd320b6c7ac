/*
 * Plays effect clips by index through this object's AudioSource at a shared volume, and briefly
 * mutes the main camera's background AudioSource.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public AudioClip[] m_AudioClips;
	AudioSource m_AudioSource;
	/// <summary>
	/// Static, so one effect volume is shared and applied on each PlayAudioClip.
	/// </summary>
	public static float m_VolumenFactor = 1;

	// Use this for initialization
	void Start () {
		m_AudioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayAudioClip(int myAudioIndex)
	{
		m_AudioSource.clip = m_AudioClips[myAudioIndex];
		m_AudioSource.volume = m_VolumenFactor;
		m_AudioSource.Play ();
	}

	public void ReduceBGSoundVolume()
	{
		// Multiplying by zero mutes the sound. Two seconds later a fixed 0.25 is set, not the
		// earlier volume.
		Camera.main.GetComponent<AudioSource>().volume *= 0.0f;
		Invoke("RestartOriginalBGVolume", 2.0f);
	}

	public void RestartOriginalBGVolume()
	{
		Camera.main.GetComponent<AudioSource>().volume = 0.25f;
	}
}
