/*
 * Holds the game's sound effect sources and plays the background music playlist. Most properties
 * just expose the assigned sources; GemGathered picks a random one from its array. On Start the
 * global listener volume is set from Settings and, if playAtStart is set, a coroutine loops
 * through the musics clips on the music source until StopMusic is called, in order or at random.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : MonoBehaviour
{
	public AudioSource buttonClick;
	public AudioSource buttonHover;
	public AudioSource cash;
	public AudioSource deny;
	public AudioSource showBoard;
	public AudioSource fire;
	public AudioSource heroWave;
	public AudioSource food;
	public AudioSource questDone;
	/// <summary>
	/// Needs at least one element, since GemGathered indexes it directly.
	/// </summary>
	public AudioSource[] gemGathered;
	public AudioSource dayFinishes;
	public AudioSource nightFall;
	public AudioSource sunrise;
	public AudioSource lightning;
	public AudioSource productSold;
	public AudioSource gemInserted;
	public AudioSource gemBack;
	public AudioSource essenceTaken;
	public AudioSource dugh;
	public AudioSource music;
	public AudioClip[] musics;
	public bool randomMusicOrder = false;
	public bool playAtStart = true;

	public AudioSource ButtonClick
	{
		get
		{
			return buttonClick;
		}
	}

	public AudioSource ButtonHover
	{
		get
		{
			return buttonHover;
		}
	}

	public AudioSource Cash
	{
		get
		{
			return cash;
		}
	}

	public AudioSource Deny
	{
		get
		{
			return deny;
		}
	}

	public AudioSource ShowBoard
	{
		get
		{
			return showBoard;
		}
	}

	public AudioSource Fire
	{
		get
		{
			return fire;
		}
	}

	public AudioSource HeroWave
	{
		get
		{
			return heroWave;
		}
	}

	public AudioSource Food
	{
		get
		{
			return food;
		}
	}

	public AudioSource QuestDone
	{
		get
		{
			return questDone;
		}
	}

	public AudioSource GemGathered
	{
		get
		{
			// The int overload excludes the upper bound, so for 3 sources the index is 0, 1 or 2.
			int selected = UnityEngine.Random.Range(0, gemGathered.Length);
			return gemGathered[selected];
		}
	}

	public AudioSource DayFinishes
	{
		get
		{
			return dayFinishes;
		}
	}

	public AudioSource NightFall
	{
		get
		{
			return nightFall;
		}
	}

	public AudioSource Sunrise
	{
		get
		{
			return sunrise;
		}
	}

	public AudioSource Lihgtning
	{
		get
		{
			return lightning;
		}
	}

	public AudioSource ProductSold
	{
		get
		{
			return productSold;
		}
	}

	public AudioSource GemInserted
	{
		get
		{
			return gemInserted;
		}
	}

	public AudioSource GemBack
	{
		get
		{
			return gemBack;
		}
	}

	public AudioSource EssenceTaken
	{
		get
		{
			return essenceTaken;
		}
	}

	public AudioSource Dugh
	{
		get
		{
			return dugh;
		}
	}

	public AudioSource Music
	{
		get
		{
			return music;
		}
	}

	/// <summary>
	/// Starts at -1 so the first ordered pick in GetNextMusicIndex is clip 0.
	/// </summary>
	private int actualMusicIndex = -1;

	private void Start()
	{
		// AudioListener.volume is global and scales every source in the scene, not just these.
		AudioListener.volume = Settings.Instance.MasterVolume;

		if (playAtStart)
		{
			StartPlayingMusic();
		}
	}

	private bool playing;

	public void StartPlayingMusic()
	{
		playing = true;
		// This stops any earlier music loop, so calling this again while music plays does not
		// leave two loops switching clips.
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
			// The next clip starts only once this wait ends, so StopMusic ends the loop at the
			// next clip boundary rather than at once.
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
			// Random order can repeat the clip that just played.
			return Random.Range(0, musics.Length);
		}
		else
		{
			// Ordered mode wraps around: with 3 clips, index 2 gives 3, which resets to 0.
			int tempIndex = actualMusicIndex + 1;
			if (tempIndex >= musics.Length)
			{
				tempIndex = 0;
			}
			return tempIndex;
		}
	}
}
