/*
 * At Start, sets the required AudioSource's volume from Settings: the music volume when music is
 * set, otherwise the sound volume. ApplySettings repeats this after the options change.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class GloballyAdjustableVolume : MonoBehaviour {
	public bool music;

	void Start ()
	{
		ApplySettings();
	}

	public void ApplySettings()
	{
		audio.volume = music ? Settings.Instance.MusicVolume : Settings.Instance.SoundVolume;
	}
}
