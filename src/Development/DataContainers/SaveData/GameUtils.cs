/*
 * Saves and loads a chapter through SaveGameManager and SaveGameMaster, copies each chapter save
 * into slot 0, and deletes a profile's entry and folder.
 */
using System.IO;
using UnityEngine;

public static class GameUtils
{
	public const float VIEW_SCALE_MODIFIER = 1f;
	
	// a chapter's save slots are chapter * 10 + n; slot 0 holds the game saved last (the main menu's Load)
	public static int GetSaveSlot(int chapter, int slotNumber)
	{
		return chapter * 10 + slotNumber;
	}
	
	public static void SaveGameChapter(int chapter)
	{
		string profile = SaveGameMaster.GetActiveProfile();
		if (profile == null) {
			Debug.LogWarning("No player profile: the game is not saved.");
			return;
		}
		int slot = GetSaveSlot(chapter, 0);
		SaveGameManager.instance.Save(profile, slot);
		// For chapter 3 the game is saved to slot 30, then that file overwrites slot 0's file; the
		// true argument allows the overwrite.
		File.Copy(SaveGameManager.GetPath(profile, slot), SaveGameManager.GetPath(profile, 0), true);
		foreach (GameDataSaver saver in Object.FindObjectsOfType(typeof(GameDataSaver))) {
			saver.Save(profile, 0, string.Empty);
		}
	}
	
	public static void LoadGameChapter(int chapter)
	{
		SaveGameMaster.instance.Load(SaveGameMaster.GetActiveProfile(), GetSaveSlot(chapter, 0));
	}
	
	public static void DeleteProfile(string name)
	{
		SaveGameMaster.RemoveProfile(name);
		string folder = SaveGameMaster.GetProfileFolder(name);
		// Checking first means a profile that never saved, and so has no folder, is removed
		// without an error.
		if (Directory.Exists(folder))
			Directory.Delete(folder, true);
	}
}
