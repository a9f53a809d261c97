// The host's builder of the cave's shop and achievements display: what the Unity scene holds for
// them (objects, components, inspector fields, prefabs). The shop object itself (tag Shop, its TransitionScript,
// Shop, essence label, upgrade objects) is made by the core, which InitializationManager needs; this part fills it.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class CaveScene
	{
		static partial void AddShopParts()
		{
			// the shop slides in from above the screen when its button is clicked, and out again on Back
			TransitionScript slide = shop.GetComponent<TransitionScript>();
			// The shop starts at the slide's hide position, so it stays out of view until Show
			// brings it in.
			Slide(slide, new Vector3(0, 20, -4), new Vector3(0, 0, -4));
			slide.timeShow = slide.timeHide = 0.5f;
			shop.transform.localPosition = slide.endPositionHide;
			Shop shopScript = shop.GetComponent<Shop>();
			Localized("Title", shop, "shop");
			Localized("Essences", shop, "essences");

			// each offered upgrade: its name, its price in essences and its buy button (the deny marker goes on the shop)
			int row = 0;
			foreach (string kind in new[] { "Chef", "Chest", "Food", "Gnome", "Gremlin", "Troll" }) {
				for (int level = 2; level <= 3; level++) {
					// The core must have made a child named by kind and level, such as Chef2 or
					// Troll3. If one is missing, Find gives null and this line throws.
					GameObject upgrade = shop.transform.Find(kind + level).gameObject;
					// Level 2 goes in the left column (x -6) and level 3 in the right (x 6). Rows
					// step down 2 units from y 6, so Troll (row 5) sits at y -4.
					upgrade.transform.localPosition = new Vector3(level == 2 ? -6 : 6, 6 - 2 * row, 0);
					int price = level == 2 ? 5 : 15;
					Localized("Name", upgrade, "upgrade" + kind + level);
					Text("Price", upgrade, price.ToString());
					UIButton button = Button("Buy", upgrade, null, "OnClick");
					ShopBuyButton buy = Add<ShopBuyButton>(button.gameObject);
					buy.price = price;
					// ShopBuyButton must have a public field named by the lower-case kind and
					// level, such as gnome2. Otherwise GetField gives null and SetValue throws.
					typeof(ShopBuyButton).GetField(kind.ToLower() + level).SetValue(buy, true);
					// This is set here because the buy script did not exist yet when the button
					// was made.
					button.scriptWithMethodToInvoke = buy;
					Localized("Label", button.gameObject, "buy");
				}
				row++;
			}
			// ShopButtonOn points the button at a ShopButton, so Back calls that ShopButton's
			// Hide.
			ShopButton close = ShopButtonOn(Button("Back", shop, null, "Hide").gameObject, shopScript);
			Localized("Label", close.gameObject, "back");

			// the GUI's shop button, shown by GUIManager once the shop is enabled
			GameObject open = guiManager.shopButton;
			// The collider lets the button get Unity's mouse messages.
			Add<BoxCollider>(open);
			UIButton openButton = Add<UIButton>(open);
			openButton.methodToInvoke = "Show";
			// This must follow Add<UIButton>, since ShopButtonOn reads that UIButton.
			ShopButtonOn(open, shopScript);
			Localized("Label", open, "shop");

			AddAchievementDisplayer();
		}

		/// <summary>
		/// Adds a ShopButton for shopScript to go and makes it the target of go's UIButton. go must
		/// already hold a UIButton.
		/// </summary>
		static ShopButton ShopButtonOn(GameObject go, Shop shopScript)
		{
			ShopButton script = Add<ShopButton>(go);
			script.shop = shopScript;
			go.GetComponent<UIButton>().scriptWithMethodToInvoke = script;
			return script;
		}

		// an earned achievement's board appears for a few seconds with a sound
		static void AddAchievementDisplayer()
		{
			GameObject go = Obj("AchievementDisplayer", gui);
			Add<AudioSource>(go);
			AchievementDisplayer displayer = Add<AchievementDisplayer>(go);
			displayer.achievementEarnedSound = Clip("AchievementEarned", 2f);
			displayer.achievementPosition = new Vector3(0, 5, -6);
			displayer.achievementGemsCollectedPrefab = AchievementBoard("GemsCollected");
			displayer.achievementMoneyEarnedPrefab = AchievementBoard("MoneyEarned");
			displayer.achievementJewelsForgedPrefab = AchievementBoard("JewelsForged");
			displayer.achievementTrollKillsPrefab = AchievementBoard("TrollKills");
			displayer.achievementDebrisPrefab = AchievementBoard("Debris");
			displayer.achievementGemsInNightPrefab = AchievementBoard("GemsInNight");
			displayer.achievementMoneyInNightPrefab = AchievementBoard("MoneyInNight");
			displayer.achievementNoDragonDeathPrefab = AchievementBoard("NoDragonDeath");
			displayer.achievementPopulationPrefab = AchievementBoard("Population");
			displayer.achievementHeroesChainedPrefab = AchievementBoard("HeroesChained");
			displayer.achievementWormPrefab = AchievementBoard("Worm");
			displayer.achievementGameCompletedPrefab = AchievementBoard("GameCompleted");
		}

		static GameObject AchievementBoard(string name)
		{
			// The prefab is named "Achievement" plus name, such as AchievementWorm.
			GameObject board = Prefab("Achievement" + name);
			Localized("Title", board, "achievementEarned");
			Localized("Text", board, "achievement" + name);
			return board;
		}
	}
}
