/*
 * Plays whole days and nights of the cave scenes through Play commands and checks the day timer,
 * the dusk and nightfall effects, the low-food warning and saving. AnnsSaves points
 * Engine.SavePath at a new temporary folder holding an active profile, so a test that reopens its
 * chapter with GameUtils.LoadGameChapter reads only its own saves. IsNight and Day read the GUI
 * objects, so each check reflects the scene as the last command left it.
 */
using System;
using System.IO;
using System.Xml;
using Game.Tests;
using UnityEngine;
using Xunit;

public class CaveTests
{
	// a save folder with the player "Ann" chosen, as the main menu leaves it
	static string AnnsSaves()
	{
		// Format "N" gives the Guid as 32 digits with no hyphens, a new folder on every call.
		Engine.SavePath = Path.Combine(Path.GetTempPath(), "dragon-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Engine.SavePath);
		SaveGameMaster.CreateProfile("Ann");
		SaveGameMaster.SetActiveProfile("Ann");
		return Engine.SavePath;
	}

	static bool IsNight()
	{
		// Night means the Start Day button is present and the clock is absent; the tests read any
		// other state as day.
		return Play.Find<StartDayButton>("GUI/@StartDay") != null && Play.Find<Clock>("GUI/Clock") == null;
	}

	static int Day()
	{
		return Play.Find<DayCounterScript>("GUI/DayCounter").Day;
	}

	[Fact]
	public void ANewGameRunsADayAndANightAndComesBackWhenReopened()
	{
		Play.Start("Cave", AnnsSaves());
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton");
		string cave = Play.Show();
		Assert.Contains("Nest1(Clone)", cave);
		Assert.Contains("FoodRack(Clone)", cave);
		Assert.Contains("Chest(Clone)", cave);
		Assert.True(IsNight());
		Assert.Equal(0, Day());

		Play.Do("click GUI/@StartDay");
		Assert.False(IsNight());
		Assert.Equal(1, Day());
		// Money set during the day must survive. The first day lasts 30 seconds, so waiting 31
		// reaches nightfall, and the reopened chapter shows 25 from that save.
		Managers.Player.Money = 25;
		Play.Do("wait 31");
		Assert.True(IsNight());

		GameUtils.LoadGameChapter(1);
		Play.Do("wait 2");
		Assert.True(IsNight());
		Assert.Equal(1, Day());
		Assert.Equal("25", Play.Find<SpriteText>("GUI/@MoneyBackground/MoneyLabel").Text);
		Assert.Single(GameObject.Find("Nests").GetComponentsInChildren<NestScript>());
		Assert.Equal(5, Play.Find<FoodRack>("Racks/FoodRack(Clone)").FoodCount);
		Assert.Single(Managers.Objects.ChestManager.GetAllCaveChests());
		Assert.Null(Play.Find<InfoTutorial>("GUI/InitialBoard"));
		Assert.DoesNotContain("[error]", Play.Log);
	}

	[Fact]
	public void SaveLoadXmlWritesEveryObjectsNameAndPositionAndReadsThemBack()
	{
		Play.Start("Cave");
		Play.Do("wait 2", "gui Save");
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(Application.dataPath, "SaveData.xml"));
		XmlNodeList items = doc.DocumentElement.SelectNodes("GameItems");
		// There is one GameItems node per GameObject in the scene, and the chest's position is
		// written as the whole numbers 8 and 2.
		Assert.Equal(UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Length, items.Count);
		XmlNode chest = doc.SelectSingleNode("//GameItems[Name='Chest(Clone)']");
		Assert.Equal("8", chest["posx"].InnerText);
		Assert.Equal("2", chest["posz"].InnerText);

		Play.Do("gui Load");
		Assert.Contains("File Read with item count: " + items.Count, Play.Log);
		Assert.DoesNotContain("[error]", Play.Log);
	}

	[Fact]
	public void TheClockBringsDuskThenFinishIsNearThenNight()
	{
		Play.Start("Cave");
		// Timeline after Start Day: at 14.5 s there is no dusk fade, by 15.5 s it is running,
		// DayFinishes sounds by 26 s, and night with its fade arrives by 30.5 s.
		Play.Do("wait 2", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton", "click GUI/@StartDay", "wait 14.5");
		Animation fader = Play.Find<Animation>("GUI/NightFader");
		Assert.False(fader.IsPlaying("FadeAlphaInDay"));
		Play.Do("wait 1");
		Assert.True(fader.IsPlaying("FadeAlphaInDay"));
		Assert.False(Managers.Audio.DayFinishes.isPlaying);
		Play.Do("wait 10.5");
		Assert.True(Managers.Audio.DayFinishes.isPlaying);
		Assert.False(IsNight());
		Play.Do("wait 4.5");
		Assert.True(IsNight());
		Assert.True(fader.IsPlaying("FadeAlphaNight"));
	}

	[Fact]
	public void TheFirstDayLasts30SecondsTheSecond45AndTheNextOnes60()
	{
		Play.Start("Cave");
		Play.Do("wait 2", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton");
		foreach (float length in new[] { 30f, 45f, 60f, 60f }) {
			// Each day is checked to within half a second: still day at length - 0.5 and night at
			// length + 0.5, for 30, 45, 60 and 60 seconds.
			Play.Do("click GUI/@StartDay", "wait " + (length - 0.5f));
			Assert.False(IsNight());
			Play.Do("wait 1");
			Assert.True(IsNight());
		}
		Assert.Equal(4, Day());
	}

	[Fact]
	public void StartDayWarnsWhenFoodIsShortAndStartsOnlyOnOK()
	{
		Play.Start("Cave");
		Play.Do("wait 2", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton");
		// The new game's rack holds 5 and starts the day without a warning; 4 brings the warning
		// up.
		Play.Find<FoodRack>("Racks/FoodRack(Clone)").FoodCount = 4;
		Play.Do("click GUI/@StartDay");
		Assert.NotNull(GameObject.Find("GUI/LowFoodWarning(Clone)/board"));
		Play.Do("click GUI/LowFoodWarning(Clone)/board/CancelButton");
		Assert.Null(GameObject.Find("GUI/LowFoodWarning(Clone)"));
		Assert.True(IsNight());
		Play.Do("click GUI/@StartDay", "click GUI/LowFoodWarning(Clone)/board/OKButton");
		Assert.Null(GameObject.Find("GUI/LowFoodWarning(Clone)"));
		Assert.False(IsNight());
		Assert.Equal(1, Day());
	}

	// each change of day or night saves the chapter in its slot; a game saved by day comes back at the night before
	[Fact]
	public void EachDawnAndNightfallSavesTheChapterAndADaySaveReopensAtItsNight()
	{
		string saves = AnnsSaves();
		Play.Start("Cave2", saves);
		Play.Do("wait 2");
		// The slot written at load has day 0 and no day flag; Start Day rewrites it with day 1 and
		// the day flag set.
		Assert.Equal("0", SavedDay());
		Assert.False(SaveDataContainer.Instance.IsDayInCave(2));
		Play.Do("click QuestDisplayer/QuestBriefing(Clone)/@OKButton", "click GUI/@StartDay", "wait 0.5");
		Assert.Equal("1", SavedDay());
		Assert.True(SaveDataContainer.Instance.IsDayInCave(2));
		Assert.True(SaveDataContainer.Instance.IsInCave(2));

		GameUtils.LoadGameChapter(2);
		Play.Do("wait 2");
		Assert.Equal("Cave2", Application.loadedLevelName);
		// Reopened from a day save, the counter shows 0 again, and Start Day takes it back to 1.
		Assert.True(IsNight());
		Assert.Equal(0, Day());
		Play.Do("click QuestDisplayer/QuestBriefing(Clone)/@OKButton", "click GUI/@StartDay");
		Assert.Equal(1, Day());
		Assert.DoesNotContain("[error]", Play.Log);
	}

	static string SavedDay()
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(SaveGameManager.GetPath("Ann", GameUtils.GetSaveSlot(2, 0)));
		// Reads the saved day field of DayCounterScript on GUI/DayCounter from the file of the
		// slot that GetSaveSlot(2, 0) names.
		return doc.SelectSingleNode("//object[@path='GUI/DayCounter']/component[@type='DayCounterScript']/field[@name='day']").InnerText;
	}
}
