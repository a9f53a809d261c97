/*
 * Every profile method reads profiles.xml again, and any change writes the whole document back, so
 * no profile state is cached between calls. A missing file reads as an empty profiles root. The
 * instance set in Awake serves Load, which hands the parsed save to SaveGameManager.pendingRestore
 * before switching scenes.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

// The player profiles (profiles.xml in the save folder) and the opening of saved games.
public class SaveGameMaster : MonoBehaviour
{
	public static SaveGameMaster instance;
	
	void Awake()
	{
		instance = this;
	}
	
	public static int GetProfileCount()
	{
		return GetProfiles().Length;
	}
	
	public static string[] GetProfiles()
	{
		List<string> names = new List<string>();
		foreach (XmlElement profile in ReadProfiles().DocumentElement.SelectNodes("profile")) {
			names.Add(profile.GetAttribute("name"));
		}
		return names.ToArray();
	}
	
	public static void CreateProfile(string name)
	{
		XmlDocument doc = ReadProfiles();
		XmlElement profile = doc.CreateElement("profile");
		profile.SetAttribute("name", name);
		doc.DocumentElement.AppendChild(profile);
		WriteProfiles(doc);
	}
	
	public static void SetActiveProfile(string name)
	{
		XmlDocument doc = ReadProfiles();
		// The active name is kept as an attribute of the root, not on a profile element.
		doc.DocumentElement.SetAttribute("active", name);
		WriteProfiles(doc);
	}
	
	// the remembered active profile, or the first one if it is gone; null without profiles
	public static string GetActiveProfile()
	{
		string[] profiles = GetProfiles();
		string active = ReadProfiles().DocumentElement.GetAttribute("active");
		// With profiles A and B and active C (since removed), the result is A; with no profiles it
		// is null.
		if (System.Array.IndexOf(profiles, active) >= 0)
			return active;
		return profiles.Length > 0 ? profiles[0] : null;
	}
	
	public static void RemoveProfile(string name)
	{
		XmlDocument doc = ReadProfiles();
		foreach (XmlElement profile in doc.DocumentElement.SelectNodes("profile")) {
			if (profile.GetAttribute("name") == name)
				doc.DocumentElement.RemoveChild(profile);
		}
		// The document is written even when nothing matched. The active attribute is left as it
		// is, so GetActiveProfile then falls back to the first profile.
		WriteProfiles(doc);
	}
	
	// opens the saved game: loads its scene, whose SaveGameManager restores it in its Start
	public void Load(string profile, int slot)
	{
		if (!SaveGameManager.SaveGameExists(profile, slot)) {
			Debug.LogWarning("No saved game in slot " + slot + " of profile " + profile);
			return;
		}
		XmlDocument game = new XmlDocument();
		game.Load(SaveGameManager.GetPath(profile, slot));
		// This is set before LoadLevel so the save is waiting when the next scene starts. The
		// scene name comes from the save root's scene attribute.
		SaveGameManager.pendingRestore = game;
		Application.LoadLevel(game.DocumentElement.GetAttribute("scene"));
	}
	
	public static string GetProfileFolder(string profile)
	{
		// Each profile's saves live in a folder named after it under persistentDataPath, and
		// GameUtils.DeleteProfile removes that folder whole.
		return Path.Combine(Application.persistentDataPath, profile);
	}
	
	private static string ProfilesFile()
	{
		return Path.Combine(Application.persistentDataPath, "profiles.xml");
	}
	
	private static XmlDocument ReadProfiles()
	{
		XmlDocument doc = new XmlDocument();
		if (File.Exists(ProfilesFile())) {
			doc.Load(ProfilesFile());
		} else {
			doc.AppendChild(doc.CreateElement("profiles"));
		}
		return doc;
	}
	
	private static void WriteProfiles(XmlDocument doc)
	{
		// The data folder is created first, so the first write works before anything exists there.
		Directory.CreateDirectory(Application.persistentDataPath);
		doc.Save(ProfilesFile());
	}
}
