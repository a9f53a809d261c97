/*
 * Plays main-menu sound effects and background music through a singleton that is found lazily.
 * Start applies the master volume and, if playAtStart is set, starts a coroutine that loops
 * through the clips. The coroutine waits for each clip's length, then picks the next one, either
 * at random or in order with wraparound. StopMusic ends that loop.
 */
using UnityEngine;
using System.Collections;

public class AudioMMManager : MonoBehaviour {
	public AudioSource click;
	public AudioSource hover;
	public AudioSource deny;
	public AudioSource showBoard;
	public AudioSource fire;
	public AudioSource wind;
	public AudioSource dragonSmoke;
	public AudioSource Music;
	public AudioClip[] musics;
	public bool randomMusicOrder;
	private bool playing = false;
    public bool playAtStart = true;
    private int actualMusicIndex = -1;

    /// <summary>
    /// Found once in the scene and cached; if none exists, an error is logged, null is returned,
    /// and the search repeats on the next call.
    /// </summary>
    private static AudioMMManager instance = null;
    public static AudioMMManager GetInstance()
    {
        if(instance == null)
        {
                instance = GameObject.FindObjectOfType(typeof(AudioMMManager)) as AudioMMManager;
            
            if (instance == null)
            {
                Debug.LogError("No AudioMMManager found!");
            }
        }
        return instance;
    }
	
	void Start ()
	{
        AudioListener.volume = Settings.Instance.MasterVolume;
        if (playAtStart)
        {
		    StartPlayingMusic();
        }
	}

    public void ApplySettings()
    {
        AudioListener.volume = Settings.Instance.MasterVolume;
        foreach (GloballyAdjustableVolume audio in (GloballyAdjustableVolume[])GameObject.FindObjectsOfType(typeof(GloballyAdjustableVolume)))
        {
            audio.ApplySettings();
        }
    }
	
	public void StartPlayingMusic()
	{
		playing = true;
        // Stopping earlier coroutines keeps two music loops from running at once.
        StopAllCoroutines();
        StartCoroutine(StartPlayingMusicCoroutine());
	}


    private IEnumerator StartPlayingMusicCoroutine()
    {
        while (playing)
        {
            actualMusicIndex = GetNextMusicIndex();
            Music.clip = musics[actualMusicIndex];
            Music.Play(); 
            yield return new WaitForSeconds(Music.clip.length);
        }
    }
	
	public void StopMusic()
	{
		playing = false;
		Music.Stop();
	}
	
	private int GetNextMusicIndex()
	{
		if (randomMusicOrder)
		{
			return Random.Range(0,musics.Length); 
		}
		else
		{
			// In sequential order the index starts at -1, so the first pick is 0; with three
			// clips, index 2 wraps back to 0.
			int index = actualMusicIndex+1;
			if (index >= musics.Length)
			{
				index = 0;
			}
			return index;
		}
	}
}
