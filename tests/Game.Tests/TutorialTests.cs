/*
 * Plays the first-chapter tutorial through GUI clicks to check its order of boards, the skip
 * dialog, the essence and jewelery arrows, and that a finished or skipped tutorial shows nothing
 * again. NewCave starts the cave and closes the quest briefing. ToJeweleryAndBack is the step that
 * makes the buy-a-dragon arrow appear, and Essence spawns a hero essence whose arrow and pause
 * mark the tutorial step. Object paths are shared through the constants at the top.
 */
using System;
using System.IO;
using Game.Tests;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	/// <summary>
	/// Paths that several tests click on or check are kept here, so a change to the scene hierarchy
	/// is made in one place.
	/// </summary>
	const string SkipBoard = "TutorialManager/SkipTutorial(Clone)/SkipTutorialBoard/";
	const string Arrow = "TutorialManager/BuyDragonTutorial/Arrow(Clone)";
	const string CloseBriefing = "click QuestDisplayer/QuestBriefing(Clone)/@OKButton";

	// a new game's cave at its first night, the first quest's briefing (shown with the first board) closed
	static void NewCave(string saves = null)
	{
		// A null saves argument starts the cave without a save folder.
		Play.Start("Cave", saves);
		Play.Do("wait 2", CloseBriefing);
	}

	static void ToJeweleryAndBack()
	{
		Play.Do("click GUI/JeweleryButton");
		// The jewelery view counts as entered only once its camera is enabled.
		Assert.True(Managers.Objects.JeweleryCamera.enabled);
		Play.Do("wait 1", "click Jewelery/@BackToCave", "wait 1");
	}

	static bool Shown(string path)
	{
		return GameObject.Find(path) != null;
	}

	static GameObject Essence()
	{
		// The essence comes from the knight prefab's hero coordinator, the same object a fallen
		// hero leaves behind.
		GameObject prefab = Managers.Prefabs.knightPrefab.GetComponent<AbstractHeroCoordinator>().heroEssencePrefab;
		GameObject essence = (GameObject)UnityEngine.Object.Instantiate(prefab);
		Play.Do("wait 0.1");
		return essence;
	}

	[Fact]
	public void ANewChapterWelcomesThePlayerWhoRefusesToSkipAndIsLedToBuyADragon()
	{
		NewCave();
		Assert.True(Shown("GUI/InitialBoard"));
		Play.Do("click GUI/InitialBoard/SkipButton");
		Assert.True(Shown(SkipBoard + "OKButton"));
		// Cancelling the skip dialog closes it and leaves the initial board up.
		Play.Do("click " + SkipBoard + "CancelButton", "wait 0.1");
		Assert.False(Shown(SkipBoard));
		Assert.True(Shown("GUI/InitialBoard"));

		Play.Do("click GUI/InitialBoard/OKButton", "click GUI/JeweleryBoard/OKButton", "click GUI/NightPanels/BuyPanel/Tab2Button");
		ToJeweleryAndBack();
		Assert.True(Shown(Arrow));
		Assert.True(Shown("GUI/NightPanels/BuyPanel/Tab1/BuyDragon1")); // the dragons' tab brought in
		// The jewelery button stays disabled until a dragon is bought, so the player cannot leave
		// the step.
		Assert.False(Play.Find<UIButton>("GUI/JeweleryButton").controlIsEnabled);
		// The money is set so that the purchase is not refused.
		Managers.Player.Money = 100;
		Play.Do("click GUI/NightPanels/BuyPanel/Tab1/BuyDragon1", "wait 0.1");
		Assert.True(Managers.Objects.EditManager.InEditMode);
		Assert.False(Shown(Arrow));
		Assert.True(Shown("GUI/PlaceNestBoard"));
		Assert.True(Play.Find<UIButton>("GUI/JeweleryButton").controlIsEnabled);
		Assert.DoesNotContain("[error]", Play.Log);
	}

	[Fact]
	public void TheStepsOfALinearTutorialShowInTheirOrderEachOnce()
	{
		NewCave();
		Assert.False(Shown("GUI/JeweleryBoard"));
		Play.Do("click GUI/InitialBoard/OKButton");
		Assert.False(Shown("GUI/InitialBoard"));
		Assert.True(Shown("GUI/JeweleryBoard"));
		// Calling StartTutorial again after the first board has been shown neither brings that
		// board back nor skips ahead to the place-nest board.
		Managers.Objects.TutorialManager.StartTutorial();
		Play.Do("wait 1.1", "click GUI/JeweleryBoard/OKButton");
		Assert.False(Shown("GUI/InitialBoard"));
		Assert.False(Shown("GUI/JeweleryBoard"));
		Assert.False(Shown("GUI/PlaceNestBoard"));
	}

	[Fact]
	public void TheFirstEssencePausesTheGameUntilTakenAndADoneTutorialStaysDoneWhenRestored()
	{
		Engine.SavePath = Path.Combine(Path.GetTempPath(), "dragon-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Engine.SavePath);
		SaveGameMaster.CreateProfile("Ann");
		SaveGameMaster.SetActiveProfile("Ann");
		NewCave(Engine.SavePath);
		GameObject first = Essence();
		Assert.NotNull(first.transform.Find("EssenceArrow(Clone)"));
		// The first essence pauses the game by setting timeScale to 0. Twenty seconds later it is
		// still there, because the game waits for it to be taken.
		Assert.Equal(0f, Time.timeScale);
		Play.Do("wait 20");
		// This uses != rather than Assert.NotNull because Unity's overloaded comparison treats a
		// destroyed object as null.
		Assert.True(first != null);
		Engine.Mouse(first, "OnMouseDown");
		Engine.Frame();
		Assert.Equal(1f, Time.timeScale);
		// A second essence still gets an arrow but no longer pauses the game.
		GameObject second = Essence();
		Assert.NotNull(second.transform.Find("EssenceArrow(Clone)"));
		Assert.Equal(1f, Time.timeScale);

		Play.Do("click GUI/@StartDay", "wait 0.5"); // saved
		// The chapter is loaded again from the save made when the day started, so the done steps
		// are restored and neither the board, the essence arrow nor the jewelery arrow comes back.
		GameUtils.LoadGameChapter(1);
		Play.Do("wait 2", CloseBriefing);
		Assert.False(Shown("GUI/InitialBoard"));
		GameObject later = Essence();
		Assert.Null(later.transform.Find("EssenceArrow(Clone)"));
		Assert.Equal(1f, Time.timeScale);
		ToJeweleryAndBack();
		Assert.False(Shown(Arrow));
		Assert.DoesNotContain("[error]", Play.Log);
	}

	[Fact]
	public void ASkippedTutorialShowsNothingMore()
	{
		NewCave();
		// Clicking skip twice must open only one skip dialog.
		Play.Do("click GUI/InitialBoard/SkipButton", "click GUI/InitialBoard/SkipButton");
		Assert.Single(GameObject.Find("TutorialManager").GetComponentsInChildren<Transform>(), t => t.name == "SkipTutorial(Clone)");
		Play.Do("click " + SkipBoard + "OKButton", "wait 0.1");
		Assert.False(Shown(SkipBoard));
		Assert.False(Shown("GUI/InitialBoard"));
		Assert.False(Shown("GUI/JeweleryBoard"));
		ToJeweleryAndBack();
		Assert.False(Shown(Arrow));
		// Once the tutorial is skipped, the jewelery button stays usable without a dragon being
		// bought.
		Assert.True(Play.Find<UIButton>("GUI/JeweleryButton").controlIsEnabled);
	}
}
