using System;
using System.IO;
using Game.Tests;
using UnityEngine;
using Xunit;

public class DragonTests
{
	/// <summary>
	/// Unity names every instantiated copy "&lt;prefab&gt;(Clone)", so these paths only match
	/// objects the game spawned.
	/// </summary>
	const string Egg = "Nests/Egg1(Clone)", Dragon = "Nests/Dragon1(Clone)", Rack = "Racks/FoodRack(Clone)";

	// a new game by day, with the first nest's egg clicked until it hatches
	static GameObject HatchedDragon(string saves = null)
	{
		Play.Start("Cave", saves);
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton", "click GUI/@StartDay");
		// Five clicks hatch the egg. Four leave it whole, as the egg test shows.
		for (int i = 0; i < 5; i++)
			Play.Do("click " + Egg);
		return GameObject.Find(Dragon);
	}

	// a new chapter 1 of the player "Ann", its first boards read
	static void AnnsCave()
	{
		// Each call gets its own folder (a GUID in "N" form, 32 hex digits), so no profile or save
		// from another run is read.
		string saves = Path.Combine(Path.GetTempPath(), "dragon-tests", Guid.NewGuid().ToString("N"));
		// The save path is set before the profile is created, and the same folder is handed to
		// Play.Start, so the profile and the game use one place.
		Engine.SavePath = saves;
		Directory.CreateDirectory(saves);
		SaveGameMaster.CreateProfile("Ann");
		SaveGameMaster.SetActiveProfile("Ann");
		Play.Start("Cave", saves);
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton");
	}

	/// <summary>
	/// Steps frames of simulated time, not wall-clock time, until the condition holds or the
	/// seconds run out, then asserts it. With zero seconds no frame runs and the condition is
	/// checked once.
	/// </summary>
	static void WaitUntil(Func<bool> condition, float seconds)
	{
		for (float t = 0; t < seconds && !condition(); t += Engine.FrameDelta)
			Engine.Frame();
		Assert.True(condition());
	}

	static int FoodsOnTheFloor()
	{
		// Counts only food lying under SweepingFloor. Food still held by a chef or rack is not
		// counted.
		return GameObject.Find("SweepingFloor").GetComponentsInChildren<FoodScript>().Length;
	}

	[Fact]
	public void AHatchedDragonEatsFoodFromTheRackSleepsAtNightAndTheRackIsFilledForItsPrice()
	{
		GameObject dragon = HatchedDragon();
		Assert.Contains(dragon, Managers.Objects.DragonManager.GetAllDragons());
		HungerScript hunger = dragon.GetComponent<HungerScript>();
		WaitUntil(() => hunger.IsHungry, 20);
		Assert.NotNull(GameObject.Find(Dragon + "/BubblePoint/HungerBubble(Clone)"));

		Play.Do("click " + Dragon, "wait 0.5");
		// The click sends one food out of the rack, leaving 4.
		Assert.Equal(4, Play.Find<FoodRack>(Rack).FoodCount);
		// The position is read now, because the food leaves the floor once eaten.
		Vector3 food = GameObject.Find("SweepingFloor/Food1(Clone)").transform.position;
		WaitUntil(() => FoodsOnTheFloor() == 0, 15);
		Assert.True(Vector3.Distance(dragon.transform.position, food) <= 0.5f);
		Assert.False(hunger.IsHungry);
		Assert.NotNull(GameObject.Find("Bone(Clone)"));
		Assert.Equal(1, dragon.GetComponent<DragonLevelScript>().foodEaten);

		// The fill button only shows at night, so the night comes before the sleep check.
		WaitUntil(() => GameObject.Find("GUI/@FillRacks/FillRackButton(Clone)") != null, 30);
		WaitUntil(() => dragon.GetComponent<SleepScript>().Sleeping, 10);
		Assert.NotNull(GameObject.Find(Dragon + "/BubblePoint/ZzzIcon(Clone)"));
		Play.Do("click GUI/@FillRacks/FillRackButton(Clone)");
		// The fill bought the one missing food at 2, so the starting 10 drops to 8 and the rack is
		// back at 5.
		Assert.Equal(8, Managers.Player.Money);
		Assert.Equal(5, Play.Find<FoodRack>(Rack).FoodCount);

		Play.Do("click GUI/@StartDay", "wait 2");
		Assert.False(dragon.GetComponent<SleepScript>().Sleeping);
		Assert.Null(GameObject.Find(Dragon + "/BubblePoint/ZzzIcon(Clone)"));
		Assert.DoesNotContain("[error]", Play.Log);
	}

	// a fill buys what the money pays for, at 2 a food; with less than a food's price it is refused
	[Fact]
	public void AFillRackButtonFillsWhatTheMoneyPaysForAndIsRefusedWithoutMoney()
	{
		Play.Start("Cave");
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton");
		FoodRack rack = Play.Find<FoodRack>(Rack);
		// Emptied so the price counts from zero foods.
		rack.FoodCount = 0;
		GameObject button = (GameObject)UnityEngine.Object.Instantiate(Managers.Prefabs.fillRackButtonPrefab);
		button.GetComponent<FillRackButton>().rackToFill = rack;
		Managers.Player.Money = 7;
		// The price covers what the money pays for at 2 a food: 7 pays 3 foods, so 6, leaving 1.
		Assert.Equal(6, rack.GetPriceToFill());
		button.GetComponent<FillRackButton>().OnClick();
		Assert.Equal(1, Managers.Player.Money);
		Assert.Equal(3, rack.FoodCount);

		// With 1 left, less than a food's price, this click is refused. The wait lets the message
		// appear.
		button.GetComponent<FillRackButton>().OnClick();
		Play.Do("wait 0.1");
		Assert.Equal(1, Managers.Player.Money);
		Assert.Equal(3, rack.FoodCount);
		Assert.Contains("not enough money", Play.Show(), StringComparison.OrdinalIgnoreCase);
	}

	// a hungry dragon goes for the nearest food that no other dragon has chosen, else the nearest
	[Fact]
	public void ADragonChoosesTheNearestFoodNoOtherDragonChose()
	{
		GameObject dragon = HatchedDragon();
		WaitUntil(() => dragon.GetComponent<HungerScript>().IsHungry, 20);
		Vector3 at = dragon.transform.position;
		// Near food lies 1.5 units from the dragon, far food 4 units.
		GameObject near = Land(at + new Vector3(1.5f, 0, 0)), far = Land(at + new Vector3(-4, 0, 0));
		// The second lets the hungry dragon choose.
		Play.Do("wait 1");
		Assert.True(near.GetComponent<FoodScript>().IsChosenByAnyDragon());
		Assert.False(far.GetComponent<FoodScript>().IsChosenByAnyDragon());
		// The near food is taken, so the far one is the nearest free food.
		Assert.Equal(far, Managers.Food.GetClosestNonChosenFoodFirst(at));
		dragon.GetComponent<FoodHunter>().FoodCreated(); // as a fight's end calls it: the dragon keeps to the nearer food
		Assert.True(near.GetComponent<FoodScript>().IsChosenByAnyDragon());
		Assert.False(far.GetComponent<FoodScript>().IsChosenByAnyDragon());
		// With both chosen, the lookup falls back to the nearest one.
		far.GetComponent<FoodScript>().SetChosenByAnyDragon(true);
		Assert.Equal(near, Managers.Food.GetClosestNonChosenFoodFirst(at));

		// Unity's == reports a destroyed object as null. Assert.Null and Assert.NotNull check the
		// reference only, so eaten food is tested with ==.
		WaitUntil(() => near == null, 10);
		Assert.True(far != null);
		Assert.False(dragon.GetComponent<HungerScript>().IsHungry);
	}

	static GameObject Land(Vector3 where)
	{
		GameObject food = (GameObject)UnityEngine.Object.Instantiate(Managers.Prefabs.foodPrefab);
		Managers.Food.CreateFoodFromChef(food, where);
		return food;
	}

	// hunger comes between minHungerTime and maxHungerTime after waking (on day 2, long enough); unfed it kills the dragon after
	// timeBeforeDeathFromHunger seconds: it leaves the DragonManager and the cave
	[Fact]
	public void HungerComesInItsTimeAndADragonLeftHungryDies()
	{
		GameObject dragon = HatchedDragon();
		HungerScript hunger = dragon.GetComponent<HungerScript>();
		// The 30 s run out the hatching day. Day 2's hunger must not come within minHungerTime -
		// 0.5 s of waking.
		Play.Do("wait 30", "click GUI/@StartDay", "wait " + (hunger.minHungerTime - 0.5f));
		Assert.False(hunger.IsHungry);
		// The window runs from minHungerTime to maxHungerTime, with 1 s of slack.
		WaitUntil(() => hunger.IsHungry, hunger.maxHungerTime - hunger.minHungerTime + 1);

		// One second before the deadline the dragon is still registered. Half a second past it, it
		// has left the DragonManager.
		Play.Do("wait " + (hunger.timeBeforeDeathFromHunger - 1));
		Assert.Contains(dragon, Managers.Objects.DragonManager.GetAllDragons());
		Play.Do("wait 1.5");
		Assert.DoesNotContain(dragon, Managers.Objects.DragonManager.GetAllDragons());
		// Leaving the cave takes up to 4 s more before the object is destroyed.
		Play.Do("wait 4");
		Assert.True(dragon == null);
		Assert.DoesNotContain("[error]", Play.Log);
	}

	// the first dragon of an order to reach level 2 (and 3) eats 9 foods for it; the next ones of that order 3
	[Fact]
	public void TheFirstDragonOfAnOrderNeedsNineFoodsForALevelTheOthersThree()
	{
		GameObject dragon = HatchedDragon();
		DragonLevelScript level = dragon.GetComponent<DragonLevelScript>();
		// Eight foods keep the first dragon at level 1, and the ninth lifts it to level 2.
		Eat(level, 8);
		Assert.Equal(DragonLevelScript.DRAGON_LEVEL.LEVEL_1, level.level);
		Eat(level, 1);
		Assert.Equal(DragonLevelScript.DRAGON_LEVEL.LEVEL_2, level.level);
		Assert.NotNull(GameObject.Find(Dragon + "/DragonLevelUp(Clone)"));
		Eat(level, 9);
		Assert.Equal(DragonLevelScript.DRAGON_LEVEL.LEVEL_3, level.level);
		// Level 3 is the top; nine more foods change nothing.
		Eat(level, 9);
		Assert.Equal(DragonLevelScript.DRAGON_LEVEL.LEVEL_3, level.level);

		// Same dragon prefab as the nest's egg, so the same order as the first dragon. The wait
		// gives it a frame before it is fed.
		GameObject second = (GameObject)UnityEngine.Object.Instantiate(Managers.Prefabs.nest1Prefab.GetComponent<NestScript>().eggPrefab.GetComponent<EggScript>().dragonPrefab);
		Play.Do("wait 0.1");
		DragonLevelScript secondLevel = second.GetComponent<DragonLevelScript>();
		Eat(secondLevel, 3);
		Assert.Equal(DragonLevelScript.DRAGON_LEVEL.LEVEL_2, secondLevel.level);
		Eat(secondLevel, 3);
		Assert.Equal(DragonLevelScript.DRAGON_LEVEL.LEVEL_3, secondLevel.level);
	}

	static void Eat(DragonLevelScript level, int foods)
	{
		for (int i = 0; i < foods; i++)
			level.FoodEaten();
	}

	// an egg can be clicked by day only, hatches on its fifth click (or stays empty), and a nest lays an egg only
	// when it has neither; a reopened game puts each dragon back with its nest, which lays no egg then
	[Fact]
	public void EggsHatchOnTheFifthClickByDayAndNestsKeepTheirDragonsWhenReopened()
	{
		AnnsCave();
		EggScript egg = Play.Find<EggScript>("Nests/Nest1(Clone)/Egg1(Clone)");
		// At night the egg's collider is 0.1 wide, and by day 1.
		Assert.Equal(0.1f, egg.GetComponent<BoxCollider>().size.x);
		Play.Do("click GUI/@StartDay");
		Assert.Equal(1f, egg.GetComponent<BoxCollider>().size.x);
		for (int i = 0; i < 4; i++)
			Play.Do("click " + Egg);
		Assert.Null(GameObject.Find(Dragon));
		Play.Do("click " + Egg);
		NestScript nest = Play.Find<NestScript>("Nests/Nest1(Clone)");
		Assert.Equal(GameObject.Find(Dragon), nest.Dragon);
		Assert.Null(nest.Egg);
		// A nest holding a dragon lays no egg.
		nest.TryToMakeEgg();
		Assert.Null(nest.Egg);

		GameObject nest2 = (GameObject)UnityEngine.Object.Instantiate(Managers.Prefabs.nest1Prefab);
		Play.Do("wait 0.1");
		EggScript empty = nest2.GetComponent<NestScript>().Egg;
		// With certain emptiness and one click to crack, the single mouse-down opens an empty egg.
		empty.emptyProbability = 1f;
		empty.clicksToCrack = 1;
		Engine.Mouse(empty.gameObject, "OnMouseDown");
		Play.Do("wait 0.1");
		Assert.Null(nest2.GetComponent<NestScript>().Dragon);
		// The empty egg added no dragon; only the first one is registered.
		Assert.Single(Managers.Objects.DragonManager.GetAllDragons());

		// Waiting into the night lets the night's save write the chapter before it is reopened.
		Play.Do("wait 30");
		GameUtils.LoadGameChapter(1);
		Play.Do("wait 2");
		nest = Play.Find<NestScript>("Nests/Nest1(Clone)");
		Assert.Equal(GameObject.Find(Dragon), nest.Dragon);
		Assert.Null(nest.Egg);
		Assert.Equal(nest.gameObject, nest.Dragon.GetComponent<SleepScript>().Nest);
		Assert.Single(Managers.Objects.DragonManager.GetAllDragons());
		// Both nests were saved. The one without a dragon has a fresh egg again.
		Assert.Equal(2, GameObject.Find("Nests").GetComponentsInChildren<NestScript>().Length);
		foreach (NestScript other in GameObject.Find("Nests").GetComponentsInChildren<NestScript>())
			Assert.True(other == nest || (other.Egg != null && other.Dragon == null));
		Assert.DoesNotContain("[error]", Play.Log);
	}

	// a bought chef cooks by day in its recharge time; clicked, it sends the food to the floor, where dragons find it
	[Fact]
	public void TheChefCooksByDayAndSendsTheFoodOutWhenClicked()
	{
		Play.Start("Cave");
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton");
		GameObject chef = (GameObject)UnityEngine.Object.Instantiate(Managers.Prefabs.chefPrefab);
		chef.transform.parent = GameObject.Find("Cave").transform;
		ChefScript cook = chef.GetComponent<ChefScript>();
		// A 10 s recharge: not done 9.5 s into the day, done by 10.5 s. The 5 s waited at night do
		// not count.
		cook.rechardeTimeLvl1 = 10;
		Play.Do("wait 5", "click GUI/@StartDay", "wait 9.5");
		Assert.False(cook.recharged);
		Play.Do("wait 1");
		Assert.True(cook.recharged);
		// One recharge cooks 3 foods.
		Assert.Equal(3, chef.GetComponentsInChildren<FoodScript>().Length);

		Play.Do("click Cave/Chef(Clone)", "wait 1");
		Assert.False(cook.recharged);
		Assert.Empty(chef.GetComponentsInChildren<FoodScript>());
		Assert.Equal(3, FoodsOnTheFloor());
		Assert.True(Managers.Food.ContainsFood());
	}

	// a chef whose food waits when the night saves the chapter has it again when the chapter is reopened, serves it and cooks on
	[Fact]
	public void AReopenedChefServesTheFoodItHadCookedAndCooksAgain()
	{
		AnnsCave();
		GameObject chef = (GameObject)UnityEngine.Object.Instantiate(Managers.Prefabs.chefPrefab);
		chef.transform.parent = GameObject.Find("Cave").transform;
		chef.GetComponent<ChefScript>().rechardeTimeLvl1 = 10;
		// 31 s carries the day into the night, whose save keeps the cooked food.
		Play.Do("click GUI/@StartDay", "wait 31");

		GameUtils.LoadGameChapter(1);
		// A reopened chapter shows the quest briefing again but not the initial board.
		Play.Do("wait 2", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton");
		chef = GameObject.Find("Cave/Chef(Clone)");
		Assert.Equal(3, chef.GetComponentsInChildren<FoodScript>().Length);
		Play.Do("click GUI/@StartDay", "click Cave/Chef(Clone)", "wait 1");
		Assert.Equal(3, FoodsOnTheFloor());
		// After another recharge of 10 s the chef holds 3 new foods.
		Play.Do("wait 10");
		Assert.Equal(3, chef.GetComponentsInChildren<FoodScript>().Length);
		Assert.DoesNotContain("[error]", Play.Log);
	}
}
