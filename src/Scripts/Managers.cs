/*
 * Acts as a service locator. RequireComponent makes Unity add each listed manager to the same
 * object, and Awake caches those components in static fields that the static properties expose to
 * the rest of the game.
 */
using UnityEngine;

[RequireComponent(typeof (PlayerManager))]
[RequireComponent(typeof(GUIManager))]
[RequireComponent(typeof(PrefabManager))]
[RequireComponent(typeof(FoodManager))]
[RequireComponent(typeof(ObjectManager))]
[RequireComponent(typeof(AudioManager))]
[RequireComponent(typeof(GameManager))]
public class Managers : MonoBehaviour
{
    /// <summary>
    /// These fields stay null until Awake runs; code that reads them in Start, such as GUIManager,
    /// depends on Unity calling Awake first. A second Managers in the scene would overwrite them
    /// with its own components.
    /// </summary>
    private static PlayerManager playerManager;
    private static GameManager gameManager;
    private static ObjectManager objectManager;
    private static FoodManager foodManager;
    private static PrefabManager prefabManager;
    private static GUIManager guiManager;
    private static AudioManager audioManager;

    public static PlayerManager Player
    {
        get { return playerManager; }
    }

    public static GameManager Game
    {
        get { return gameManager; }
    }

    public static ObjectManager Objects
    {
        get { return objectManager; }
    }

    public static FoodManager Food
    {
        get { return foodManager; }
    }

    public static PrefabManager Prefabs
    {
        get { return prefabManager; }
    }

    public static GUIManager Gui
    {
        get { return guiManager; }
    }

    public static AudioManager Audio
    {
        get { return audioManager; }        
    }

    void Awake()
    {
        playerManager = GetComponent<PlayerManager>();
        gameManager = GetComponent<GameManager>();
        objectManager = GetComponent<ObjectManager>();
        foodManager = GetComponent<FoodManager>();
        prefabManager = GetComponent<PrefabManager>();
        guiManager = GetComponent<GUIManager>();
        audioManager = GetComponent<AudioManager>();
    }
}
