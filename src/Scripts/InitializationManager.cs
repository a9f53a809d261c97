/*
 * Sets up the cave once the save manager reports that loading is done. For a new game, it creates
 * the first nest, a full food rack and a chest at configurable positions, applies the unlock
 * flags, starts the tutorial and first quest, and begins the night. For a restored game, it asks
 * each manager to restore its state, marks the tutorial as skipped, refreshes the shop and GUI,
 * and also begins the night.
 */
using System.Collections;
using UnityEngine;

public class InitializationManager : MonoBehaviour
{
    public Vector3 initialNestPosition = new Vector3(0f, 0f, -4f);
    public Vector3 initialRackPosition = new Vector3(-10f, 0f, -12f);
    public Vector3 initialChestPosition = new Vector3(8f, 0f, 2f);

    /// <summary>
    /// These are the starting unlocks for a new game; stuffEnabled covers the chest, chef and food
    /// rack together.
    /// </summary>
    public bool stuffEnabled = true;
    public bool trollEnabled = true;
    public bool gnomeEnabled = true;
    public bool gremlinEnabled = true;
    public bool shopEnabled = true;
    
    void Start()
    {
        SaveGameManager.instance.CallWhenDoneLoading(LoadingDone);
    }

    private void LoadingDone()
    {
        StartCoroutine(LoadingDoneCoroutine());
    }

    private IEnumerator LoadingDoneCoroutine()
    {
        // Waits one frame after the loading callback before choosing the new-game or restored
        // path.
        yield return 0;

        if (SaveGameManager.instance.RestoredGame)
        {
            RestoredInitialization();
        }
        else
        {
            NotRestoredInitialization();
        }
    }

    private void NotRestoredInitialization()
    {
        GameObject nest = (GameObject)Instantiate(Managers.Prefabs.nest1Prefab);
        nest.transform.parent = Managers.Objects.Nests.transform;
        nest.transform.localPosition = initialNestPosition;
        Managers.Player.TriggerPopulationChanged();

        GameObject foodRack = (GameObject)Instantiate(Managers.Prefabs.foodRackPrefab);
        foodRack.transform.parent = Managers.Objects.Racks.transform;
        foodRack.transform.localPosition = initialRackPosition;
        Managers.Food.RegisterFoodRack(foodRack);
        // The rack is registered with the food manager before it is filled.
        foodRack.GetComponent<FoodRack>().FillRackFull();

        GameObject chest = (GameObject)Instantiate(Managers.Prefabs.chestPrefab);
        chest.transform.parent = Managers.Objects.ChestManager.Chests.transform;
        chest.transform.localPosition = initialChestPosition;
        Managers.Objects.ChestManager.RegisterCaveChest(chest);

        Managers.Player.ChestEnabled = stuffEnabled;
        Managers.Player.ChefEnabled = stuffEnabled;
        Managers.Player.FoodRackEnabled = stuffEnabled;
        Managers.Player.TrollEnabled = trollEnabled;
        Managers.Player.GnomeEnabled = gnomeEnabled;
        Managers.Player.GremlinEnabled = gremlinEnabled;
        Managers.Player.ShopEnabled = shopEnabled;

        Managers.Objects.TutorialManager.StartTutorial();

        Managers.Objects.Shop.Refresh();

        Managers.Objects.CaveGameManager.StartNight();
        Managers.Objects.QuestManager.StartNextQuest();
    }

    private void RestoredInitialization()
    {
        Managers.Objects.DragonManager.Restore();
        Managers.Food.Restore();
        Managers.Objects.ChestManager.Restore();

        if (Managers.Objects.Chef != null)
        {
            Managers.Objects.Chef.Restore();
        }
        
        Managers.Objects.QuestManager.RestoreQuest();

        Managers.Objects.TutorialManager.Skipped = true;

        PlayerManager player = Managers.Player;
        // Assigns Money to itself so that the setter runs with the loaded value.
        player.Money = player.Money;

        // When the save marks this cave as being in day, the day counter is lowered by one;
        // GUIManager.DayStarted raises it by one on every day start.
        if (SaveDataContainer.Instance.IsDayInCave(Managers.Objects.CaveGameManager.thisCaveIndex))
        {
            Managers.Objects.DayCounter.Day--;
        }

        // Each debris object reloads its own removal status.
        Debris[] debrises = Managers.Objects.Debrises.GetComponentsInChildren<Debris>();
        foreach (Debris debris in debrises)
        {
            debris.RestoreRemovalStatus();
        }
        
        Managers.Objects.CreatureManager.CheckGnomes();
        Managers.Objects.Shop.Refresh();
        Managers.Player.TriggerPopulationChanged();
        Managers.Gui.Restore();
        // Starting the night comes last on both paths, after the shop and GUI have been refreshed.
        Managers.Objects.CaveGameManager.StartNight();
    }
}
