/*
 * Gives other code one place to reach scene objects, cameras and manager singletons, each through
 * a getter that looks its target up on first use and caches it in a private field. Scene objects
 * are found by name or hierarchy path with GameObject.Find, by tag, or by type, and managers come
 * from their own GetInstance. A lookup that yields null leaves the field null, so the search runs
 * again on the next access. Clear drops every cached reference so that all getters resolve afresh
 * on their next call.
 */
using UnityEngine;

public class ObjectManager : MonoBehaviour
{
	/// <summary>
	/// Cache for ProductHandler. Unity's overloaded null check also treats a destroyed GameObject
	/// as null, so a cached object that has been destroyed is looked up again rather than returned.
	/// </summary>
	GameObject productHandler;
	public GameObject ProductHandler {
		get {
			if (productHandler == null) {
				// GameObject.Find matches only active objects, so while the target is inactive
				// this returns null and every later access searches the scene again.
				productHandler = GameObject.Find("ProductHandler");
			}
			return productHandler;
		}
	}
	
	GameObject moneyLabelJewelery;
	public GameObject MoneyLabelJewelery {
		get {
			if (moneyLabelJewelery == null) {
				moneyLabelJewelery = GameObject.Find("@MoneyLabelJewelery");
			}
			return moneyLabelJewelery;
		}
	}
	
	GameObject jeweleryGems;
	public GameObject JeweleryGems {
		get {
			if (jeweleryGems == null) {
				jeweleryGems = GameObject.Find("@JeweleryGems");
			}
			return jeweleryGems;
		}
	}
	
	GameObject magicJewel;
	public GameObject MagicJewel {
		get {
			if (magicJewel == null) {
				// A name containing '/' is treated by GameObject.Find as a hierarchy path, so this
				// matches an @MagicJewel object under an object named GUI, not one placed
				// elsewhere.
				magicJewel = GameObject.Find("GUI/@MagicJewel");
			}
			return magicJewel;
		}
	}
	
	CaveGameManager caveGameManager;
	public CaveGameManager CaveGameManager {
		get {
			if (caveGameManager == null) {
				// global:: binds the call to the CaveGameManager type rather than to this
				// same-named property; the other manager getters whose property shares its type's
				// name use the same qualifier.
				caveGameManager = global::CaveGameManager.GetInstance();
			}
			return caveGameManager;
		}
	}
	
	CaveJewelerySwapManager caveJewelerySwapManager;
	public CaveJewelerySwapManager CaveJewelerySwapManager {
		get {
			if (caveJewelerySwapManager == null) {
				caveJewelerySwapManager = global::CaveJewelerySwapManager.GetInstance();
			}
			return caveJewelerySwapManager;
		}
	}

	EditManager editManager;
	public EditManager EditManager {
		get {
			if (editManager == null) {
				editManager = global::EditManager.GetInstance();
			}
			return editManager;
		}
	}
	
	BuyingManager buyingManager;
	public BuyingManager BuyingManager {
		get {
			if (buyingManager == null) {
				buyingManager = global::BuyingManager.GetInstance();
			}
			return buyingManager;
		}
	}
	
	SellingManager sellingManager;
	public SellingManager SellingManager {
		get {
			if (sellingManager == null) {
				sellingManager = global::SellingManager.GetInstance();
			}
			return sellingManager;
		}
	}
	
	QuestManager questManager;
	public QuestManager QuestManager {
		get {
			if(questManager == null) {
				questManager = global::QuestManager.GetInstance();
			}
			return questManager;
		}
	}
	
	TutorialManager tutorialManager;
	public TutorialManager TutorialManager {
		get {
			if(tutorialManager == null) {
				tutorialManager = global::TutorialManager.GetInstance();
			}
			return tutorialManager;
		}
	}
	
	AchievementManager achievementManager;
	/// <summary>
	/// Exposed under the name Achievements rather than the type name, so the GetInstance call below
	/// needs no global:: qualifier.
	/// </summary>
	public AchievementManager Achievements {
		get {
			if(achievementManager == null) {
				achievementManager = AchievementManager.GetInstance();
			}
			return achievementManager;
		}
	}
	
	HeroEssenceManager heroEssenceManager;
	public HeroEssenceManager HeroEssenceManager {
		get {
			if (heroEssenceManager == null) {
				heroEssenceManager = global::HeroEssenceManager.GetInstance();
			}
			return heroEssenceManager;
		}
	}

	DragonManager dragonManager;
	public DragonManager DragonManager {
		get {
			if (dragonManager == null) {
				dragonManager = global::DragonManager.GetInstance();
			}
			return dragonManager;
		}
	}

	CreatureManager creatureManager;
	public CreatureManager CreatureManager {
		get {
			if (creatureManager == null) {
				creatureManager = global::CreatureManager.GetInstance();
			}
			return creatureManager;
		}
	}
	
	HeroManager heroManager;
	public HeroManager HeroManager {
		get {
			if (heroManager == null) {
				heroManager = global::HeroManager.GetInstance();
			}
			return heroManager;
		}
	}
	
	ChestManager chestManager;
	public ChestManager ChestManager {
		get {
			if (chestManager == null) {
				chestManager = global::ChestManager.GetInstance();
			}
			return chestManager;
		}
	}
	
	GameObject nightPanels;
	public GameObject NightPanels {
		get {
			if (nightPanels == null) {
				nightPanels = GameObject.Find("NightPanels");
			}
			return nightPanels;
		}
	}
	
	GameObject dayPanels;
	public GameObject DayPanels {
		get {
			if (dayPanels == null) {
				dayPanels = GameObject.Find("DayPanels");
			}
			return dayPanels;
		}
	}

	GameObject clock;
	public GameObject Clock {
		get {
			if (clock == null) {
				clock = GameObject.Find("Clock");
			}
			return clock;
		}
	}
	
	GameObject moneyTopPanel;
	public GameObject MoneyTopPanel {
		get {
			if (moneyTopPanel == null) {
				moneyTopPanel = GameObject.Find("@MoneyBackground");
			}
			return moneyTopPanel;
		}
	}
	
	GameObject startDay;
	public GameObject StartDay {
		get {
			if (startDay == null) {
				startDay = GameObject.Find("@StartDay");
			}
			return startDay;
		}
	}

	GameObject debrises;
	public GameObject Debrises {
		get {
			if(debrises == null) {
				debrises = GameObject.Find("@debrises");
			}
			return debrises;
		}
	}
	
	GameObject nests;
	public GameObject Nests {
		get {
			if(nests == null) {
				nests = GameObject.Find("Nests");
			}
			return nests;
		}
	}

	GameObject creatureNests;
	public GameObject CreatureNests {
		get {
			if(creatureNests == null) {
				creatureNests = GameObject.Find("CreatureNests");
			}
			return creatureNests;
		}
	}

	GameObject spawnPoints;
	public GameObject SpawnPoints {
		get {
			if(spawnPoints == null) {
				spawnPoints = GameObject.Find("SpawnPoints");
			}
			return spawnPoints;
		}
	}

	GameObject escMenu;
	public GameObject EscapeMenu {
		get {
			if(escMenu == null) {
				escMenu = GameObject.Find("EscapeMenu");
			}
			return escMenu;
		}
	}

	GameObject sweepingFloor;
	public GameObject SweepingFloor {
		get {
			if(sweepingFloor == null) {
				sweepingFloor = GameObject.Find("SweepingFloor");
			}
			return sweepingFloor;
		}
	}
	
	Camera nightCamera;
	public Camera NightCamera {
		get {
			if(nightCamera == null) {
				// The object must exist and be active: if Find returns null, GetComponent throws,
				// nothing is cached, and the exception reaches the caller. The other three camera
				// getters follow the same pattern.
				nightCamera = GameObject.Find("NightCamera").GetComponent<Camera>();
			}
			return nightCamera;
		}
	}
	
	Camera caveCamera;
	public Camera CaveCamera {
		get {
			if(caveCamera == null) {
				caveCamera = GameObject.Find("CaveCamera").GetComponent<Camera>();
			}
			return caveCamera;
		}
	}
	
	Camera guiCamera;
	public Camera GUICamera {
		get {
			if(guiCamera == null) {
				guiCamera = GameObject.Find("GUICamera").GetComponent<Camera>();
			}
			return guiCamera;
		}
	}
	
	Camera jeweleryCamera;
	public Camera JeweleryCamera {
		get {
			if(jeweleryCamera == null) {
				jeweleryCamera = GameObject.Find("JeweleryCamera").GetComponent<Camera>();
			}
			return jeweleryCamera;
		}
	}

	GameObject nightFader;
	public GameObject NightFader {
		get {
			if(nightFader == null) {
				nightFader = GameObject.Find("NightFader");
			}
			return nightFader;
		}
	}

    GameObject editPlane;
    public GameObject EditPlane
    {
        get
        {
            if (editPlane == null)
            {
                editPlane = GameObject.Find("EditPlane");
            }
            return editPlane;
        }
    }

    GameObject editBorders;
    public GameObject EditBorders
    {
        get
        {
            if (editBorders == null)
            {
                editBorders = GameObject.Find("@EditBorders");
            }
            return editBorders;
        }
    }

	GameObject cave;
	public GameObject Cave {
		get {
			if(cave == null) {
				cave = GameObject.Find("Cave");
			}
			return cave;
		}
	}
	
	GameObject caveNight;
	public GameObject CaveNight {
		get {
			if(caveNight == null) {
				caveNight = GameObject.Find("CaveNight");
			}
			return caveNight;
		}
	}
	
	GameObject gui;
	public GameObject Gui {
		get {
			if(gui == null) {
				gui = GameObject.Find("GUI");
			}
			return gui;
		}
	}
	
	GameObject jewelery;
	public GameObject Jewelery {
		get {
			if(jewelery == null) {
				jewelery = GameObject.Find("Jewelery");
			}
			return jewelery;
		}
	}
	
	GameObject walkingArea;
	public GameObject WalkingArea {
		get {
			if(walkingArea == null) {
				walkingArea = GameObject.Find("DragonWalkingArea");
			}
			return walkingArea;
		}
	}
	
	GameObject racks;
	public GameObject Racks {
		get {
			if(racks == null) {
				racks = GameObject.Find("Racks");
			}
			return racks;
		}
	}
	
	GameObject fillRacks;
	public GameObject FillRacks {
		get {
			if(fillRacks == null) {
				fillRacks = GameObject.Find("@FillRacks");
			}
			return fillRacks;
		}
	}
	
	GameObject chestProgresses;
	public GameObject ChestProgresses {
		get {
			if(chestProgresses == null) {
				chestProgresses = GameObject.Find("@ChestProgresses");
			}
			return chestProgresses;
		}
	}

	ChefScript chefScript;
	public ChefScript Chef {
		get {
			if(chefScript == null) {
				// FindObjectOfType returns an active ChefScript from the loaded scenes, or null
				// when there is none, in which case the search repeats on the next read.
				chefScript = (ChefScript)FindObjectOfType(typeof(ChefScript));
			}
			return chefScript;
		}
		// Lets other code install a reference directly and skip the search; assigning null makes
		// the next read search again.
		set {
			chefScript = value;
		}
	}

	DayCounterScript dayCounter;
	public DayCounterScript DayCounter {
		get {
			if(dayCounter == null) {
				// Looked up by tag rather than by name; as with the cameras, a missing tagged
				// object makes GetComponent throw before anything is cached.
				dayCounter = GameObject.FindGameObjectWithTag("DayCounter").GetComponent<DayCounterScript>();
			}
			return dayCounter;
		}
	}
	
	GameObject jeweleryButton;
	public GameObject JeweleryButton {
		get {
			if(jeweleryButton == null) {
				// Returns the tagged GameObject itself, so unlike DayCounter and Shop a missing
				// object simply yields null.
				jeweleryButton = GameObject.FindGameObjectWithTag("JeweleryButton");
			}
			return jeweleryButton;
		}
	}

	Shop shop;
	public Shop Shop {
		get {
			if(shop == null) {
				shop = GameObject.FindGameObjectWithTag("Shop").GetComponent<Shop>();
			}
			return shop;
		}
	}

	Pauser pauser;
	public Pauser Pauser {
		get {
			// Unlike the other getters, this performs no lookup and returns the field as it
			// stands.
			return pauser;
		}
	}

	/// <summary>
	/// Nulls every cached reference so the next read of each getter repeats its lookup. This
	/// matters for the manager singletons, whose references the null check may not catch when they
	/// go stale. It also matters for a scene object replaced by a new one while the old one still
	/// exists, because the cache would otherwise keep pointing at the old object.
	/// </summary>
	public void Clear() {
		caveGameManager = null;
		caveJewelerySwapManager = null;
		editManager = null;
		buyingManager = null;
		sellingManager = null;
		dragonManager = null;
		creatureManager = null;
		heroManager = null;
		chestManager = null;
		nightPanels = null;
		dayPanels = null;
		clock = null;
		moneyTopPanel = null;
		startDay = null;
		debrises = null;
		nests = null;
		creatureNests = null;
		escMenu = null;
		sweepingFloor = null;
		nightCamera = null;
		caveCamera = null;
		guiCamera = null;
		jeweleryCamera = null;
		nightFader = null;
		cave = null;
		caveNight = null;
		gui = null;
		jewelery = null;
		moneyLabelJewelery = null;
		productHandler = null;
		walkingArea = null;
		chefScript = null;
		spawnPoints = null;
		racks = null;
		fillRacks = null;
		chestProgresses = null;
        editPlane = null;
        editBorders = null;
		questManager = null;
		tutorialManager = null;
		achievementManager = null;
		heroEssenceManager = null;
		dayCounter = null;
		jeweleryButton = null;
		jeweleryGems = null;
		magicJewel = null;
		shop = null;
		pauser = null;
	}
}
