/*
 * Tests how dragons make gems, how a clicked or carried gem moves from the floor into a chest, how
 * chest capacity grows with upgrades, and how gems sell. HatchedDragon starts a day with the first
 * egg hatched. WaitUntil steps frames until a condition holds or its time runs out. Gem places any
 * prefab under a parent at a world position and is used for chests as well as gems. Fill packs a
 * chest until it is full, so a test can see where the next gem goes. Gems are counted by their
 * parent: SweepingFloor for the floor, the chest or gremlin otherwise.
 */
using System;
using System.Linq;
using Game.Tests;
using UnityEngine;
using Xunit;

public class GemTests
{
	const string Egg = "Nests/Egg1(Clone)", FloorGem = "SweepingFloor/Gem1A(Clone)";

	// a new game by day, with the first nest's egg clicked until it hatches
	static GameObject HatchedDragon()
	{
		Play.Start("Cave");
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton", "click GUI/@StartDay");
		for (int i = 0; i < 5; i++)
			Play.Do("click " + Egg);
		return GameObject.Find("Nests/Dragon1(Clone)");
	}

	static void WaitUntil(Func<bool> condition, float seconds)
	{
		// Each pass adds Engine.FrameDelta to t and runs one frame; the condition is checked again
		// after the loop, so the test fails only if it still does not hold when the time runs out.
		for (float t = 0; t < seconds && !condition(); t += Engine.FrameDelta)
			Engine.Frame();
		Assert.True(condition());
	}

	static Chest FirstChest()
	{
		return Play.Find<Chest>("Chests/Chest(Clone)");
	}

	static GEM_TYPE[] FloorGems()
	{
		// The types are sorted so a test can compare them with an ordered array whatever order the
		// gems were made in.
		return GameObject.Find("SweepingFloor").GetComponentsInChildren<GemScript>().Select(g => g.type).OrderBy(t => t).ToArray();
	}

	// a gem of the prefab put where the game puts it
	static GameObject Gem(GameObject prefab, GameObject parent, Vector3 position)
	{
		GameObject gem = (GameObject)UnityEngine.Object.Instantiate(prefab);
		gem.transform.parent = parent.transform;
		// The position is set after parenting, so it is a world position, not an offset from the
		// parent.
		gem.transform.position = position;
		return gem;
	}

	static void Fill(Chest chest)
	{
		// Every filler gem is a gem1 with its GemPickUp turned off, so none of them can be picked
		// up again.
		while (!chest.IsFull())
			Gem(Managers.Prefabs.gem1Prefab, chest.gameObject, chest.transform.position).GetComponent<GemPickUp>().enabled = false;
	}

	[Fact]
	public void ADragonMakesAGemByDayAClickPutsItInTheChestTheBarsShowItAndItSells()
	{
		HatchedDragon();
		WaitUntil(() => GameObject.Find(FloorGem) != null, 6);
		// The 0.1 s wait comes before the click, and the 1.5 s wait lets the gem finish moving
		// before the asserts.
		Play.Do("wait 0.1", "click " + FloorGem + "/view/@model", "wait 1.5");
		Assert.Null(GameObject.Find(FloorGem));
		Assert.Equal(GEM_TYPE.GEM_1A, FirstChest().GetGemOfType(GEM_TYPE.GEM_1A).type);
		Assert.Equal(1, Managers.Objects.ChestManager.GetOverallCollectedGemCount());
		// One gem against the 40 gems the single chest holds gives the gem bar 1/40 = 0.025,
		// compared to 3 decimal places.
		Assert.Equal(1 / 40f, Play.Find<UIProgressBar>("GUI/@MoneyBackground/GemBar").Value, 3);

		WaitUntil(() => GameObject.Find("GUI/@ChestProgresses/ChestProgress(Clone)") != null, 30);
		Play.Do("wait 1");
		Assert.Equal("1/40", Play.Find<SpriteText>("GUI/@ChestProgresses/ChestProgress(Clone)/Gems").Text);
		Assert.Equal(1 / 40f, Play.Find<UIProgressBar>("GUI/@ChestProgresses/ChestProgress(Clone)/Bar").Value, 3);

		int money = Managers.Player.Money;
		// Selling one GEM_1A adds 5 money, and afterwards the jewellery chest holds no gems.
		Play.Do("click GUI/JeweleryButton", "click Jewelery/@JeweleryGems/GEM_1A/@sellOne", "wait 0.1");
		Assert.Equal(money + 5, Managers.Player.Money);
		Assert.Empty(Managers.Objects.ChestManager.ChestJewelery.GetComponent<Chest>().GetAllGems());
		Assert.DoesNotContain("[error]", Play.Log);
	}

	// level 1 makes the A gem, level 3 the B and C too; each kind waits until its gem is picked up
	[Fact]
	public void ADragonMakesTheKindsOfItsLevelAndNoSecondOfAKindWhileItsGemLies()
	{
		GameObject dragon = HatchedDragon();
		HungerScript hunger = dragon.GetComponent<HungerScript>();
		// With both bounds at 60 s, hunger comes later than every wait in this test (6 + 10 + 12 s
		// at most).
		hunger.minHungerTime = hunger.maxHungerTime = 60; // a hungry dragon makes no gems
		hunger.StartHunger();
		WaitUntil(() => FloorGems().Length == 1, 6);
		// The A gem is left lying for 10 s and no second one appears.
		Play.Do("wait 10");
		Assert.Equal(new[] { GEM_TYPE.GEM_1A }, FloorGems());

		// SetActualLevel raises the gem level directly, with no feeding.
		dragon.GetComponent<MakeGemScript>().SetActualLevel(DragonLevelScript.DRAGON_LEVEL.LEVEL_3);
		WaitUntil(() => FloorGems().Length == 3, 12);
		// The A gem still lies on the floor, so only the B and C gems are new, three gems in all.
		Assert.Equal(new[] { GEM_TYPE.GEM_1A, GEM_TYPE.GEM_1B, GEM_TYPE.GEM_1C }, FloorGems());
		Assert.DoesNotContain("[error]", Play.Log);
	}

	// a gem goes to the first chest with room; upgrades raise every chest's capacity; with all full it stays
	[Fact]
	public void AGemGoesToAChestWithRoomUpgradesRaiseCapacityAndFullChestsRefuseIt()
	{
		Play.Start("Cave");
		Play.Do("wait 2");
		Chest first = FirstChest();
		GameObject second = Gem(Managers.Prefabs.chestPrefab, Managers.Objects.ChestManager.Chests, new Vector3(-8, 0, 2));
		// The second chest counts toward capacity only once it is registered with ChestManager.
		Managers.Objects.ChestManager.RegisterCaveChest(second);
		Play.Do("wait 0.1");
		// Two chests of 40 each make 80.
		Assert.Equal(80, Managers.Objects.ChestManager.GetOverallChestsCapacity());
		Managers.Player.Chest2Upgrade = true;
		Assert.Equal(50, first.Capacity);
		Managers.Player.Chest3Upgrade = true;
		// Chest2Upgrade raises a chest to 50 and Chest3Upgrade to 60, so two chests hold 120.
		Assert.Equal(120, Managers.Objects.ChestManager.GetOverallChestsCapacity());

		// Once the first chest holds its 60, the next gem must go to the second.
		Fill(first);
		GameObject gem = Gem(Managers.Prefabs.gem1Prefab, Managers.Objects.SweepingFloor, Vector3.zero);
		Play.Do("wait 0.1", "click " + FloorGem + "/view/@model", "wait 1.5");
		Assert.Equal(second.transform, gem.transform.parent);
		Assert.Equal(60, first.GetNumberOfGemsInChest());

		Fill(second.GetComponent<Chest>());
		gem = Gem(Managers.Prefabs.gem1Prefab, Managers.Objects.SweepingFloor, Vector3.zero);
		// The message is read straight after the click, before the 1.5 s wait.
		Play.Do("wait 0.1", "click " + FloorGem + "/view/@model");
		Assert.Equal("The chests are full!", Play.Find<SpriteText>("InfoTextSmall(Clone)/Text").Text);
		Play.Do("wait 1.5");
		Assert.Equal(Managers.Objects.SweepingFloor.transform, gem.transform.parent);
		// A refused gem stays on the floor and can still be picked up.
		Assert.True(gem.GetComponent<GemPickUp>().enabled);
		Assert.DoesNotContain("[error]", Play.Log);
	}

	// a gremlin carries a gem on the floor to a chest with room, and leaves it there when all chests are full
	[Fact]
	public void AGremlinCarriesAGemToAChestButNotWhenTheChestsAreFull()
	{
		Play.Start("Cave");
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton");
		// The gremlin's nest is made from the buy button's nestPrefab rather than bought.
		GameObject nest = (GameObject)UnityEngine.Object.Instantiate(Managers.Gui.buyGremlinButton.GetComponent<BuyGremlinButton>().nestPrefab);
		nest.transform.position = new Vector3(4, 0, -8);
		Play.Do("wait 0.1", "click GUI/@StartDay");
		Transform gremlin = GameObject.Find("CreatureNests/GremlinNest(Clone)/NestPoint/Gremlin(Clone)").transform;
		GameObject gem = Gem(Managers.Prefabs.gem1Prefab, Managers.Objects.SweepingFloor, new Vector3(0, 0, -8));
		// A carried gem is parented to the gremlin first and then to the chest.
		WaitUntil(() => gem.transform.parent == gremlin, 10);
		WaitUntil(() => gem.transform.parent == FirstChest().transform, 15);
		Assert.Equal(1, FirstChest().GetNumberOfGemsInChest());

		// This game has a single chest, so once it is full the next gem stays on the floor even
		// after 10 s.
		Fill(FirstChest());
		gem = Gem(Managers.Prefabs.gem1Prefab, Managers.Objects.SweepingFloor, new Vector3(0, 0, -8));
		Play.Do("wait 10");
		Assert.Equal(Managers.Objects.SweepingFloor.transform, gem.transform.parent);
		Assert.DoesNotContain("[error]", Play.Log);
	}

	// a gem kind sells at its counter's price, one or all of the kind in the jewellery chest
	[Fact]
	public void GemsSellOneOrAllOfAKindAtTheKindsPrice()
	{
		Play.Start("Cave");
		Play.Do("wait 2");
		GameObject chest = Managers.Objects.ChestManager.ChestJewelery;
		for (int i = 0; i < 3; i++)
			Gem(Managers.Prefabs.gem2Prefab, chest, chest.transform.position);
		Gem(Managers.Prefabs.gem1Prefab, chest, chest.transform.position);
		int money = Managers.Player.Money;
		Play.Do("click Jewelery/@JeweleryGems/GEM_1B/@sellOne", "wait 0.1");
		Assert.Equal(money + 10, Managers.Player.Money);
		Play.Do("click Jewelery/@JeweleryGems/GEM_1B/@sellAll", "wait 0.1");
		// One B sells for 10, and selling all of the two left adds 20 more, 30 in all, leaving
		// only the A gem.
		Assert.Equal(money + 30, Managers.Player.Money);
		Assert.Equal(new[] { GEM_TYPE.GEM_1A }, chest.GetComponent<Chest>().GetAllGems().Select(g => g.type).ToArray());
		Assert.DoesNotContain("[error]", Play.Log);
	}
}
