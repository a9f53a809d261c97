/*
 * Plays the intro cinematic and the chapter map through the Play helper and checks what is on
 * screen at set times. Map seeds profile Ann's save through the SaveDataContainer singleton,
 * writes it, and restarts the map on the same save folder, so each map test sees only what its
 * lambda set. The folder it returns lets a test write more files and restart once more. Subtitles
 * and Text give the expected and shown texts for the intro test.
 */
using System;
using System.IO;
using Game.Tests;
using UnityEngine;
using Xunit;

public class IntroMapTests
{
	/// <summary>
	/// Returns the subtitle sprite's current text; the tests read "" as no subtitle on screen.
	/// </summary>
	static string Subtitles()
	{
		return Play.Find<SpriteText>("Cinematics/Subtitles").Text;
	}

	/// <summary>
	/// Looks the key up in the game's language table, so the expected subtitles follow whatever the
	/// language file holds.
	/// </summary>
	static string Text(string key)
	{
		return Languages.Instance.GetLocalizedString(key);
	}

	// the map of profile Ann, whose saved data the given change made
	static string Map(Action<SaveDataContainer> change)
	{
		// A fresh start gives a new save folder, and the profile is made in it.
		string saves = Play.Start("Map");
		SaveGameMaster.CreateProfile("Ann");
		change(SaveDataContainer.Instance);
		// Writes the changed data to Ann's slot 0; the restart on the same folder then reads it
		// back.
		SaveDataContainer.Instance.GetComponent<GameDataSaver>().Save("Ann", 0, string.Empty);
		Play.Start("Map", saves);
		// Gives the restarted map one second to run before callers inspect it.
		Play.Do("wait 1");
		return saves;
	}

	[Fact]
	public void TheIntroShowsDiaryPagesAndSubtitlesInTurnThenOpensTheMap()
	{
		Play.Start("Cinematics_Intro");
		// Times add up from the start: page 1 without a subtitle at 1 s, subtitle 1 at 3 s,
		// subtitle 2 at 6 s, page 2 alone at 8.5 s, subtitle 3 at 10.5 s and the map at 14 s.
		Play.Do("wait 1");
		Assert.Contains("DiaryPage1(Clone)", Play.Show("Cinematics"));
		Assert.Equal("", Subtitles());
		Play.Do("wait 2");
		Assert.Equal(Text("intro_subtitles_1"), Subtitles());
		Play.Do("wait 3");
		Assert.Equal(Text("intro_subtitles_2"), Subtitles());
		Play.Do("wait 2.5");
		Assert.Equal("", Subtitles());
		Assert.Contains("DiaryPage2(Clone)", Play.Show("Cinematics"));
		// Page 2 replaces page 1 instead of stacking on it.
		Assert.DoesNotContain("DiaryPage1", Play.Show("Cinematics"));
		Play.Do("wait 2");
		Assert.Equal(Text("intro_subtitles_3"), Subtitles());
		Play.Do("wait 3.5");
		Assert.Equal("Map", Engine.LoadedLevel);
		// The cave button shows the map scene was built, not just that the level name changed.
		Assert.NotNull(GameObject.Find("Map/CaveButton1"));
		// Play.Log holds output only since the last Play.Start, so this covers the whole intro
		// run.
		Assert.DoesNotContain("[error]", Play.Log);
	}

	[Fact]
	public void SkipEndsTheEventAndPlaysTheLastOneForItsWholeDuration()
	{
		Play.Start("Cinematics_Intro");
		// The skip comes 3 s in, while a subtitle is showing.
		Play.Do("wait 3", "click SkipButton");
		Assert.Equal("", Subtitles());
		// The level changes between 0.8 s and 1.1 s after the skip, so the last event still runs
		// out its time.
		Play.Do("wait 0.8");
		Assert.Equal("Cinematics_Intro", Engine.LoadedLevel);
		Play.Do("wait 0.3");
		Assert.Equal("Map", Engine.LoadedLevel);
	}

	[Fact]
	public void TheMapShowsAChaptersProgressAndSaveAndReloadsTheBegunChapter()
	{
		// Chapter 1 begun, with 10 days spent and progress 0.3.
		string saves = Map(data => { data.SetInCave(1, true); data.SetDaysElapsedInCave(1, 10); data.SetProgressInCave(1, 0.3f); });
		// A save file in chapter 1's slot 0 naming the Cave scene gives the map a begun save to
		// show and restore.
		File.WriteAllText(SaveGameManager.GetPath("Ann", GameUtils.GetSaveSlot(1, 0)), "<game scene=\"Cave\" />");
		// Restarted so the map picks up the file just written.
		Play.Start("Map", saves);
		Play.Do("wait 1");
		// 50 days minus the 10 elapsed leaves 40 of 50.
		Assert.Equal("40/50", Play.Find<SpriteText>("Map/Chapter1/DaysLeft").Text);
		// The expected 0.8 equals 40 days left out of 50.
		Assert.Equal(0.8f, Play.Find<UIProgressBar>("Map/Chapter1/ExpertBar").Value, 2);
		Assert.Equal(0.3f, Play.Find<UIProgressBar>("Map/Chapter1/Progress").Value, 2);
		// Slot 1 holds the written file and shows as on; slot 2 has no file and shows as off.
		Assert.NotNull(GameObject.Find("Map/SaveSlot1/SaveSlotOn(Clone)"));
		Assert.NotNull(GameObject.Find("Map/SaveSlot2/SaveSlotOff(Clone)"));
		// Chapter 2 was never begun, so it shows no day counter.
		Assert.Null(GameObject.Find("Map/Chapter2/DaysLeft"));
		Assert.DoesNotContain("[error]", Play.Log);
		Play.Do("click Map/CaveButton1", "wait 0.1");
		// The loaded level is the scene named in the save file, and the game counts as restored.
		Assert.Equal("Cave", Engine.LoadedLevel);
		Assert.True(SaveGameManager.instance.RestoredGame);
	}

	[Fact]
	public void CaveButtonsOpenUpToTheLastCaveAndTheBegunOneANewChapterOpensItsScene()
	{
		// Cave 2 is the last one opened and cave 3 is begun; cave 4 lies beyond both.
		Map(data => { data.LastCave = 2; data.SetInCave(3, true); });
		Assert.False(Play.Find<OnClickTrigger>("Map/CaveButton2").deactivated);
		Assert.False(Play.Find<OnHoverTrigger>("Map/CaveButton3").deactivated);
		Assert.True(Play.Find<OnClickTrigger>("Map/CaveButton4").deactivated);
		Assert.True(Play.Find<OnHoverTrigger>("Map/CaveButton4").deactivated);
		// Chapter 2 has no save slot, so its button opens the scene fresh and nothing is restored.
		Play.Do("click Map/CaveButton2", "wait 0.1");
		Assert.Equal("Cave2", Engine.LoadedLevel);
		Assert.False(SaveGameManager.instance.RestoredGame);
	}

	[Fact]
	public void ReplayAsksFirstCancelKeepsTheChapterAndOkClearsItsProgress()
	{
		// Chapter 1 was finished in all 30 of its days with full progress, which earns the medal.
		Map(data => { data.LastCave = 2; data.SetCaveFinished(1, true); data.SetDaysToFinishCave(1, 30); data.SetDaysElapsedInCave(1, 30); data.SetProgressInCave(1, 1f); });
		Assert.NotNull(GameObject.Find("Map/Chapter1/Medal"));
		Play.Do("click Map/ReplayButton1");
		// While the question is open, the back button and cave button 1 are disabled.
		Assert.NotNull(GameObject.Find("ReallyReplay(Clone)/ReplayBoard/Question"));
		Assert.False(Play.Find<UIButton>("BackButton").controlIsEnabled);
		Assert.True(Play.Find<OnClickTrigger>("Map/CaveButton1").deactivated);
		// Cancel closes the dialog, re-enables both buttons and leaves the chapter finished.
		Play.Do("click ReallyReplay(Clone)/ReplayBoard/@CancelButton");
		Assert.Null(GameObject.Find("ReallyReplay(Clone)"));
		Assert.True(Play.Find<UIButton>("BackButton").controlIsEnabled);
		Assert.False(Play.Find<OnClickTrigger>("Map/CaveButton1").deactivated);
		Assert.True(SaveDataContainer.Instance.CaveFinished(1));

		// OK resets the chapter: not finished, no days spent, no progress, all 50 days left and no
		// replay button.
		Play.Do("click Map/ReplayButton1", "click ReallyReplay(Clone)/ReplayBoard/@OKButton", "wait 1");
		Assert.Null(GameObject.Find("ReallyReplay(Clone)"));
		Assert.False(SaveDataContainer.Instance.CaveFinished(1));
		Assert.Equal(0, SaveDataContainer.Instance.DaysElapsedInCave(1));
		Assert.Equal(0f, SaveDataContainer.Instance.ProgressInCave(1));
		Assert.Equal("50/50", Play.Find<SpriteText>("Map/Chapter1/DaysLeft").Text);
		Assert.Null(GameObject.Find("Map/ReplayButton1"));
		Assert.False(Play.Find<OnClickTrigger>("Map/CaveButton1").deactivated);
		// The reset still holds after leaving the map.
		Play.Do("click BackButton", "wait 0.5");
		Assert.False(SaveDataContainer.Instance.CaveFinished(1));
	}

	[Fact]
	public void AnEmptySaveSlotOpensNothingAndTheSplashesAreShownInTurnThenGo()
	{
		// No profile is made here, so every save slot is empty.
		Play.Start("Map");
		Play.Do("wait 0.2");
		// The splashes are told apart by texture size: each is 1 pixel high, and the width marks
		// which one is shown.
		Assert.Equal(1, Play.Find<SplashDisplayer>("Splash").meshRenderer.material.mainTexture.height);
		int first = Play.Find<SplashDisplayer>("Splash").meshRenderer.material.mainTexture.width;
		// Clicking an empty slot keeps the map loaded.
		Play.Do("click Map/SaveSlot1/SaveSlotOff(Clone)", "wait 2");
		Assert.Equal("Map", Engine.LoadedLevel);
		// 3 - first expects the other splash: a first width of 1 expects 2, and a first width of 2
		// expects 1.
		Assert.Equal(3 - first, Play.Find<SplashDisplayer>("Splash").meshRenderer.material.mainTexture.width);
		Play.Do("wait 2.2");
		// 4.2 s after the click, the splash object is gone.
		Assert.Null(GameObject.Find("Splash"));
		Play.Do("click BackButton");
		Assert.Equal("MainMenu", Engine.LoadedLevel);
	}
}
