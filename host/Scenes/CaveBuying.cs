// The cave's buying, placing, editing and selling, as the Unity scene has it: the buy tabs' tab buttons,
// the prefabs the buy buttons make (each a BuyableItem, moved in edit mode, sold by its SellableItem), the edit
// and sell buttons, the really-sell board.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class CaveScene
	{
		// The dragons' nests, the chef and the gremlin nest come from their parts (AddDragonParts, AddGemParts), which
		// run before this one; the trolls' part (AddHeroParts, after it) makes its nest buyable itself. The gnome nest
		// is built here as far as buying needs it, for the debris and gnomes' part (AddDebrisParts) to complete.
		static GameObject gnomeNestPrefab;

		static partial void AddBuyingParts()
		{
			AddBuyTabs();
			// The sell prices of the dragon 1, 2 and 3 nests, in the order of the buy buttons.
			int[] dragonSellPrices = { 25, 75, 150 };
			UIButton[] dragonButtons = { guiManager.buyDragon1Button, guiManager.buyDragon2Button, guiManager.buyDragon3Button };
			for (int i = 0; i < 3; i++)
				Buyable(dragonButtons[i].GetComponent<BuyDragonButton>().nestPrefab, dragonSellPrices[i]);
			gnomeNestPrefab = GnomeNestForBuying();
			// Kept among the saved prefabs so that a restored cave can make the nest again.
			savedPrefabs.Add(gnomeNestPrefab);
			guiManager.buyGnomeButton.GetComponent<BuyGnomeButton>().nestPrefab = gnomeNestPrefab;
			Buyable(prefabs.foodRackPrefab, 25);
			Buyable(prefabs.chestPrefab, 25);
			Buyable(prefabs.chefPrefab, 50);
			// The gremlin nest is the one AddGemParts put on the buy button.
			Buyable(guiManager.buyGremlinButton.GetComponent<BuyGremlinButton>().nestPrefab, 50);
			Buyable(gnomeNestPrefab, 25);

			GameObject editPanel = Obj("EditPanel", nightPanels);
			TransitionScript slide = Add<TransitionScript>(editPanel);
			// The edit panel starts hidden.
			slide.showAtStart = false;
			Slide(slide, new Vector3(12, -8, 0), new Vector3(10, -8, 0));
			Localized("Label", Button("EditButton", editPanel, Add<EditButton>(editPanel), "OnClick").gameObject, "edit");
			Localized("Label", Button("SellButton", editPanel, Add<SellButton>(editPanel), "OnClick").gameObject, "sell");

			prefabs.reallySellBoard = BuyingReallySellBoard();
		}

		// the three tabs of the buy panel: a tab button brings in its tab and refreshes its buttons; the stuff tab is
		// in at the start, so that its rack and chest buttons see their first prices when the cave places its first ones
		static void AddBuyTabs()
		{
			UIPanelManager tabs = Add<UIPanelManager>(buyPanel);
			string[] labels = { "dragonsTab", "stuffTab", "creaturesTab" };
			for (int i = 1; i <= 3; i++) {
				UIPanelBase tab = Add<UIPanelBase>(buyPanel.transform.Find("Tab" + i).gameObject);
				// Tab 2 is the stuff tab (labels[1]), the one that is in at the start.
				if (i == 2)
					tabs.initialPanel = tab;
				// The tab buttons stack at y 1, 0 and -1 for tabs 1 to 3.
				GameObject go = Obj("Tab" + i + "Button", buyPanel, -12, 2 - i, 0);
				Add<BoxCollider>(go);
				UIPanelTab button = Add<UIPanelTab>(go);
				button.panelManager = tabs;
				button.panel = tab;
				// The cast gives the nested conditional a common type.
				button.scriptWithMethodToInvoke = i == 1 ? Add<RefreshTab1>(go) : i == 2 ? (MonoBehaviour)Add<RefreshTab2>(go) : Add<RefreshTab3>(go);
				button.methodToInvoke = "OnClick";
				Localized("Label", go, labels[i - 1]);
			}
		}

		// makes a prefab something bought by a buy button, placed and moved in edit mode (where it shows its
		// edit marker) and sold for sellPrice
		static void Buyable(GameObject prefab, int sellPrice)
		{
			GameObject marker = Obj("EditMarker", prefab);
			Add<BuyableItem>(prefab);
			// The EditSwapScript is read only after BuyableItem is added. The marker, made first,
			// is its edit view.
			prefab.GetComponent<EditSwapScript>().editView = marker;
			Add<SellableItem>(prefab).price = sellPrice;
		}

		// the gnome nest and its gnome (drawn by a left and a right model), until the gnomes' part completes them
		static GameObject GnomeNestForBuying()
		{
			GameObject gnome = Prefab("Gnome");
			GameObject view = Obj("view", gnome);
			GameObject left = Obj("LeftModel", view), right = Obj("RightModel", view);
			foreach (GameObject model in new[] { left, right }) {
				Add<Animation>(model);
				Add<SkinnedMeshRenderer>(model);
			}
			Obj("BubblePoint", view);
			Add<GnomeCoordinator>(gnome);
			// The DoubleModelController is read only after GnomeCoordinator is added. Before that,
			// GetComponent would find none.
			DoubleModelController models = gnome.GetComponent<DoubleModelController>();
			models.leftModel = left;
			models.rightModel = right;

			GameObject nest = Prefab("GnomeNest");
			Obj("NestPoint", nest);
			Add<CreatureNest>(nest).creaturePrefab = gnome;
			return nest;
		}

		// "really sell?": the item's price and the OK and Cancel buttons
		static GameObject BuyingReallySellBoard()
		{
			GameObject board = Prefab("ReallySellBoard");
			Localized("Text", board, "reallySell");
			Text("@priceLabel", board);
			foreach (string name in new[] { "@OKButton", "@CancelButton" }) {
				// These buttons invoke nothing themselves; their clicks go through the
				// ObjectClickedScript.
				UIButton button = Button(name, board, null, null);
				Add<ObjectClickedScript>(button.gameObject);
				Localized("Label", button.gameObject, name == "@OKButton" ? "ok" : "cancel");
			}
			Add<ReallySellBoard>(board);
			return board;
		}
	}
}
