using System;
using System.IO;
using Game.Tests;
using UnityEngine;
using Xunit;

public class DebrisTests
{
	const string Debris1 = "@debrises/Debris1", Debris2 = "@debrises/Debris2", Debris3 = "@debrises/Debris3";

	// a new game of Ann's with money, a gnome nest bought and placed at each point, then the day begun and the gnomes awake
	static void CaveWithGnomes(params float[] xz)
	{
		// A fresh static save folder per test, as in CaveTests.
		Engine.SavePath = Path.Combine(Path.GetTempPath(), "dragon-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Engine.SavePath);
		SaveGameMaster.CreateProfile("Ann");
		SaveGameMaster.SetActiveProfile("Ann");
		Play.Start("Cave", Engine.SavePath);
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton");
		Managers.Player.Money = 1000;
		Play.Do("click GUI/NightPanels/BuyPanel/Tab3Button");
		for (int i = 0; i < xz.Length; i += 2)
			Play.Do("click GUI/NightPanels/BuyPanel/Tab3/BuyGnome", "wait 0.1", "point " + xz[i] + " 0 " + xz[i + 1], "click CreatureNests/GnomeNest(Clone)#" + i / 2);
		Assert.Null(Managers.Objects.CreatureManager.GetNonEngagedGnome()); // gnomes sleep at night
		// The wait lets the gnomes wake after dawn.
		Play.Do("click GUI/@StartDay", "wait 1.5");
	}

	static GameObject Bar(string debris)
	{
		return GameObject.Find(debris + "/DebrisProgressBar(Clone)");
	}

	static bool Working(string debris)
	{
		return GameObject.Find(debris + "/WorkingIcon(Clone)") != null;
	}

	// runs frames until the gnome has come to the debris and works on it
	static void UntilWorkStarts(string debris)
	{
		// The loop is capped at 300 frames, so a gnome that never arrives fails the assert instead
		// of hanging.
		for (int i = 0; i < 300 && Bar(debris) == null; i++)
			Engine.Frame();
		Assert.NotNull(Bar(debris));
	}

	static float Progress(string debris)
	{
		return Bar(debris).GetComponent<UIProgressBar>().Value;
	}

	[Fact]
	public void AGnomeRemovesAClickedDebrisTheCapGoesUpAndItsTreasureIsClickedForMoney()
	{
		CaveWithGnomes(-6, 2);
		Assert.Equal("2/5", Play.Find<SpriteText>("GUI/PopulationLabel").Text);
		// One gnome costs 50: 1000 - 50 = 950. It adds one to the population.
		Assert.Equal(950, Managers.Player.Money);
		Play.Do("click " + Debris1 + "/view", "click " + Debris2 + "/view"); // the only gnome is taken by the first
		Assert.True(Working(Debris1));
		Assert.False(Working(Debris2));
		UntilWorkStarts(Debris1);
		Play.Do("wait 5");
		// Debris1 takes about 10 s for a level-1 gnome, so 5 s gives about half. The next 5.1 s
		// finishes it.
		Assert.InRange(Progress(Debris1), 0.45f, 0.55f);
		Play.Do("wait 5.1");
		Assert.Null(GameObject.Find(Debris1));
		// Removing it raises the cap from 5 to 6.
		Assert.Equal("2/6", Play.Find<SpriteText>("GUI/PopulationLabel").Text);
		Assert.Contains("\"+1 population\"", Play.Show());

		Play.Do("click SweepingFloor/Treasure(Clone)/view");
		// The treasure pays 100: 950 + 100 = 1050.
		Assert.Equal(1050, Managers.Player.Money);
		Assert.Null(GameObject.Find("SweepingFloor/Treasure(Clone)"));

		// a removed debris stays removed, and the restored nest has its one gnome
		Managers.Objects.CaveGameManager.SaveGame();
		GameUtils.LoadGameChapter(1);
		Play.Do("wait 2");
		Assert.Null(GameObject.Find(Debris1));
		Assert.NotNull(GameObject.Find(Debris2));
		Assert.Single(GameObject.Find("CreatureNests").GetComponentsInChildren<GnomeCoordinator>());
		Assert.Equal("2/6", Play.Find<SpriteText>("GUI/PopulationLabel").Text);
		Assert.DoesNotContain("[error]", Play.Log);
	}

	// each click takes the first free gnome; none is left when all work; cancelling frees the gnome at once
	[Fact]
	public void AClickTakesAFreeGnomeUntilNoneIsLeftAndACancelledWorkFreesIt()
	{
		CaveWithGnomes(-6, 2, -2, 2);
		GnomeCoordinator[] gnomes = GameObject.Find("CreatureNests").GetComponentsInChildren<GnomeCoordinator>();
		Play.Do("click " + Debris1 + "/view");
		Assert.True(gnomes[0].Engaged);
		Assert.False(gnomes[1].Engaged);
		Play.Do("click " + Debris2 + "/view", "click " + Debris3 + "/view");
		Assert.True(gnomes[1].Engaged);
		Assert.True(Working(Debris2));
		Assert.False(Working(Debris3));

		// Clicking the working icon cancels the work.
		Play.Do("click " + Debris2 + "/WorkingIcon(Clone)", "wait 0.1");
		Assert.False(Working(Debris2));
		Assert.False(gnomes[1].Engaged);
		Play.Do("click " + Debris3 + "/view");
		Assert.True(gnomes[1].Engaged);
		Assert.True(Working(Debris3));
	}

	// a debris takes its time divided by the gnome's working strength (2 at level 3); the cap stops at its maximum;
	// a debris without treasure leaves none, and a dragon at its place is no longer near a debris
	[Fact]
	public void ALevel3GnomeWorksTwiceAsFastAndTheCapStopsAtItsMaximum()
	{
		CaveWithGnomes(-6, 2);
		for (int i = 0; i < 5; i++)
			Play.Do("click Nests/Egg1(Clone)");
		DragonCoordinator dragon = GameObject.Find("Nests/Dragon1(Clone)").GetComponent<DragonCoordinator>();
		// Freeze must succeed, or the dragon would walk off the debris before the range check.
		Assert.True(dragon.Freeze()); // as a mage's bolt does: the dragon stays where it is put
		dragon.transform.position = GameObject.Find(Debris2).transform.position;
		DebrisProximityChecker checker = dragon.GetComponent<DebrisProximityChecker>();
		Assert.True(checker.IsInDebrisRange());
		Managers.Player.Gnome3Upgrade = true;
		// With the cap already at its maximum, the removal cannot raise it and shows no "+1
		// population".
		Managers.Player.CavePopulationCap = PlayerManager.MAX_POPULATION;
		Play.Do("click " + Debris2 + "/view");
		UntilWorkStarts(Debris2);
		// Debris2 takes about 20 s at level 1 (5 s gives 0.25). At strength 2 that is about 10 s,
		// so it still stands at 9.8 s and is gone by 10.1 s.
		Play.Do("wait 9.8");
		Assert.NotNull(GameObject.Find(Debris2));
		Play.Do("wait 0.3");
		Assert.Null(GameObject.Find(Debris2));
		Assert.Equal(PlayerManager.MAX_POPULATION, Managers.Player.CavePopulationCap);
		Assert.DoesNotContain("population\"", Play.Show());
		Assert.Null(GameObject.Find("SweepingFloor/Treasure(Clone)"));
		Assert.False(checker.IsInDebrisRange());
	}

	// a game saved in the middle of a removal keeps the debris' remaining time: the next gnome goes on from there
	[Fact]
	public void AHalfDoneRemovalGoesOnFromWhereItWasAfterARestore()
	{
		CaveWithGnomes(-6, 2);
		Play.Do("click " + Debris2 + "/view");
		UntilWorkStarts(Debris2);
		Play.Do("wait 5");
		float progress = Progress(Debris2);
		Assert.InRange(progress, 0.2f, 0.3f);
		Managers.Objects.CaveGameManager.SaveGame();

		GameUtils.LoadGameChapter(1);
		Play.Do("wait 2");
		// After a restore no bar shows until a gnome starts work again.
		Assert.Null(Bar(Debris2));
		Play.Do("click QuestDisplayer/QuestBriefing(Clone)/@OKButton", "click GUI/@StartDay", "wait 1.5", "click " + Debris2 + "/view");
		UntilWorkStarts(Debris2);
		Assert.Equal(progress, Progress(Debris2), 2);
		Play.Do("wait 5");
		// Another 5 s of the 20 s removal adds 0.25.
		Assert.Equal(progress + 0.25f, Progress(Debris2), 2);
		Assert.DoesNotContain("[error]", Play.Log);
	}
}
