/*
 * Provides one persistent Languages component. Its Awake loads a LanguageDataPool from
 * Languages.xml under the game's data folder, falling back to the built-in defaults, and key
 * lookups are forwarded to that pool.
 */
using System;
using UnityEngine;

public class Languages : MonoBehaviour
{
	public static Languages Instance
	{
		get
		{
			if (Languages.instance == null)
			{
				// Found or created once, then cached. A created object receives Awake during
				// AddComponent, so its pool is loaded before Instance returns.
				Languages.instance = (UnityEngine.Object.FindObjectOfType(typeof(Languages)) as Languages);
				if (Languages.instance == null)
				{
					if (Application.isEditor && !Application.isPlaying)
					{
						Debug.LogError("Could not locate a Languages object. You have to have exactly one Languages in the scene.");
					}
					GameObject languagesObject = new GameObject();
					languagesObject.name = "Languages";
					Languages.instance = (Languages)languagesObject.AddComponent(typeof(Languages));
				}
				// Keeps the object across scene loads so the lookup isn't repeated.
				UnityEngine.Object.DontDestroyOnLoad(Languages.instance.gameObject);
			}
			return Languages.instance;
		}
	}

	private void Awake()
	{
		this.filePath = Application.dataPath + "/Localization/";
		this.fileName = "Languages.xml";
		this.serializer = new XMLSerializer(this.filePath, this.fileName);
		this.dataPool = this.serializer.LoadXML();
		if (this.dataPool == null)
		{
			Debug.Log("Language file could not be found at " + this.filePath + this.fileName + "!");
			this.dataPool = new LanguageDataPool();
		}
	}

	public string GetLocalizedString(string key)
	{
		return this.dataPool.GetLocalizedString(key);
	}

	private XMLSerializer serializer;

	private LanguageDataPool dataPool;

	private string filePath;

	private string fileName;

	private static Languages instance = null;
}
