/*
 * Plays the musics clips back to back on the Music source, in order or at random, from a coroutine
 * that waits out each clip's length. Start sets the listener volume from Settings.
 */
using System;
using System.Collections;
using UnityEngine;

public class AudioMapManager : MonoBehaviour
{
	public static AudioMapManager GetInstance()
	{
		// Looks the instance up once and caches it; if none exists it logs an error and returns
		// null.
		if (AudioMapManager.instance == null)
		{
			AudioMapManager.instance = (UnityEngine.Object.FindObjectOfType(typeof(AudioMapManager)) as AudioMapManager);
			if (AudioMapManager.instance == null)
			{
				Debug.LogError("No AudioMapManager found!");
			}
		}
		return AudioMapManager.instance;
	}

	private void Start()
	{
		AudioListener.volume = Settings.Instance.MasterVolume;
		if (this.playAtStart)
		{
			this.StartPlayingMusic();
		}
	}

	public void StartPlayingMusic()
	{
		this.playing = true;
		// Stopping coroutines first keeps a second call from running two playlist loops.
		base.StopAllCoroutines();
		base.StartCoroutine(this.StartPlayingMusicCoroutine());
	}

	private IEnumerator StartPlayingMusicCoroutine()
	{
		while (this.playing)
		{
			this.actualMusicIndex = this.GetNextMusicIndex();
			this.Music.clip = this.musics[this.actualMusicIndex];
			this.Music.Play();
			yield return new WaitForSeconds(this.Music.clip.length);
		}
		yield break;
	}

	public void StopMusic()
	{
		// The loop sees playing as false only after its current wait ends, and then exits.
		this.playing = false;
		this.Music.Stop();
	}

	private int GetNextMusicIndex()
	{
		if (this.randomMusicOrder)
		{
			return UnityEngine.Random.Range(0, this.musics.Length);
		}
		// actualMusicIndex starts at -1, so with three clips the order is 0, 1, 2, 0; random order
		// may repeat a clip.
		int nextIndex = this.actualMusicIndex + 1;
		if (nextIndex >= this.musics.Length)
		{
			nextIndex = 0;
		}
		return nextIndex;
	}

	public AudioSource click;

	public AudioSource hover;

	public AudioSource deny;

	public AudioSource dairyChange;

	public AudioSource Music;

	public AudioClip[] musics;

	public bool randomMusicOrder;

	private bool playing;

	public bool playAtStart = true;

	private int actualMusicIndex = -1;

	private static AudioMapManager instance = null;
}
