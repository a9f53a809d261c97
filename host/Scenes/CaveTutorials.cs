// The host's builder of the cave's tutorials: the skip board that the info boards' skip button asks the
// TutorialManager for, the info boards chained after the first one, the buy-dragon arrow with the buy panel's dragon tab
// that it brings in, the chef's, essences' and gems' arrows, and the Pauser that stops the game for the first essence.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class CaveScene
	{
		static partial void AddTutorialParts()
		{
			tutorialManager.skipTutorialBoard = Board("SkipTutorial", "SkipTutorialBoard", "skipTutorial");
			InfoTutorial welcome = tutorialManager.initialBoard;
			// The first board gets only a skip button here; the jewelery board comes after it.
			SkipButton(welcome.gameObject);
			welcome.next = InfoBoard("JeweleryBoard", "tutorialJewelery");

			GameObject tutorials = tutorialManager.gameObject;
			UIButton dragonButton = guiManager.buyDragon1Button;
			GameObject buyDragon = Obj("BuyDragonTutorial", tutorials);
			// Puts the tutorial 1.5 units above the buy-dragon button.
			buyDragon.transform.position = dragonButton.transform.position + new Vector3(0, 1.5f, 0);
			BuyDragonTutorial buyDragonScript = Add<BuyDragonTutorial>(buyDragon);
			// With no text key, the arrow carries no text.
			buyDragonScript.arrowPrefab = Arrow("Arrow", null);
			buyDragonScript.panelManager = buyPanel.GetComponent<UIPanelManager>();
			// The button's parent must hold the UIPanelBase of the dragon tab, which is the panel
			// the tutorial brings in.
			buyDragonScript.panelWithDragon = dragonButton.transform.parent.GetComponent<UIPanelBase>();
			buyDragonScript.dragonBuyButton = dragonButton;
			buyDragonScript.next = InfoBoard("PlaceNestBoard", "tutorialPlaceNest");

			ChefTutorial chef = Add<ChefTutorial>(Obj("ChefTutorial", tutorials));
			chef.chefArrowPrefab = Arrow("ChefArrow", "tutorialChef");
			chef.arrowOffset = new Vector3(0, 3, 0);

			GameObject essences = Obj("CollectEssenceTutorial", tutorials);
			// The Pauser is a child of the essence tutorial's object.
			Add<Pauser>(Obj("Pauser", essences));
			CollectEssenceTutorial essence = Add<CollectEssenceTutorial>(essences);
			essence.arrowTextPrefab = Arrow("EssenceArrow", "tutorialEssence");
			essence.arrowOffset = new Vector3(0, 1.5f, 0);
			essence.arrowScale = Vector3.one;

			CollectGemTutorial gem = Add<CollectGemTutorial>(Obj("CollectGemTutorial", tutorials));
			gem.arrowTextPrefab = Arrow("GemArrow", "tutorialGem");
			gem.arrowOffset = new Vector3(0, 1.5f, 0);
			gem.arrowScale = Vector3.one;
		}

		// an info board of the GUI, shown in its turn: its text, its OK button and the skip button
		static InfoTutorial InfoBoard(string name, string textKey)
		{
			GameObject board = Obj(name, gui, 0, 0, -3);
			Localized("Text", board, textKey);
			UIButton ok = Button("OKButton", board, null, null);
			Add<ObjectClickedScript>(ok.gameObject);
			Localized("Label", ok.gameObject, "ok");
			SkipButton(board);
			board.active = false;
			return Add<InfoTutorial>(board);
		}

		static void SkipButton(GameObject board)
		{
			// The skip button asks tutorialManager to show its skip board.
			Localized("Label", Button("SkipButton", board, tutorialManager, "ShowSkipTutorial").gameObject, "skip");
		}

		// an arrow pointing at what the tutorial shows, with its text
		static GameObject Arrow(string name, string textKey)
		{
			GameObject arrow = Prefab(name);
			Add<PackedSprite>(arrow);
			if (textKey != null)
				Localized("Text", arrow, textKey);
			return arrow;
		}
	}
}
