/*
 * Handles the cave map's button presses, either entering a chapter or resetting one for replay. A
 * GoToCave call resumes through GameUtils when the save data says the player is in that cave, and
 * otherwise loads the cave's scene by name. A replay request stores the chapter index, disables
 * the map GUI and instantiates a confirmation board. Its OK button wipes that chapter's save
 * fields and raises CaveChangedEvent, while Cancel only removes the board. The event is reached
 * through a lazily found or created singleton.
 */
using UnityEngine;

public class MapManager : MonoBehaviour
{
    // the GUIMapManager calls a OKReallyReplay prefab  
    // these variables will store the objects that was instantiated
    // and the currently selected chapter to replay
    public GameObject reallyReplayPrefab;
    private GameObject reallyReplayObject;
	/// <summary>
	/// Carries the chosen chapter from a ReplayChapterN call until OKReplay reads it; a second
	/// replay request before confirming overwrites it.
	/// </summary>
	private int chapterIndexToReplay;
	
	
	public string cave1Name = "Cave";
	public string cave2Name = "Cave2";
	public string cave3Name = "Cave3";
	public string cave4Name = "Cave4";
    
    // events
    public delegate void CaveChangedHandler(int index);
    /// <summary>
    /// Raised with the reset chapter index; each subscriber compares the index with its own chapter
    /// and ignores the others.
    /// </summary>
    public event CaveChangedHandler CaveChangedEvent;

    private static MapManager instance = null;

    public static MapManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(MapManager)) as MapManager;
                // When no MapManager exists in the scene, an empty one is created, so its prefab
                // reference is null and the cave names keep their defaults; the error is only
                // logged in the editor outside play mode.
                if (instance == null)
                {
                    if (Application.isEditor && !Application.isPlaying)
                    {
						Debug.LogError("Could not locate a MapManager object. You have to have exactly one MapManager in the scene.");
                    }
                    GameObject go = new GameObject();
                    go.name = "MapManager";
                    instance = go.AddComponent(typeof(MapManager)) as MapManager;
                }
            }

            return instance;
        }
    }


    private void GoToCave(int index)
	{        
		if (SaveDataContainer.Instance.IsInCave(index)) {
			GameUtils.LoadGameChapter(index);
		} else {
            Application.LoadLevel(GetCaveName(index));
        }
    }	
	
    // this methods are called by the cave buttons
	public void GoToCave1() {
		GoToCave(1);
	}
	
	public void GoToCave2() {
		GoToCave(2);
	}
	
	public void GoToCave3() {
		GoToCave(3);
	}
	
	public void GoToCave4() {
		GoToCave(4);
	}
	
	public void GoToLastCave() {
		GoToCave(SaveDataContainer.Instance.LastCave);		
	}
	
	/// <summary>
	/// Index 0 and any unknown index both resolve to cave1Name; for example, GoToLastCave with
	/// LastCave 0 and no saved game in cave 0 loads cave1Name.
	/// </summary>
	private string GetCaveName(int index) {
		switch (index) {
		  case 0: return cave1Name;
		  case 1: return cave1Name;
		  case 2: return cave2Name;
		  case 3: return cave3Name;
		  case 4: return cave4Name;
		 
		  default:
			Debug.LogWarning("Unknown Cave index: " + index + ". Entering Cave1.");
			return cave1Name;
		}
	}
	
	public void ReplayChapter1() {
		chapterIndexToReplay = 1;
		ShowReallyReplayBoard();
	}
	
    public void ReplayChapter2() {
		chapterIndexToReplay = 2;
		ShowReallyReplayBoard();		
	}
	
    public void ReplayChapter3() {
		chapterIndexToReplay = 3;
		ShowReallyReplayBoard();
	}
	
    public void ReplayChapter4() {
		chapterIndexToReplay = 4;
		ShowReallyReplayBoard();
	}
	
	// show OKReplayBoard
	private void ShowReallyReplayBoard() {
		GUIMapManager.Instance.DisableGUI();
		
		reallyReplayObject = (GameObject) Instantiate(reallyReplayPrefab);
		
		// The instantiated board must contain these child paths, otherwise reading gameObject from
		// the missing transform throws.
		GameObject okButton = reallyReplayObject.transform.FindChild("ReplayBoard/@OKButton").gameObject;
		okButton.GetComponent<ObjectClickedScript>().ObjectClicked += OKReplay;
		okButton.GetComponent<UIButton>().soundOnClick = AudioMapManager.GetInstance().click;
		okButton.GetComponent<UIButton>().soundOnOver = AudioMapManager.GetInstance().hover;
		
		GameObject cancelButton = reallyReplayObject.transform.FindChild("ReplayBoard/@CancelButton").gameObject;
		cancelButton.GetComponent<ObjectClickedScript>().ObjectClicked += CancelReplay;
		cancelButton.GetComponent<UIButton>().soundOnClick = AudioMapManager.GetInstance().click;
		cancelButton.GetComponent<UIButton>().soundOnOver = AudioMapManager.GetInstance().hover;
	}
	
	private void CancelReplay() {
		Destroy(reallyReplayObject);				
		GUIMapManager.Instance.EnableGUI();
	}
	
	private void OKReplay() {
		Destroy(reallyReplayObject);
		GUIMapManager.Instance.EnableGUI();
		
		ReplayChapter(chapterIndexToReplay);
	}
	
	private void ReplayChapter(int index) {        
		// All six per-cave save values are cleared before the event fires, so refreshing listeners
		// read the chapter as never started.
		SaveDataContainer.Instance.SetCaveFinished(index, false);		
		SaveDataContainer.Instance.SetDaysToFinishCave(index, 0);		
		SaveDataContainer.Instance.SetInCave(index, false);		
		SaveDataContainer.Instance.SetDaysElapsedInCave(index, 0);		
		SaveDataContainer.Instance.SetDayInCave(index, false);		
		SaveDataContainer.Instance.SetProgressInCave(index, 0);		
		
        // The null check skips the call when no listener has subscribed.
        if (CaveChangedEvent != null) {
            CaveChangedEvent(index);
        }
	}
}
