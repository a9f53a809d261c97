/*
 * Drives the jewelery table from a new cave. Gems are put straight into the first cave chest, the
 * table is opened, and products, gem counts, money and daily deal gold are checked as play goes
 * on. The helpers share no state except the game's managers. Gem must run after the cave exists,
 * because it parents the gem to the cave chest. Deal and the serving AI test call game classes
 * directly instead of playing them through clicks.
 */
using Game.Tests;
using UnityEngine;
using Xunit;

public class JeweleryTests
{
	// the cave of a new game at its first night, the welcome board closed
	static void NewCave()
	{
		Play.Start("Cave");
		// Waits 2 s for the cave, then closes the welcome board and the first quest's briefing, in
		// that order.
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton");
	}

	// a gem of the first dragon (level 1: 1A, level 2: 1B) put into the cave's chest
	static void Gem(GEM_TYPE type)
	{
		// Any type other than GEM_1A gets the second prefab.
		GameObject gem = (GameObject)Object.Instantiate(type == GEM_TYPE.GEM_1A ? Managers.Prefabs.gem1Prefab : Managers.Prefabs.gem2Prefab);
		gem.GetComponent<GemPickUp>().enabled = false;
		gem.transform.parent = CaveChest().transform;
	}

	static GameObject CaveChest()
	{
		// The first cave chest; Gem and the chest asserts both use this one.
		return Managers.Objects.ChestManager.GetAllCaveChests()[0];
	}

	static Chest JeweleryChest()
	{
		return Managers.Objects.ChestManager.ChestJewelery.GetComponent<Chest>();
	}

	static string Count(string gem)
	{
		// Reads the @count label of that gem's row in the jewelery's gem list.
		return Play.Find<SpriteText>("Jewelery/@JeweleryGems/" + gem + "/@count").Text;
	}

	[Fact]
	public void ANightAtTheJeweleryTableForgesAProductSellsItWithTheDealAndGoesBack()
	{
		NewCave();
		DailyDealManager deals = DailyDealManager.Instance;
		// Deals are allowed from day 1, the no-deal probability is negative, and the any-gem deal
		// is the chapter's only deal; the night after the first day is then expected to show that
		// deal's board at 0 gold.
		deals.firstPossibleDailyDealDay = 1;
		deals.noDailyDealProbability = -1;
		deals.chapterDailyDeals = new AbstractDailyDeal[] { Play.Find<AnyGemDailyDeal>("GUI/@DailyDeals/AnyGemDeal") };
		// 31 s carries the first day through to the next night.
		Play.Do("click GUI/@StartDay", "wait 31");
		Assert.Equal("0", Play.Find<SpriteText>("GUI/@DailyDeals/AnyGemDeal/AnyGemDealBoard(Clone)/@texts/@gold").Text);

		Gem(GEM_TYPE.GEM_1A);
		Gem(GEM_TYPE.GEM_1A);
		Gem(GEM_TYPE.GEM_1A);
		// One product and no money, so the sale below is the only income.
		Managers.Player.ProductsAvailable = 1;
		Managers.Player.Money = 0;
		Play.Do("click GUI/JeweleryButton", "wait 1");
		Assert.True(Managers.Objects.JeweleryCamera.enabled);
		Assert.False(Managers.Objects.CaveCamera.enabled);
		Assert.IsType<JeweleryGameState>(Managers.Game.State);
		// Opening the table moves the cave chest's 3 gems into the table's count.
		Assert.Empty(CaveChest().GetComponent<Chest>().GetAllGems());
		Assert.Equal("3", Count("GEM_1A"));
		string table = Play.Show("Jewelery/ProductHandler");
		// Splitting on the name gives one more piece than it has occurrences in the shown tree.
		Assert.Equal(3, table.Split("RING_1(Clone)").Length - 1);
		Assert.Contains("@price  \"20\"", table);

		// Selling the ring earns its price of 20, uses two of the three gems and raises the deal's
		// gold to 2.
		Play.Do("click Jewelery/ProductHandler/ProductPlace1/RING_1(Clone)/view/@productModel", "wait 3");
		Assert.Equal("20", Play.Find<SpriteText>("Jewelery/@MoneyLabelJewelery").Text);
		Assert.Equal("1", Count("GEM_1A"));
		Assert.Equal("2", Play.Find<SpriteText>("GUI/@DailyDeals/AnyGemDeal/AnyGemDealBoard(Clone)/@texts/@gold").Text);
		// A new ring is set in the emptied place.
		Assert.NotNull(Play.Find<Product>("Jewelery/ProductHandler/ProductPlace1/RING_1(Clone)"));

		// The deal gold is paid when the next day starts: 20 from the sale plus 2 makes 22, and
		// the leftover gem goes back to the cave chest.
		Play.Do("click Jewelery/@BackToCave", "click GUI/@StartDay", "wait 1");
		Assert.True(Managers.Objects.CaveCamera.enabled);
		Assert.IsType<CaveGameState>(Managers.Game.State);
		Assert.Single(CaveChest().GetComponent<Chest>().GetAllGems());
		Assert.Equal(22, Managers.Player.Money);
		Assert.Null(GameObject.Find("GUI/@DailyDeals/AnyGemDeal/AnyGemDealBoard(Clone)"));
		Assert.DoesNotContain("error", Play.Log);
	}

	[Fact]
	public void ASlotTakesOnlyItsGemKindAPartProductStaysAndASecondClickGivesTheGemsBack()
	{
		NewCave();
		Gem(GEM_TYPE.GEM_1A);
		Gem(GEM_TYPE.GEM_1B);
		Managers.Player.ProductsAvailable = 1;
		// With money at 5, the test checks that a part-filled product sells nothing; the 4 after
		// removal shows that removing costs 1.
		Managers.Player.Money = 5;
		Play.Do("click GUI/JeweleryButton", "wait 1");
		const string place = "Jewelery/ProductHandler/ProductPlace1/RING_1(Clone)";
		Product ring = Play.Find<Product>(place);
		Play.Do("click " + place + "/view/@productModel", "wait 1");
		// Only the first slot takes the GEM_1A; the GEM_1B doesn't fit the second slot.
		Assert.True(Play.Find<SlotScript>(place + "/Slot1").Occupied);
		Assert.False(Play.Find<SlotScript>(place + "/Slot2").Occupied);
		Assert.Equal("0", Count("GEM_1A"));
		Assert.Equal("1", Count("GEM_1B"));
		Assert.Equal(5, Managers.Player.Money);

		Play.Do("click Jewelery/@BackToCave", "click GUI/JeweleryButton", "wait 1");
		// Leaving and reopening keeps the very same half-filled ring object.
		Assert.Same(ring, Play.Find<Product>(place));
		Play.Do("click " + place + "/view/@productModel", "wait 1");
		// A second click empties the ring and returns its gem to the count; both gems then lie in
		// the jewelery chest.
		Assert.True(ring.IsCompletelyEmpty());
		Assert.Equal("1", Count("GEM_1A"));
		Assert.Equal(2, JeweleryChest().GetNumberOfGemsInChest());

		Play.Do("click " + place + "/@removeButton", "wait 1");
		// Unity's == is true for a destroyed object, so this checks that the ring was removed.
		Assert.True(ring == null);
		Assert.NotNull(Play.Find<Product>(place));
		Assert.Equal(4, Managers.Player.Money);
		Assert.DoesNotContain("error", Play.Log);
	}

	[Fact]
	public void EachDealAddsGoldByItsRuleAndTheManagerPaysItAtDay()
	{
		NewCave();
		Product ring4 = ((GameObject)Object.Instantiate(Managers.Prefabs.productPrefabs[3])).GetComponent<Product>();
		Product necklace1 = ((GameObject)Object.Instantiate(Managers.Prefabs.productPrefabs[4])).GetComponent<Product>();
		Play.Do("wait 1");
		// Prefabs 3 and 4 are expected to be a RING_4 and a NECKLACE_1.
		Assert.Equal(PRODUCT_TYPE.RING_4, ring4.type);
		Assert.Equal(PRODUCT_TYPE.NECKLACE_1, necklace1.type);

		// Each array holds the deal's gold after each sale in turn; the any-gem deal gives 4 for
		// the ring and 2 more for the necklace.
		Assert.Equal(new[] { 4, 6 }, Deal("AnyGemDeal", ring4, necklace1));
		Assert.Equal(new[] { 12, 15 }, Deal("Dragon1GemsDeal", ring4, necklace1));
		// The second dragon's deal gives nothing for the ring and 3 for the necklace.
		Assert.Equal(new[] { 0, 3 }, Deal("Dragon2GemsDeal", ring4, necklace1));
		Assert.Equal(new[] { 10, 10 }, Deal("Product1Deal", ring4, necklace1));
		// Mass production pays nothing for the first five rings and reaches 10 at the sixth.
		Assert.Equal(new[] { 0, 0, 0, 0, 0, 10, 10 }, Deal("MassProductionDeal", ring4, ring4, ring4, ring4, ring4, ring4, ring4));
		Assert.True(Play.Find<ColoredGemsDailyDeal>("GUI/@DailyDeals/Dragon1GemsDeal").CanBeUsed());
		Assert.False(Play.Find<ColoredGemsDailyDeal>("GUI/@DailyDeals/Dragon2GemsDeal").CanBeUsed());
		// The second product deal can't be used until 7 products are available.
		Assert.False(Play.Find<ProductDailyDeal>("GUI/@DailyDeals/Product2Deal").CanBeUsed());
		Managers.Player.ProductsAvailable = 7;
		Assert.True(Play.Find<ProductDailyDeal>("GUI/@DailyDeals/Product2Deal").CanBeUsed());

		DailyDealManager deals = DailyDealManager.Instance;
		deals.noDailyDealProbability = -1;
		deals.chapterDailyDeals = new AbstractDailyDeal[] { Play.Find<ProductDailyDeal>("GUI/@DailyDeals/Product1Deal") };
		Managers.Player.Money = 0;
		deals.SelectDailyDeal(); // day 0, before the first day of deals
		deals.ApplyDeal(ring4);
		deals.ResolveDeal();
		// With the first deal day left above day 0, select, apply and resolve pay nothing.
		Assert.Equal(0, Managers.Player.Money);
		// Once deals are allowed from day 0, the same steps pay the product deal's 10 gold, and
		// the bonus text is checked after 0.1 s.
		deals.firstPossibleDailyDealDay = 0;
		deals.SelectDailyDeal();
		deals.ApplyDeal(ring4);
		deals.ResolveDeal();
		Play.Do("wait 0.1");
		Assert.Equal(10, Managers.Player.Money);
		Assert.Equal("Daily deal bonus: +10 gold", Play.Find<SpriteText>("BonusGoldText(Clone)/Text").Text);
		Assert.DoesNotContain("error", Play.Log);
	}

	// the deal's gold after each sold product
	static int[] Deal(string name, params Product[] sold)
	{
		AbstractDailyDeal deal = Play.Find<AbstractDailyDeal>("GUI/@DailyDeals/" + name);
		// Reset clears gold from earlier runs, so each array starts from zero.
		deal.Reset();
		deal.Show(Vector3.zero);
		int[] gold = new int[sold.Length];
		for (int i = 0; i < sold.Length; i++) {
			deal.ApplyDeal(sold[i]);
			// BonusGold is read after every sale, so each entry is the running total so far.
			gold[i] = deal.BonusGold;
		}
		// Hide ends the display that Show began.
		deal.Hide();
		return gold;
	}

	[Fact]
	public void TheServingAIPicksAProductThatMissesTheFewestGems()
	{
		NewCave();
		FriendlyProductServingAI ai = new FriendlyProductServingAI();
		ai.SetAvailableProducts(new[] {
			Info(PRODUCT_TYPE.RING_1, GEM_TYPE.GEM_1A, GEM_TYPE.GEM_1A),
			Info(PRODUCT_TYPE.RING_2, GEM_TYPE.GEM_1A, GEM_TYPE.GEM_1B),
			Info(PRODUCT_TYPE.RING_3, GEM_TYPE.GEM_2A),
		});
		// Repeated 20 times, so a pick that changes between calls fails.
		for (int i = 0; i < 20; i++) {
			// With 1B and 1A, RING_2 misses no gem and RING_1 misses one; gem order doesn't
			// matter.
			Assert.Equal(PRODUCT_TYPE.RING_2, ai.GetNextProduct(new[] { GEM_TYPE.GEM_1B, GEM_TYPE.GEM_1A }).Type);
			Assert.Equal(PRODUCT_TYPE.RING_1, ai.GetNextProduct(new[] { GEM_TYPE.GEM_1A, GEM_TYPE.GEM_1A }).Type);
			// With no gems, RING_3 misses one gem and the others miss two each.
			Assert.Equal(PRODUCT_TYPE.RING_3, ai.GetNextProduct(new GEM_TYPE[0]).Type);
		}
	}

	static ProductInfo Info(PRODUCT_TYPE type, params GEM_TYPE[] gems)
	{
		ProductInfo info = new ProductInfo();
		info.Type = type;
		info.Gems = gems;
		return info;
	}
}
