/*
 * Checks profiles and chapter saves across restarts on one save folder. The second test registers
 * load callbacks to tell a fresh chapter, which calls back at once, from a restored one, which
 * calls back only once its objects are back.
 */
using System.IO;
using Game.Tests;
using UnityEngine;
using Xunit;

public class SaveSystemTests
{
	[Fact]
	public void ProfilesAreCreatedChosenDeletedAndRememberedWithTheirDataAcrossARestart()
	{
		string saves = Play.Start("MainMenu");
		SaveGameMaster.CreateProfile("Ann");
		SaveGameMaster.CreateProfile("Bob");
		SaveGameMaster.SetActiveProfile("Bob");
		// The essences mark Bob's data, which is saved to his slot 0.
		SaveDataContainer.Instance.essences = 7;
		SaveDataContainer.Instance.GetComponent<GameDataSaver>().Save("Bob", 0, string.Empty);

		Play.Start("MainMenu", saves);
		Play.Do("wait 0.1");
		Assert.Equal(new[] { "Ann", "Bob" }, SaveGameMaster.GetProfiles());
		// The active profile and its data load again at start.
		Assert.Equal("Bob", SaveGameMaster.GetActiveProfile());
		Assert.Equal(7, SaveDataContainer.Instance.essences);
		SaveDataContainer.Instance.GetComponent<GameDataSaver>().Load("Ann", 0, string.Empty);
		// Ann never saved essences, so loading her reads 0.
		Assert.Equal(0, SaveDataContainer.Instance.essences);

		GameUtils.DeleteProfile("Bob");
		Assert.Equal(new[] { "Ann" }, SaveGameMaster.GetProfiles());
		// Deleting the active profile makes Ann active and removes Bob's folder.
		Assert.Equal("Ann", SaveGameMaster.GetActiveProfile());
		Assert.False(Directory.Exists(SaveGameMaster.GetProfileFolder("Bob")));
	}

	[Fact]
	public void AFreshChapterCallsBackAtOnceAndARestoredOneOnceItsObjectsAreBack()
	{
		string saves = Play.Start("MainMenu");
		SaveGameMaster.CreateProfile("Ann");
		Play.Start("Cave", saves);
		Play.Do("wait 2");
		int calls = 0;
		bool restored = true;
		SaveGameManager.instance.CallWhenDoneLoading(() => { calls++; restored = SaveGameManager.instance.RestoredGame; });
		// In a fresh chapter the callback runs during the call itself and reports not restored.
		Assert.Equal(1, calls);
		Assert.False(restored);

		// Writes the fields and later reads the properties, so the check covers what the restore
		// set.
		Play.Find<DayCounterScript>("GUI/DayCounter").day = 5;
		Play.Find<FoodRack>("Racks/FoodRack(Clone)").foodCount = 3;
		GameUtils.SaveGameChapter(1);
		Assert.True(SaveGameManager.SaveGameExists("Ann", GameUtils.GetSaveSlot(1, 0)));
		GameUtils.LoadGameChapter(1);
		// One frame into the reload, the callback is held back until loading ends.
		Engine.Frame();
		calls = 0;
		SaveGameManager.instance.CallWhenDoneLoading(() => { calls++; restored = SaveGameManager.instance.RestoredGame; });
		Assert.Equal(0, calls);
		Play.Do("wait 2");
		Assert.Equal(1, calls);
		Assert.True(restored);
		Assert.Equal(5, Play.Find<DayCounterScript>("GUI/DayCounter").Day);
		Assert.Equal(3, Play.Find<FoodRack>("Racks/FoodRack(Clone)").FoodCount);
		// Exactly one nest exists after the restore.
		Assert.Single(GameObject.Find("Nests").GetComponentsInChildren<NestScript>());
	}
}
