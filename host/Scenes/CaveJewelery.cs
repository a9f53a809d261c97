// The host's builder of the cave's jewellery table and daily deals: the product places that ProductHandler
// fills, the chapter's products (PrefabManager.productPrefabs) with their slots, the gem counters with their sell
// buttons, the jewellery chest's area, the buttons that swap to the table and back, and the daily deals.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class CaveScene
	{
		// the chapter's nine gem kinds by index: (dragon - 1) * 3 + level (A, B, C), as GEM_TYPE numbers them
		// per chapter. Each product's slots by gem index, in the order the products unlock (ProductsAvailable):
		// four rings of the first dragon's gems, four necklaces with the second's, four crowns with all three.
		static readonly int[][] productSlots = {
			new[] { 0, 0 }, new[] { 0, 0, 0 }, new[] { 0, 1 }, new[] { 0, 0, 1, 1 },
			new[] { 0, 3 }, new[] { 3, 3, 1 }, new[] { 0, 3, 4 }, new[] { 1, 4, 2 },
			new[] { 6, 0, 3 }, new[] { 6, 7, 4 }, new[] { 2, 5, 8 }, new[] { 6, 7, 8, 5 },
		};

		/// <summary>
		/// The chapter's gem for an index from 0 to 8, with nine GEM_TYPE values per chapter. In
		/// chapter 2, index 4 gives 9 + 4 = 13.
		/// </summary>
		static GEM_TYPE ChapterGem(int index)
		{
			return (GEM_TYPE)((chapter - 1) * 9 + index);
		}

		// a gem's sale price: 5 for the first dragon's A, more for later dragons and levels
		static int GemPrice(int index)
		{
			// Index 0 gives 5 * 1 * 1 = 5. Index 4 (the second dragon's B) gives 5 * 2 * 2 = 20,
			// and index 8 gives 5 * 3 * 3 = 45.
			return 5 * (index / 3 + 1) * (index % 3 + 1);
		}

		static partial void AddJeweleryParts()
		{
			// This is found, not made here: AddManagers created it earlier in Build.
			CaveJewelerySwapManager swap = Object.FindObjectOfType(typeof(CaveJewelerySwapManager)) as CaveJewelerySwapManager;
			UIButton toJewelery = jeweleryButton.GetComponent<UIButton>();
			toJewelery.scriptWithMethodToInvoke = swap;
			toJewelery.methodToInvoke = "SwapToJewelery";
			Localized("Label", jeweleryButton, "jewelery");
			Localized("Label", Button("@BackToCave", jewelery, swap, "SwapToCave").gameObject, "backToCave");
			// These Find names must match the objects AddPlaces made under Jewelery. If one is
			// missing, Find returns null and the line throws.
			jewelery.transform.Find("@MoneyLabelJewelery").localPosition = new Vector3(8, 8, 0);

			GameObject chest = jewelery.transform.Find("ChestJewelery").gameObject;
			chest.transform.localPosition = new Vector3(0, -6, 0);
			Area area = chest.GetComponent<Area>();
			area.sizeU = 10;
			area.sizeV = 2;

			GameObject handlerObject = jewelery.transform.Find("ProductHandler").gameObject;
			// Three places side by side at x -6, 0 and 6, named ProductPlace1 to ProductPlace3.
			for (int i = 0; i < 3; i++)
				Add<ProductPlace>(Obj("ProductPlace" + (i + 1), handlerObject, -6 + 6 * i, 2, 0));
			ProductHandler handler = Add<ProductHandler>(handlerObject);
			handler.productPriceOffset = new Vector3(0, -2, 0);
			handler.productPricePrefab = Prefab("ProductPrice");
			Add<TextMesh>(Obj("@price", handler.productPricePrefab));

			// One prefab per row of productSlots, kept in the same order.
			prefabs.productPrefabs = new GameObject[productSlots.Length];
			for (int k = 0; k < productSlots.Length; k++)
				prefabs.productPrefabs[k] = ProductPrefab((PRODUCT_TYPE)((chapter - 1) * 12 + k), productSlots[k]);
			prefabs.gemPutInPartices = Particles("GemPutInParticles", 1f);
			prefabs.sellItemParticles = Particles("SellItemParticles", 1f);
			prefabs.moneyParticles = Particles("MoneyParticles", 2f);

			GameObject gems = jewelery.transform.Find("@JeweleryGems").gameObject;
			gems.transform.localPosition = new Vector3(-12, 6, 0);
			// Nine counters, one per gem index, 1.5 apart going down; index 8 sits at y -12.
			for (int j = 0; j < 9; j++)
				JeweleryGem(gems, j);

			AddDailyDeals();
		}

		// a product: its model (a click fills or empties its slots), a slot for each gem and the remove button
		static GameObject ProductPrefab(PRODUCT_TYPE type, int[] slots)
		{
			GameObject product = Prefab(type.ToString());
			GameObject model = Obj("@productModel", Obj("view", product));
			Add<MeshRenderer>(model);
			Add<BoxCollider>(model);
			Add<UIButton>(model);
			int price = 0;
			// Slots run one unit apart from x -1.5, so a four-slot product fills -1.5 to 1.5.
			for (int s = 0; s < slots.Length; s++) {
				GameObject slot = Obj("Slot" + (s + 1), product, -1.5f + s, 1, -0.5f);
				GameObject slotModel = Obj("@model", Obj("view", slot));
				Add<BoxCollider>(slotModel);
				Add<OnClickTrigger>(slotModel);
				Add<OnHoverTrigger>(slotModel);
				Add<PackedSprite>(slotModel);
				Add<SlotScript>(slot).type = ChapterGem(slots[s]);
				// A product is worth twice its gems' sale prices. Slots {0, 0} give 2 * (5 + 5) =
				// 20, and {6, 7, 8, 5} give 2 * (15 + 30 + 45 + 30) = 240.
				price += 2 * GemPrice(slots[s]);
			}
			Product script = Add<Product>(product);
			script.type = type;
			script.price = price;
			UIButton remove = Button("@removeButton", product, null, "OnClick");
			remove.transform.localPosition = new Vector3(2, 2, -0.5f);
			// The script sits on the button's own object, so it can be set as the target only
			// after Button has made that object.
			remove.scriptWithMethodToInvoke = Add<RemoveProductButtonScript>(remove.gameObject);
			return product;
		}

		static GameObject Particles(string name, float seconds)
		{
			GameObject particles = ShortLived(name, seconds, false);
			Add<ParticleEmitter>(particles);
			return particles;
		}

		// a gem kind's counter on the table: its price, how many the jewellery chest holds, sell one and sell all
		static void JeweleryGem(GameObject parent, int index)
		{
			GEM_TYPE type = ChapterGem(index);
			GameObject gem = Obj(type.ToString(), parent, 0, -index * 1.5f, 0);
			Add<MeshRenderer>(Obj("view", gem));
			Add<BoxCollider>(gem);
			Add<OnHoverTrigger>(gem);
			Text("@price", Obj("@priceLabel", gem, 1, 0, 0));
			Text("@count", gem).transform.localPosition = new Vector3(-1, 0, 0);
			foreach (SellGemScript.Type sell in new[] { SellGemScript.Type.ONE, SellGemScript.Type.ALL }) {
				UIButton button = Button(sell == SellGemScript.Type.ONE ? "@sellOne" : "@sellAll", gem, null, "OnClick");
				button.transform.localPosition = new Vector3(sell == SellGemScript.Type.ONE ? 2 : 3, 0, 0);
				SellGemScript script = Add<SellGemScript>(button.gameObject);
				script.type = sell;
				button.scriptWithMethodToInvoke = script;
			}
			JeweleryGemScript counter = Add<JeweleryGemScript>(gem);
			counter.gemType = type;
			// This is the same GemPrice that prices the products, so a product always sells for
			// twice its loose gems.
			counter.price = GemPrice(index);
		}

		// the deals that DailyDealManager picks from at night: any gem, each dragon's gems, six products, a product kind
		static void AddDailyDeals()
		{
			GameObject deals = Obj("@DailyDeals", gui, 0, 6, -1);
			AnyGemDailyDeal anyGem = Deal<AnyGemDailyDeal>(deals, "AnyGemDeal", "dailyDealAnyGem");
			anyGem.gems = new GEM_TYPE[9];
			for (int j = 0; j < 9; j++)
				anyGem.gems[j] = ChapterGem(j);
			// Eight deals: any gem at 0, mass production at 1, the three dragons' gems at 2 to 4
			// and the three product deals at 5 to 7. The size must match these indices.
			AbstractDailyDeal[] all = new AbstractDailyDeal[8];
			all[0] = anyGem;
			all[1] = Deal<MassProductionDailyDeal>(deals, "MassProductionDeal", "dailyDealMassProduction");
			for (int i = 0; i < 3; i++) {
				ColoredGemsDailyDeal colored = Deal<ColoredGemsDailyDeal>(deals, "Dragon" + (i + 1) + "GemsDeal", "dailyDealDragon" + (i + 1) + "Gems");
				colored.dragonsGems = (CHAPTER_DRAGON_ORDER)i;
				// Dragon i's three gems are indices i * 3 to i * 3 + 2, as ChapterGem numbers
				// them.
				colored.gems = new[] { ChapterGem(i * 3), ChapterGem(i * 3 + 1), ChapterGem(i * 3 + 2) };
				colored.goldPerGem = 3;
				all[2 + i] = colored;
				ProductDailyDeal product = Deal<ProductDailyDeal>(deals, "Product" + (i + 1) + "Deal", "dailyDealProduct" + (i + 1));
				product.productOrder = (ProductDailyDeal.CHAPTER_PRODUCT_ORDER)i;
				product.types = new PRODUCT_TYPE[4];
				for (int k = 0; k < 4; k++)
					product.types[k] = (PRODUCT_TYPE)((chapter - 1) * 12 + i * 4 + k);
				all[5 + i] = product;
			}
			// Replaces the empty array that AddManagers set.
			dailyDeals.chapterDailyDeals = all;
			dailyDeals.bonusGoldTextPosition = new Vector3(0, 4, -3);
			dailyDeals.bonusGoldTextPrefab = ShortLived("BonusGoldText", 3f, true);
			dailyDeals.particlePrefab = Particles("DailyDealParticles", 2f);
		}

		// a deal and the board it shows: its rule's text, the gold it has earned, a bubbling icon
		static T Deal<T>(GameObject parent, string name, string textKey) where T : AbstractDailyDeal
		{
			T deal = Add<T>(Obj(name, parent));
			GameObject board = Prefab(name + "Board");
			GameObject texts = Obj("@texts", board);
			Localized("@description", texts, textKey);
			Text("@gold", texts, "0");
			GameObject icon = Obj("@icon", board, -3, 0, 0);
			// the icon's bubble clip sounds the bubble by its event
			AnimationClip bubble = AnimClip("IconBubble", 1f);
			AnimationEvent playOnBubble = new AnimationEvent();
			// Unity sends the event to the scripts on the object that plays the clip, so this name
			// must match a method of a script on the icon.
			playOnBubble.functionName = "playOnBubble";
			bubble.AddEvent(playOnBubble);
			Add<Animation>(icon).AddClip(bubble, "IconBubble");
			Add<IconBreathScaleScript>(icon);
			Add<IconBubbleScript>(icon).clip = Clip("Bubble");
			deal.dailyDealPrefab = board;
			return deal;
		}
	}
}
