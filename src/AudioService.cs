using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays the game's sound effects by clip name and sets the mixer's low-pass and music volume.
/// </summary>
public class AudioService : MonoBehaviour
{
	public AudioMixer mixer;
	public AudioSource fxSource;
	public AudioClip[] clips;

	public void PlayFX(string clipName)
	{
		foreach (AudioClip clip in clips)
			if (clip.name == clipName)
				fxSource.PlayOneShot(clip);
	}

	public void LowPass(bool on)
	{
		mixer.SetFloat("LowPassCutoff", on ? 1000f : 22000f);
	}

	public void SetBackgroundMusicVolume(float volume)
	{
		mixer.SetFloat("MusicVolume", volume);
	}
}
