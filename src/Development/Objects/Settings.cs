/*
 * Keeps master, music and sound volumes, fullscreen and custom-cursor choices in memory, and
 * persists them to PlayerPrefs under fixed keys. Awake loads the stored values, and changes reach
 * PlayerPrefs only when Save is called. Instance returns an existing Settings, or builds one on a
 * new GameObject that also carries DontDestroyObject.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
	readonly string musicKey = "musicVolume";
	readonly string soundKey = "soundVolume";
	readonly string masterKey = "masterVolume";
	readonly string fullscreenKey = "fullscreen";
	readonly string gameCursorKey = "gameCursor";
	
	/// <summary>
	/// These initial values are replaced in Awake by Load, whose defaults for missing keys differ:
	/// music 0.8, sound 1, master 0.5.
	/// </summary>
	float masterVolume = 1, musicVolume = 1, soundVolume = 1;
	bool fullscreen = true, gameCursor = true;

	private static Settings instance = null;
	public static Settings Instance
	{
		get
		{
			if (instance == null)
			{                
				instance = FindObjectOfType(typeof (Settings)) as Settings;

				if (instance == null)
				{
					// The error is logged only in the editor outside play mode. In every case a
					// new object is still created and returned.
					if (Application.isEditor && !Application.isPlaying)
						Debug.LogError("Could not locate a Settings object. You have to have exactly " +
							"one Settings in the scene.");
					GameObject go = new GameObject();
					go.name = "Settings";
					go.AddComponent(typeof(DontDestroyObject)); // not need to deactivate DontDestroyObject if I add it in runtime
					// AddComponent runs Awake at once, so the new instance has already loaded the
					// stored settings when it is returned.
					instance = (Settings) go.AddComponent(typeof(Settings));
				}
			} 
			return instance;
		}
	}

	public float MasterVolume {
		get { return masterVolume; }
		set { masterVolume = value; }
	}
	
	public float MusicVolume {
		get { return musicVolume; }
		set { musicVolume = value; }
	}

	public float SoundVolume {
		get { return soundVolume; }
		set { soundVolume = value; }
	}

	public bool Fullscreen {
		get { return fullscreen; }
		set { fullscreen = value; }
	}

	public bool GameCursor {
		get { return gameCursor; }
		set { gameCursor = value; }
	}

	void Awake()
	{
		Load();
	}

	public void Save()
	{
		PlayerPrefs.SetFloat(musicKey, MusicVolume);
		PlayerPrefs.SetFloat(soundKey, SoundVolume);
		PlayerPrefs.SetFloat(masterKey, MasterVolume);
		// PlayerPrefs has no bool type, so each flag is stored as 1 or 0.
		PlayerPrefs.SetInt(fullscreenKey, Fullscreen?1:0);
		PlayerPrefs.SetInt(gameCursorKey, GameCursor?1:0);
	}

	public void Load()
	{
		MusicVolume = PlayerPrefs.HasKey(musicKey) ? PlayerPrefs.GetFloat(musicKey) : 0.8f;
		SoundVolume = PlayerPrefs.HasKey(soundKey) ? PlayerPrefs.GetFloat(soundKey) : 1;
		MasterVolume = PlayerPrefs.HasKey(masterKey) ? PlayerPrefs.GetFloat(masterKey) : 0.5f;
		// Any stored value other than 1 reads back as false; a missing key gives true.
		Fullscreen = PlayerPrefs.HasKey(fullscreenKey) ? PlayerPrefs.GetInt(fullscreenKey) == 1 : true;
		GameCursor = PlayerPrefs.HasKey(gameCursorKey) ? PlayerPrefs.GetInt(gameCursorKey) == 1 : true;
	}
}
