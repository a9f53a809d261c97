using UnityEngine;

// This script is attached to a SaveSlot of the user

public class SaveSlot : MonoBehaviour
{
    // This script has two modes.
    // If there is any saved game on the slot then
    // there will be instantiated a SaveSlotOnPrefab,
    // otherwise a SaveSlotOffPrefab
    public GameObject SaveSlotOnPrefab;
    public GameObject SaveSlotOffPrefab;
    
    private GameObject saveSlot;
    
    
    // these values define what kind of game we are detecting
    public int saveSlotNumber;
    public int chapter = 1;
    
    void Start()
    {
        RefreshView();
    }
    
    public void RefreshView() {
        // Destroy the current save slot, if there is one
        if (saveSlot != null) {
            Destroy(saveSlot);
        }       
        
        // Depending on whether there is a saved game in this slot
        // instantiate two different prefab
        if (SaveGameManager.SaveGameExists(SaveGameMaster.GetActiveProfile(), 
            GameUtils.GetSaveSlot(chapter, saveSlotNumber))) 
        {            
             saveSlot = (GameObject) Instantiate(SaveSlotOnPrefab);
             saveSlot.GetComponent<ObjectClickedScript>().ObjectClicked += OnClicked;
        } else {
            saveSlot = (GameObject) Instantiate(SaveSlotOffPrefab);
            saveSlot.GetComponent<ObjectClickedScript>().ObjectClicked += OffClicked;
        }        
        
        saveSlot.GetComponent<UIButton>().soundOnClick = AudioMapManager.GetInstance().click;
        saveSlot.GetComponent<UIButton>().soundOnOver = AudioMapManager.GetInstance().hover;
        saveSlot.transform.parent = transform;
        saveSlot.transform.localPosition = Vector3.zero;
    }
    
    private void OnClicked() {
        SaveGameMaster.instance.Load(SaveGameMaster.GetActiveProfile(), GameUtils.GetSaveSlot(chapter, saveSlotNumber));
    }

    private void OffClicked() {
        Debug.Log("Off");
    }
    
    private void OnDrawGizmos() {
        Gizmos.DrawIcon(transform.position, "savePoint.png");
    }
}
