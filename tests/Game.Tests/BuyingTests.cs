/*
 * Checks buying, placing, editing and selling on the first night of the "Cave" scene. It sends the
 * Play helper text commands (clicks on object paths, key presses, pointer points, waits), then
 * reads money, labels, prices and nests straight from scene objects. Every test begins with Night,
 * which clears the opening boards and then sets the money it is given. Later steps in a test rely
 * on what earlier ones left behind, such as a nest that is bought before it is moved or sold.
 */
using Game.Tests;
using UnityEngine;
using Xunit;

public class BuyingTests
{
	/// <summary>
	/// Tabs ends in a slash so that tab buttons and panels can be appended to it: Dragon1 becomes
	/// "click GUI/NightPanels/BuyPanel/Tab1/BuyDragon1".
	/// </summary>
	const string Tabs = "click GUI/NightPanels/BuyPanel/", Dragon1 = Tabs + "Tab1/BuyDragon1";
	const string Edit = "click GUI/NightPanels/EditPanel/EditButton", Sell = "click GUI/NightPanels/EditPanel/SellButton";
	const string FirstNest = "Nests/Nest1(Clone)", SecondNest = "Nests/Nest1(Clone)#1";

	// the first night of a new game, with this much money, the dragons' tab brought in
	static void Night(int money)
	{
		Play.Start("Cave");
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton", Tabs + "Tab1Button");
		Managers.Player.Money = money;
	}

	static int Nests()
	{
		return GameObject.Find("Nests").GetComponentsInChildren<NestScript>().Length;
	}

	static string Population()
	{
		return Play.Find<SpriteText>("GUI/PopulationLabel").Text;
	}

	static string Price(string button)
	{
		return Play.Find<SpriteText>("GUI/NightPanels/BuyPanel/Tab2/" + button + "/Price").Text;
	}

	static Vector3 NestAt(int index)
	{
		// The index follows GetComponentsInChildren order: the tests take 0 as the nest the new
		// game starts with and 1 as the nest they buy.
		return GameObject.Find("Nests").GetComponentsInChildren<NestScript>()[index].transform.position;
	}

	[Fact]
	public void ADragonIsRefusedForMoneyThenBoughtAndPlacedACancelledOneIsNotPaidEditingMovesAndSellingPays()
	{
		// A first dragon costs 50 (200 becomes 150 below), so 10 is refused and nothing is held.
		Night(10);
		Play.Do(Dragon1);
		Assert.Contains("\"Not enough money!\"", Play.Show("InfoTextBig(Clone)"));
		Assert.False(Managers.Objects.BuyingManager.IsBuying);

		Managers.Player.Money = 200;
		// "point 4" lacks Y and is only logged as an error. "point 4 0 -8" moves the held nest,
		// and the click on it puts the nest down, so population goes from 1 to 2 of 5.
		Play.Do(Dragon1, "point 4", "point 4 0 -8", "click " + SecondNest, "wait 0.5");
		Assert.Contains("error: point takes X Y [Z]: point 4", Play.Log);
		Assert.Equal(150, Managers.Player.Money);
		Assert.Equal("2/5", Population());
		Assert.Equal(new Vector3(4, 0, -8), NestAt(1));

		// Escape drops the held nest unpaid: money stays at 150, there are still two nests, and
		// edit mode is not left on.
		Play.Do(Dragon1, "point -4 0 -8", "key Escape", "wait 0.5");
		Assert.Equal(150, Managers.Player.Money);
		Assert.Equal(2, Nests());
		Assert.False(Managers.Objects.EditManager.InEditMode);

		Play.Do(Edit, "click " + FirstNest, "point -6 0 -2", "click " + FirstNest, Edit);
		Assert.Equal(new Vector3(-6, 0, -2), NestAt(0));

		// The board offers 25 for the nest bought at 50; OK pays it (150 + 25 = 175) and removes
		// the nest.
		Play.Do(Sell, "click " + SecondNest, "wait 0.05");
		Assert.Equal("25", Play.Find<SpriteText>("ReallySellBoard(Clone)/@priceLabel").Text);
		Play.Do("click ReallySellBoard(Clone)/@OKButton", "wait 0.5", Sell);
		Assert.Equal(175, Managers.Player.Money);
		Assert.Equal(1, Nests());
		Assert.Equal("1/5", Population());
		Assert.DoesNotContain("[error]", Play.Log);
	}

	// Start Day cancels a nest being placed: its egg goes with it
	[Fact]
	public void ANestWhosePurchaseStartDayCancelsLeavesNoEgg()
	{
		Night(200);
		Play.Do(Dragon1, "point 4 0 -8", "click GUI/@StartDay", "wait 0.5");
		Assert.Equal(200, Managers.Player.Money);
		Assert.Single(GameObject.Find("Nests").GetComponentsInChildren<EggScript>());
		for (int i = 0; i < 5; i++)
			Play.Do("click Nests/Egg1(Clone)");
		Assert.NotNull(GameObject.Find("Nests/Dragon1(Clone)"));
		Assert.DoesNotContain("[error]", Play.Log);
	}

	[Fact]
	public void AFullCaveRefusesCreaturesAndTheNextChestCostsMore()
	{
		Night(60);
		// With a cap of 1 the new cave is already full, so the gnome is refused with the message
		// text as the game spells it.
		Managers.Player.CavePopulationCap = 1;
		Play.Do(Tabs + "Tab3Button", Tabs + "Tab3/BuyGnome");
		Assert.Contains("\"expand you cave\"", Play.Show("InfoTextBig(Clone)"));
		Assert.False(Managers.Objects.BuyingManager.IsBuying);

		Play.Do(Tabs + "Tab2Button");
		// The first chest costs 50, leaving 60 - 50 = 10. With two chests the next one costs 100,
		// so 99 is refused.
		Assert.Equal("50", Price("BuyFoodRack"));
		Assert.Equal("50", Price("BuyChest"));
		Play.Do(Tabs + "Tab2/BuyChest", "point 0 0 4", "click /Chest(Clone)", "wait 2");
		Assert.Equal(10, Managers.Player.Money);
		Assert.Equal(2, Managers.Objects.ChestManager.GetAllCaveChests().Length);
		Assert.Equal("100", Price("BuyChest"));
		Managers.Player.Money = 99;
		Play.Do(Tabs + "Tab2/BuyChest");
		Assert.False(Managers.Objects.BuyingManager.IsBuying);

		// a sold chest is out of the day's and night's changes
		Play.Do(Sell, "click Chests/Chest(Clone)#1", "wait 0.05", "click ReallySellBoard(Clone)/@OKButton", "wait 0.5", Sell);
		Assert.Single(Managers.Objects.ChestManager.GetAllCaveChests());
		Play.Do("click GUI/@StartDay", "wait 1");
		Assert.DoesNotContain("[error]", Play.Log);
	}

	[Fact]
	public void LockedButtonsDoNotBuyUntilUnlockedAndThereIsOneChef()
	{
		Night(1000);
		Play.Do(Tabs + "Tab1/BuyDragon2");
		Assert.False(Managers.Objects.BuyingManager.IsBuying);

		// Dragon2 is refused until Dragon2Enabled is set. After that it costs 150 (1000 to 850),
		// and the chef costs 100 (850 to 750); after one chef its button stays disabled, even
		// across tab switches.
		Managers.Player.Dragon2Enabled = true;
		Play.Do(Tabs + "Tab1/BuyDragon2", "point 6 0 -8", "click Nests/Nest2(Clone)");
		Assert.Equal(850, Managers.Player.Money);

		Play.Do(Tabs + "Tab2Button", Tabs + "Tab2/BuyChef", "point -8 0 0", "click Cave/Chef(Clone)");
		Assert.Equal(750, Managers.Player.Money);
		Assert.False(Play.Find<UIButton>("GUI/NightPanels/BuyPanel/Tab2/BuyChef").controlIsEnabled);
		Play.Do(Tabs + "Tab1Button", Tabs + "Tab2Button");
		Assert.False(Play.Find<UIButton>("GUI/NightPanels/BuyPanel/Tab2/BuyChef").controlIsEnabled);
	}

	[Fact]
	public void AHeldItemIsPaidOnlyWhenPutDownWhereItFits()
	{
		Night(200);
		// At (0, 0, -5) the nest does not fit: the click neither pays nor puts it down, and buying
		// goes on.
		Play.Do(Dragon1, "point 0 0 -5", "click " + SecondNest);
		Assert.Equal(200, Managers.Player.Money);
		Assert.True(Managers.Objects.BuyingManager.IsBuying);

		// the buy panel has slid away while the nest is held: the mouse misses its button
		Play.Do(Dragon1);
		Assert.Contains("the mouse misses GUI/NightPanels/BuyPanel/Tab1/BuyDragon1", Play.Log);
		Assert.True(Managers.Objects.BuyingManager.IsBuying);
		Play.Do("key Escape", "wait 0.5");
		Assert.False(Managers.Objects.BuyingManager.IsBuying);
		Assert.Equal(1, Nests());

		// Clicking Edit while a food rack is held drops the rack unpaid. Only the new game's rack
		// remains, and no loose FoodRack(Clone) is left at the root.
		Play.Do(Tabs + "Tab2Button", Tabs + "Tab2/BuyFoodRack", "point 4 0 -10", Edit, "wait 0.5");
		Assert.Equal(200, Managers.Player.Money);
		Assert.Single(Managers.Food.GetAllFoodRacks());
		Assert.Null(GameObject.Find("/FoodRack(Clone)"));
	}

	[Fact]
	public void ASaleCancelledOnTheBoardKeepsTheItemAndASoldRackLeavesTheRacks()
	{
		Night(0);
		// Selling works with 0 money: Cancel keeps the rack, and OK later pays 25 and removes it.
		Play.Do(Sell, "click Racks/FoodRack(Clone)", "click ReallySellBoard(Clone)/@CancelButton", "wait 0.5");
		Assert.Equal(0, Managers.Player.Money);
		Assert.Single(Managers.Food.GetAllFoodRacks());

		Play.Do("click Racks/FoodRack(Clone)", "click ReallySellBoard(Clone)/@OKButton", "wait 0.5", Sell);
		Assert.Equal(25, Managers.Player.Money);
		Assert.Empty(Managers.Food.GetAllFoodRacks());
		Assert.Null(GameObject.Find("FoodRack(Clone)"));
		Assert.DoesNotContain("[error]", Play.Log);
	}
}
