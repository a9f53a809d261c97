// The host's builder of the cave scenes (Cave, Cave2, Cave3, Cave4): what loading the Unity scene does
// (objects, components, inspector fields, prefabs). This file builds the core (managers, saving, clock, GUI, the
// places of the cave, the prefabs of a new game); each later part of the cave is added by its own file
// (host/Scenes/Cave*.cs) through the partial methods below, using the parts kept in the static fields.
using System.Collections.Generic;
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class CaveScene
	{
		// the parts of the cave being built, for the later files to hang their objects on
		static int chapter;
		static GameObject managers, gui, nightPanels, dayPanels, buyPanel, moneyBackground, startDay, shop, jewelery, jeweleryButton, escapeMenu;
		static GameObject cave, caveNight, racks, nests, chests, creatureNests, spawnPoints, sweepingFloor, walkingArea, debrises;
		static PrefabManager prefabs;
		static AudioManager audio;
		static GUIManager guiManager;
		static InitializationManager initialization;
		static TutorialManager tutorialManager;
		static QuestManager questManager;
		static HeroManager heroManager;
		static DailyDealManager dailyDeals;
		// the prefabs whose copies belong to the saved game (SaveGameManager.savedPrefabs); later parts add theirs.
		// A CreatureNest's creature is left out: a restored nest makes it anew (listing it would double it)
		static List<GameObject> savedPrefabs;

		static partial void AddBuyingParts();        // buy buttons' prefabs, edit and sell buttons, really-sell board
		static partial void AddDragonParts();        // dragons, food, eggs, the chef
		static partial void AddGemParts();           // gems, chest progress, gremlins
		static partial void AddJeweleryParts();      // the jewellery table, products, daily deals
		static partial void AddHeroParts();          // heroes, way points, trolls, essences
		static partial void AddDebrisParts();        // debris, gnomes, treasures
		static partial void AddShopParts();          // shop upgrades, achievements display
		static partial void AddQuestParts();         // quests, rewards, the magic jewel
		static partial void AddTutorialParts();      // tutorials, the skip board
		static partial void AddEscapeMenuParts();    // escape menu, pause, music
		static partial void AddCheatParts();         // cheats

		public static void Build(int chapter)
		{
			// Every later step reads chapter, which must be 1 to 4, so it is set first. Outside
			// that range, chapterRewards[chapter - 1] is out of bounds.
			CaveScene.chapter = chapter;
			// The fields are static, so each build needs a fresh list. Otherwise a second Build
			// would carry the previous chapter's prefabs into this save.
			savedPrefabs = new List<GameObject>();
			SaveGameManager saving = AddSaving();
			AddManagers();
			AddCameras();
			AddPlaces();
			// AddGui runs after AddManagers because it fills guiManager. AddTutorial runs after
			// both, since it needs gui and tutorialManager.
			AddGui();
			AddPrefabs();
			AddTutorial();
			Add<SaveLoadXML>(Obj("SaveLoadXML"));

			AddGemParts();        // before the dragons, who make its gems
			AddDragonParts();     // before buying, which makes the dragons' nests and the chef buyable
			AddBuyingParts();
			AddJeweleryParts();
			AddHeroParts();
			AddDebrisParts();
			AddShopParts();
			AddQuestParts();
			AddTutorialParts();
			AddEscapeMenuParts();
			AddCheatParts();
			// The list is copied only after every part has added its prefabs, so a prefab added
			// after this line is not saved.
			saving.savedPrefabs = savedPrefabs.ToArray();
		}

		// first in the scene, so that a saved game is restored before the other scripts start
		static SaveGameManager AddSaving()
		{
			ProfileData<SaveDataContainer>("SaveDataContainer");
			ProfileData<AchievementManager>("AchievementManager");
			GameObject saveGame = Obj("SaveGameManager");
			Add<SaveGameMaster>(saveGame);
			return Add<SaveGameManager>(saveGame);
		}

		static void AddManagers()
		{
			managers = Obj("Managers");
			Add<Managers>(managers);
			Add<CaveGameState>(managers);
			Add<JeweleryGameState>(managers);
			// These three are looked up rather than added. If the object lacks one, its field
			// stays null and the first member access on it throws.
			prefabs = managers.GetComponent<PrefabManager>();
			guiManager = managers.GetComponent<GUIManager>();
			audio = managers.GetComponent<AudioManager>();
			AddSounds(Obj("Audio", managers));

			initialization = Add<InitializationManager>(Obj("InitializationManager"));
			CaveGameManager caveGame = Add<CaveGameManager>(Obj("CaveGameManager"));
			caveGame.thisCaveIndex = chapter;
			// The next index is capped at 4, so chapter 4 points back to 4 and is marked
			// lastChapter.
			caveGame.nextCaveIndex = Mathf.Min(chapter + 1, 4);
			caveGame.nextSceneName = "Map";
			caveGame.lastChapter = chapter == 4;

			questManager = Add<QuestManager>(Obj("QuestManager"));
			// The array starts empty rather than null until AddQuestParts sets the chapter's
			// quests.
			questManager.quests = new AbstractQuest[0];
			tutorialManager = Add<TutorialManager>(Obj("TutorialManager"));
			Add<HeroEssenceManager>(Obj("HeroEssenceManager"));
			heroManager = Add<HeroManager>(Obj("HeroManager"));
			heroManager.heroesNumberMin = heroManager.heroesNumberMax = 0; // no heroes until their part sets the numbers
			escapeMenu = Obj("EscapeMenu");
			Add<EscapeMenuScript>(escapeMenu); // updated before EditManager, so that Escape in edit mode only leaves it
			Add<EditManager>(Obj("EditManager"));
			Add<BuyingManager>(Obj("BuyingManager"));
			Add<SellingManager>(Obj("SellingManager"));
			dailyDeals = Add<DailyDealManager>(Obj("DailyDealManager"));
			// The array starts empty rather than null until AddDailyDeals fills it.
			dailyDeals.chapterDailyDeals = new AbstractDailyDeal[0];
			Add<DragonManager>(Obj("DragonManager"));
			Add<CreatureManager>(Obj("CreatureManager"));
			Add<ChestManager>(Obj("ChestManager"));
			Add<CaveJewelerySwapManager>(Obj("CaveJewelerySwapManager"));
		}

		static void AddSounds(GameObject parent)
		{
			audio.buttonClick = Sound("ButtonClick", parent, 0.2f);
			audio.buttonHover = Sound("ButtonHover", parent, 0.2f);
			audio.cash = Sound("Cash", parent);
			audio.deny = Sound("Deny", parent);
			audio.showBoard = Sound("ShowBoard", parent);
			audio.fire = Sound("Fire", parent);
			audio.heroWave = Sound("HeroWave", parent, 2f);
			audio.food = Sound("Food", parent);
			audio.questDone = Sound("QuestDone", parent, 2f);
			// There are two gem-gathered sounds to choose from.
			audio.gemGathered = new AudioSource[] { Sound("GemGathered1", parent), Sound("GemGathered2", parent) };
			audio.dayFinishes = Sound("DayFinishes", parent, 4.5f);
			audio.nightFall = Sound("NightFall", parent, 3f);
			audio.sunrise = Sound("Sunrise", parent, 3f);
			audio.lightning = Sound("Lightning", parent);
			audio.productSold = Sound("ProductSold", parent);
			audio.gemInserted = Sound("GemInserted", parent);
			audio.gemBack = Sound("GemBack", parent);
			audio.essenceTaken = Sound("EssenceTaken", parent);
			audio.dugh = Sound("Dugh", parent);
			audio.music = Sound("Music", parent);
			// One track per chapter, named by the chapter's number.
			audio.musics = new AudioClip[] { Clip("CaveMusic" + chapter, 120f) };
		}

		static void AddCameras()
		{
			Add<Camera>(Obj("NightCamera"));
			GameObject caveCamera = Obj("CaveCamera", null, 0, 20, -20);
			caveCamera.tag = "MainCamera";
			Add<Camera>(caveCamera);
			Add<Camera>(Obj("GUICamera"));
			// The jewellery camera sits at x 100 like the Jewelery object, and stays off until the
			// swap to the table.
			Add<Camera>(Obj("JeweleryCamera", null, 100, 0, 0)).enabled = false;
		}

		// the cave floor is the x-z plane
		static void AddPlaces()
		{
			cave = Obj("Cave");
			Add<MeshRenderer>(cave);
			caveNight = Obj("CaveNight");
			Add<MeshRenderer>(caveNight);
			racks = Obj("Racks");
			nests = Obj("Nests");
			chests = Obj("Chests");
			creatureNests = Obj("CreatureNests");
			spawnPoints = Obj("SpawnPoints");
			sweepingFloor = Obj("SweepingFloor");
			Add<SweepingFloorScript>(sweepingFloor);
			walkingArea = Obj("DragonWalkingArea", null, 0, 0, -5);
			Area area = Add<Area>(walkingArea);
			// The second axis runs along z, so the walking area spans 24 by 16 units of floor.
			area.axisV = new Vector3(0, 0, 1);
			area.sizeU = 24;
			area.sizeV = 16;
			debrises = Obj("@debrises");
			Add<BoxCollider>(Obj("EditPlane")).size = new Vector3(0.001f, 0.001f, 0.001f);
			Obj("@EditBorders");

			// The table sits at x 100, away from the cave, where the JeweleryCamera looks.
			// AddJeweleryParts finds ProductHandler, @MoneyLabelJewelery, @JeweleryGems and
			// ChestJewelery here by these names.
			jewelery = Obj("Jewelery", null, 100, 0, 0);
			Obj("ProductHandler", jewelery);
			Add<MoneyLabelScript>(Text("@MoneyLabelJewelery", jewelery).gameObject);
			Obj("@JeweleryGems", jewelery);
			GameObject jeweleryChest = Obj("ChestJewelery", jewelery);
			Add<BoxCollider>(jeweleryChest);
			Add<Area>(jeweleryChest);
			// This flag marks the table's chest apart from the cave's chests made from the Chest
			// prefab.
			Add<Chest>(jeweleryChest).jeweleryChest = true;

			shop = Obj("Shop");
			shop.tag = "Shop";
			Add<TransitionScript>(shop).showAtStart = false;
			Shop shopScript = Add<Shop>(shop);
			shopScript.essenceLabel = Text("EssenceLabel", shop);
			shopScript.chef2 = Obj("Chef2", shop);
			shopScript.chef3 = Obj("Chef3", shop);
			shopScript.chest2 = Obj("Chest2", shop);
			shopScript.chest3 = Obj("Chest3", shop);
			shopScript.food2 = Obj("Food2", shop);
			shopScript.food3 = Obj("Food3", shop);
			shopScript.gnome2 = Obj("Gnome2", shop);
			shopScript.gnome3 = Obj("Gnome3", shop);
			shopScript.gremlin2 = Obj("Gremlin2", shop);
			shopScript.gremlin3 = Obj("Gremlin3", shop);
			shopScript.troll2 = Obj("Troll2", shop);
			shopScript.troll3 = Obj("Troll3", shop);
		}

		static void AddGui()
		{
			gui = Obj("GUI");
			nightPanels = Obj("NightPanels", gui);
			Add<TransitionScriptParent>(nightPanels);
			dayPanels = Obj("DayPanels", gui);
			AddBuyPanel();

			moneyBackground = Obj("@MoneyBackground", gui, 0, 9, 0);
			TransitionAction slide = Add<TransitionAction>(moneyBackground);
			slide.endPositionOn = new Vector3(0, 9, 0);
			// The money background is on at y 9 and off at y 11.
			slide.endPositionOff = new Vector3(0, 11, 0);
			Add<MoneyLabelScript>(Text("MoneyLabel", moneyBackground).gameObject);
			Add<PopulationLabelScript>(Text("PopulationLabel", gui).gameObject);
			GameObject dayCounter = Text("DayCounter", gui).gameObject;
			dayCounter.tag = "DayCounter";
			Add<DayCounterScript>(dayCounter);

			GameObject clock = Obj("Clock", gui);
			Add<Clock>(clock);
			Obj("ClockHandPivot", clock);

			startDay = Obj("@StartDay", gui);
			StartDayButton startDayButton = Add<StartDayButton>(startDay);
			Add<BoxCollider>(startDay);
			UIButton button = Add<UIButton>(startDay);
			button.scriptWithMethodToInvoke = startDayButton;
			button.methodToInvoke = "OnClick";
			Localized("Label", startDay, "startDay");
			startDayButton.lowFoodWarning = Board("LowFoodWarning", "board", "lowFoodWarning");

			GameObject fader = Obj("NightFader", gui);
			Add<MeshRenderer>(fader);
			Add<Animation>(fader);
			Obj("@FillRacks", gui);
			Obj("@ChestProgresses", gui);
			guiManager.shopButton = Obj("ShopButton", gui);
			guiManager.shopButton.active = false;
			jeweleryButton = Obj("JeweleryButton", gui);
			// Its UIButton gets its target and method in AddJeweleryParts.
			jeweleryButton.tag = "JeweleryButton";
			Add<BoxCollider>(jeweleryButton);
			Add<UIButton>(jeweleryButton);
			// AddMagicJewel finds this object by its name.
			Obj("@MagicJewel", gui);
		}

		// the buy tabs: the buttons that GUIManager enables by what is unlocked; each shows its price
		static void AddBuyPanel()
		{
			buyPanel = Obj("BuyPanel", nightPanels);
			TransitionScript slide = Add<TransitionScript>(buyPanel);
			slide.showAtStart = false;
			Slide(slide, new Vector3(0, -12, 0), new Vector3(0, -8, 0));
			guiManager.editHidingPanel = Add<EditHidingPanelScript>(buyPanel);
			// Reward picks a new item's tab by these names: dragons in Tab1, rack, chest and chef
			// in Tab2, and troll, gremlin and gnome in Tab3.
			GameObject tab1 = Obj("Tab1", buyPanel), tab2 = Obj("Tab2", buyPanel), tab3 = Obj("Tab3", buyPanel);
			BuyDragonButton dragon1 = BuyTabButton<BuyDragonButton>("BuyDragon1", tab1, out guiManager.buyDragon1Button);
			BuyDragonButton dragon2 = BuyTabButton<BuyDragonButton>("BuyDragon2", tab1, out guiManager.buyDragon2Button);
			BuyDragonButton dragon3 = BuyTabButton<BuyDragonButton>("BuyDragon3", tab1, out guiManager.buyDragon3Button);
			// Dragon prices rise by dragon: 50, 150 and 300. dragon1's order is left as the button
			// has it.
			dragon1.price = 50;
			dragon2.price = 150;
			dragon3.price = 300;
			dragon2.dragonOrder = CHAPTER_DRAGON_ORDER.SECOND;
			dragon3.dragonOrder = CHAPTER_DRAGON_ORDER.THIRD;
			// The food rack and chest prices are not set here.
			BuyTabButton<BuyFoodRackButton>("BuyFoodRack", tab2, out guiManager.buyFoodRackButton);
			BuyTabButton<BuyChestButton>("BuyChest", tab2, out guiManager.buyChestButton);
			BuyTabButton<BuyChefButton>("BuyChef", tab2, out guiManager.buyChefButton).price = 100;
			guiManager.buyChefLockedButton = Button("BuyChefLocked", tab2, null, null);
			// The locked chef button starts hidden.
			guiManager.buyChefLockedButton.gameObject.active = false;
			BuyTabButton<BuyTrollButton>("BuyTroll", tab3, out guiManager.buyTrollButton).price = 100;
			BuyTabButton<BuyGremlinButton>("BuyGremlin", tab3, out guiManager.buyGremlinButton).price = 100;
			BuyTabButton<BuyGnomeButton>("BuyGnome", tab3, out guiManager.buyGnomeButton).price = 50;
		}

		// a buy button of a tab, with its price text
		static T BuyTabButton<T>(string name, GameObject tab, out UIButton button) where T : BuyButton
		{
			// The buy script goes on the button's own object, so the button's target is set only
			// after both exist.
			button = Button(name, tab, null, "OnClick");
			T buy = Add<T>(button.gameObject);
			button.scriptWithMethodToInvoke = buy;
			Text("Price", button.gameObject);
			return buy;
		}

		// a board prefab: root/board with its text and the OK and Cancel buttons that ObjectClickedScript reports
		static GameObject Board(string name, string boardName, string textKey)
		{
			GameObject root = Prefab(name);
			GameObject board = Obj(boardName, root, 0, 0, -3);
			Localized("Text", board, textKey);
			foreach (string buttonName in new[] { "OKButton", "CancelButton" }) {
				UIButton button = Button(buttonName, board, null, null);
				Add<ObjectClickedScript>(button.gameObject);
				Localized("Label", button.gameObject, buttonName == "OKButton" ? "ok" : "cancel");
			}
			return root;
		}

		// the prefabs that a new game and a restore use
		static void AddPrefabs()
		{
			GameObject egg = Prefab("Egg");
			EggScript eggScript = Add<EggScript>(egg);
			// One Animation serves both the poke and the hatch.
			eggScript.animPokeEgg = eggScript.animHatch = Add<Animation>(egg);
			GameObject nest = Prefab("Nest1");
			Obj("NestPoint", Obj("view", nest), 0, 0.5f, 0);
			Add<NestScript>(nest).eggPrefab = egg;
			prefabs.nest1Prefab = nest;

			prefabs.foodPrefabLvl1 = Food("Food1");
			prefabs.foodPrefabLvl2 = Food("Food2");
			prefabs.foodPrefabLvl3 = Food("Food3");
			GameObject rack = Prefab("FoodRack");
			Obj("FoodPoint", rack, 0, 1, 0);
			Add<BoxCollider>(rack);
			Add<FoodRack>(rack);
			prefabs.foodRackPrefab = rack;

			GameObject chest = Prefab("Chest");
			Add<BoxCollider>(chest);
			Chest chestScript = Add<Chest>(chest);
			chestScript.chestLvl1 = Obj("ChestLvl1", chest);
			chestScript.chestLvl2 = Obj("ChestLvl2", chest);
			chestScript.chestLvl3 = Obj("ChestLvl3", chest);
			prefabs.chestPrefab = chest;
			// Copies of the nest, rack and chest are saved; the egg and food prefabs are not
			// listed here.
			savedPrefabs.AddRange(new[] { nest, rack, chest });

			GameObject fill = Prefab("FillRackButton");
			Add<Animation>(fill);
			FillRackButton fillScript = Add<FillRackButton>(fill);
			Add<BoxCollider>(fill);
			UIButton fillButton = Add<UIButton>(fill);
			fillButton.scriptWithMethodToInvoke = fillScript;
			fillButton.methodToInvoke = "OnClick";
			Localized("Label", fill, "fillRack");
			prefabs.fillRackButtonPrefab = fill;

			GameObject progress = Prefab("ChestProgress");
			Add<Animation>(progress);
			Add<ProgressBarFiller>(Obj("Bar", progress));
			Text("Gems", progress);
			Add<ChestProgressScript>(progress);
			prefabs.chestProgressPrefab = progress;

			prefabs.infoTextBig = ShortLived("InfoTextBig", 2f, true);
			prefabs.infoTextSmall = ShortLived("InfoTextSmall", 1.5f, true);
			prefabs.GUIMarker = ShortLived("GUIMarker", 1.5f, false);
		}

		static GameObject Food(string name)
		{
			GameObject food = Prefab(name);
			Add<Animation>(food);
			Add<FoodScript>(food);
			return food;
		}

		// an object that goes away by itself after its time (an info text, a marker)
		static GameObject ShortLived(string name, float seconds, bool withText)
		{
			GameObject go = Prefab(name);
			if (withText)
				Text("Text", go);
			Add<OnStartTrigger>(go);
			// The object is gone after the given seconds: 2 for the big info text and 1.5 for the
			// small text and the marker.
			Add<AutoDestroyAction>(go).timeBeforeDestroyMax = seconds;
			return go;
		}

		// the first info board of a new game; the tutorials' part chains the rest to it
		static void AddTutorial()
		{
			GameObject board = Obj("InitialBoard", gui, 0, 0, -3);
			Localized("Text", board, "tutorialWelcome");
			UIButton ok = Button("OKButton", board, null, null);
			Add<ObjectClickedScript>(ok.gameObject);
			Localized("Label", ok.gameObject, "ok");
			tutorialManager.initialBoard = Add<InfoTutorial>(board);
			// The board is inactive at build time; tutorialManager holds it through initialBoard.
			board.active = false;
		}
	}
}
