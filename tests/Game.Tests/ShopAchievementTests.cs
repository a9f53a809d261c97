/*
 * Drives the game through scripted clicks, keys and waits to check that shop upgrades cost
 * essences, take effect and persist, and that achievements fire once, are shown and are recorded
 * per profile. Each test first builds a fresh save folder with one or more profiles through Saves,
 * then enters the cave through StartCave. Shared state is the static Engine.SavePath and the
 * active profile set on SaveGameMaster. LeaveToMainMenu is how persistence is exercised: leaving
 * the cave the way a player would, then starting it again from the same folder, shows what the
 * profile kept.
 */
using System;
using System.IO;
using Game.Tests;
using UnityEngine;
using Xunit;

public class ShopAchievementTests
{
	// a save folder with these players, the first one chosen, as the main menu leaves it
	static string Saves(params string[] players)
	{
		// A new random folder under the temp path for each call keeps the tests from seeing one
		// another's profiles or achievements.
		Engine.SavePath = Path.Combine(Path.GetTempPath(), "dragon-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Engine.SavePath);
		foreach (string player in players)
			SaveGameMaster.CreateProfile(player);
		// At least one player name is needed, since players[0] throws on an empty list.
		SaveGameMaster.SetActiveProfile(players[0]);
		return Engine.SavePath;
	}

	static void StartCave(string saves)
	{
		Play.Start("Cave", saves);
		// The wait lets the cave finish loading before the initial board and the quest briefing
		// are closed, so play starts with nothing covering the GUI.
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton");
	}

	// the cave is left for the main menu as a player does, which keeps the profile's data
	static void LeaveToMainMenu()
	{
		Play.Do("key Escape", "click EscapeMenu/MainMenu", "wait 2");
		// This check stops a test at once if the escape menu did not bring up the main menu,
		// before any saved state is read.
		Assert.Equal("MainMenu", Engine.LoadedLevel);
	}

	static bool Offered(string upgrade)
	{
		// An upgrade counts as offered while its node exists under Shop, so a bought level is seen
		// through the absence of its node.
		return GameObject.Find("Shop/" + upgrade) != null;
	}

	static bool Earned(string achievement)
	{
		// The Earned child under an achievement's entry marks it as reached, and it is checked
		// only while the main menu is loaded.
		return GameObject.Find("MainMenu/AchievementsBoard/" + achievement + "/Earned") != null;
	}

	[Fact]
	public void TheShopRefusesAnUpgradeWithoutEssencesSellsItForEssencesAndKeepsItWithTheProfile()
	{
		string saves = Saves("Ann");
		StartCave(saves);
		Play.Do("click GUI/ShopButton", "wait 1");
		Assert.True(Play.Find<TransitionScript>("Shop").IsShown);
		// A new profile has no essences, so this buy is refused: a marker appears and Chest2 stays
		// offered.
		Play.Do("click Shop/Chest2/Buy");
		Assert.NotNull(GameObject.Find("Shop/GUIMarker(Clone)"));
		Assert.True(Offered("Chest2"));

		Play.Do("type dragonlord", "key F4", "click Shop/Chest2/Buy", "wait 0.5");
		Assert.Equal("5", Play.Find<SpriteText>("Shop/EssenceLabel").Text);
		Assert.False(Offered("Chest2"));
		Assert.True(Offered("Chest3"));
		// The chest's progress label now shows the level 2 capacity of 50.
		Assert.Equal("0/50", Play.Find<SpriteText>("GUI/@ChestProgresses/ChestProgress(Clone)/Gems").Text);
		Assert.NotNull(GameObject.Find("Chests/Chest(Clone)/ChestLvl2"));
		Play.Do("click Shop/Back", "wait 1");
		Assert.False(Play.Find<TransitionScript>("Shop").IsShown);

		// Starting the cave again from the same folder shows what was saved: the essence count,
		// the next offered level and the chest capacity.
		LeaveToMainMenu();
		StartCave(saves);
		Assert.Equal(5, Managers.Player.Essences);
		Assert.True(Offered("Chest3"));
		Assert.Equal(50, Play.Find<Chest>("Chests/Chest(Clone)").Capacity);
		Assert.DoesNotContain("[error]", Play.Log);
	}

	[Fact]
	public void AnAchievementReachedAtNightIsShownForAWhileAndMarkedOnTheMainMenusBoard()
	{
		string saves = Saves("Ann");
		StartCave(saves);
		// Setting the count one short of ten means that the next day finished reaches the
		// achievement.
		Managers.Objects.Achievements.NoDragonDeathInDays = 9;
		Play.Do("click GUI/@StartDay", "wait 31");
		Assert.Contains("10 days without losing a dragon", Play.Show("AchievementNoDragonDeath(Clone)"));
		// After three more seconds the popup is gone.
		Play.Do("wait 3");
		Assert.Null(GameObject.Find("AchievementNoDragonDeath(Clone)"));

		LeaveToMainMenu();
		Assert.True(Earned("NoDragonDeath"));
		Assert.False(Earned("MoneyEarned"));
		Assert.DoesNotContain("[error]", Play.Log);
	}

	[Fact]
	public void TheWormClickedWavesAndEarnsItsAchievement()
	{
		StartCave(Saves("Ann"));
		Play.Do("click Cave/Worm", "wait 0.5");
		Assert.Contains("The worm found", Play.Show("AchievementWorm(Clone)"));
		LeaveToMainMenu();
		Assert.True(Earned("Worm"));
		Assert.DoesNotContain("[error]", Play.Log);
	}

	// every upgrade bought in the shop: level 2 then level 3 of the chest, food, gremlins, trolls and gnomes, and the chef
	// cooking its seven meals in the level 3 time
	[Fact]
	public void EachUpgradeTakesEffectAtLevelsTwoAndThree()
	{
		StartCave(Saves("Ann"));
		// Each kind of creature gets a nest of its own, so its run speed can be read after every
		// round of upgrades.
		CreatureWalkingScript gremlin = Creature(Managers.Gui.buyGremlinButton.GetComponent<BuyGremlinButton>().nestPrefab);
		CreatureWalkingScript troll = Creature(Managers.Gui.buyTrollButton.GetComponent<BuyTrollButton>().nestPrefab);
		CreatureWalkingScript gnome = Creature(Managers.Gui.buyGnomeButton.GetComponent<BuyGnomeButton>().nestPrefab);
		Chest chest = Play.Find<Chest>("Chests/Chest(Clone)");
		Managers.Player.Essences = 200;
		Play.Do("click GUI/ShopButton", "wait 1");
		// These are the level 1 values that the purchases must replace.
		Assert.Equal(40, chest.Capacity);
		Assert.Same(Managers.Prefabs.foodPrefabLvl1, Managers.Prefabs.foodPrefab);
		Assert.Equal(gremlin.GetComponent<GremlinLevelScript>().walkSpeedLvl1, gremlin.WalkSpeed);

		foreach (string level in new[] { "2", "3" }) {
			foreach (string kind in new[] { "Chef", "Chest", "Food", "Gnome", "Gremlin", "Troll" })
				Play.Do("click Shop/" + kind + level + "/Buy");
			Assert.Equal(level == "2" ? 50 : 60, chest.Capacity);
			Assert.Same(level == "2" ? Managers.Prefabs.foodPrefabLvl2 : Managers.Prefabs.foodPrefabLvl3, Managers.Prefabs.foodPrefab);
			GremlinLevelScript gremlinLevel = gremlin.GetComponent<GremlinLevelScript>();
			TrollLevelScript trollLevel = troll.GetComponent<TrollLevelScript>();
			GnomeLevelScript gnomeLevel = gnome.GetComponent<GnomeLevelScript>();
			Assert.Equal(level == "2" ? gremlinLevel.runSpeedLvl2 : gremlinLevel.runSpeedLvl3, gremlin.RunSpeed);
			Assert.Equal(level == "2" ? trollLevel.runSpeedLvl2 : trollLevel.runSpeedLvl3, troll.RunSpeed);
			Assert.Equal(level == "2" ? gnomeLevel.runSpeedLvl2 : gnomeLevel.runSpeedLvl3, gnome.RunSpeed);
		}
		// Six level 2 upgrades at 5 essences and six level 3 upgrades at 15 essences leave 200 -
		// 30 - 90 = 80.
		Assert.Equal(200 - 6 * 5 - 6 * 15, Managers.Player.Essences);
		// After both levels of all six kinds are bought, no Buy button is left in the shop.
		Assert.DoesNotContain("Buy", Play.Show("Shop"));

		GameObject chef = (GameObject)UnityEngine.Object.Instantiate(Managers.Prefabs.chefPrefab);
		chef.transform.parent = Managers.Objects.Cave.transform;
		Play.Do("click Shop/Back", "wait 1", "click GUI/@StartDay", "wait 20.5");
		// With the chef's level 3 upgrade, seven meals are ready 20.5 seconds into the day.
		Assert.Equal(7, chef.GetComponentsInChildren<FoodScript>().Length);
		Assert.DoesNotContain("[error]", Play.Log);
	}

	static CreatureWalkingScript Creature(GameObject nestPrefab)
	{
		GameObject nest = (GameObject)UnityEngine.Object.Instantiate(nestPrefab);
		nest.transform.parent = Managers.Objects.CreatureNests.transform;
		// The short wait lets the nest produce its creature before the walking script is looked
		// up.
		Play.Do("wait 0.1");
		return nest.GetComponentInChildren<CreatureWalkingScript>();
	}

	// a count reached raises its achievement once; the night's counts start again each night but their achievements
	// are not raised again
	[Fact]
	public void AnAchievementIsRaisedOnceWhenItsCountReachesTheThreshold()
	{
		StartCave(Saves("Ann"));
		AchievementManager achievements = Managers.Objects.Achievements;
		int money = 0, moneyInNight = 0;
		achievements.AchievementMoneyEarnedEarned += () => money++;
		achievements.AchievementMoneyEarnedInNightEarned += () => moneyInNight++;

		// 999 is short of the threshold. After the two additions the count is 1100 and the event
		// has fired exactly once, so going further past the threshold does not raise it again.
		achievements.MoneyEarned = 999;
		Assert.Equal(0, money);
		Assert.False(achievements.AchievementMoneyEarnedAlreadyEarned);
		achievements.MoneyEarned += 1;
		achievements.MoneyEarned += 100;
		Assert.Equal(1, money);
		Assert.True(achievements.AchievementMoneyEarnedAlreadyEarned);

		achievements.MoneyEarnedInNight = 100;
		// Once the day has been played, the night count is 0 again, while the achievement it
		// already raised stays earned.
		Play.Do("click GUI/@StartDay", "wait 32");
		Assert.Equal(0, achievements.MoneyEarnedInNight);
		achievements.MoneyEarnedInNight = 150;
		Assert.Equal(1, moneyInNight);
		Assert.True(achievements.AchievementMoneyEarnedInNightAlreadyEarned);
	}

	// each player has their own achievements and upgrades
	[Fact]
	public void AchievementsAndUpgradesAreKeptPerProfile()
	{
		string saves = Saves("Ann", "Bob");
		StartCave(saves);
		Managers.Objects.Achievements.GemsCollected = 100;
		Managers.Player.Troll2Upgrade = true;
		LeaveToMainMenu();
		Assert.True(Earned("GemsCollected"));

		// Bob is made active and the main menu is loaded again, so the board shows Bob's
		// achievements, which lack Ann's.
		SaveGameMaster.SetActiveProfile("Bob");
		Play.Start("MainMenu", saves);
		Play.Do("wait 1");
		Assert.False(Earned("GemsCollected"));
		StartCave(saves);
		// Bob is still offered Troll2, because Ann's upgrade does not carry over to him.
		Assert.True(Offered("Troll2"));

		SaveGameMaster.SetActiveProfile("Ann");
		StartCave(saves);
		// When Ann is active again, Troll3 is offered and her gem count comes back as 100.
		Assert.True(Offered("Troll3"));
		Assert.Equal(100, Managers.Objects.Achievements.GemsCollected);
	}
}
