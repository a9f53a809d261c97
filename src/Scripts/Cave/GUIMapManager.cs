using UnityEngine;

// This class disables the gui in map

public class GUIMapManager : MonoBehaviour
{
    public UIButton playButton;
    public UIButton backButton;
	
	public ReplayChapterButton replayChapter1;
	public ReplayChapterButton replayChapter2;
	public ReplayChapterButton replayChapter3;
	public ReplayChapterButton replayChapter4;
	// we have to disable the cave buttons manually
	// because there are some problem with the scripts
	// the hover scripts can not be (de)activated
	// The cave button disable those hover componenet as well
	public GameObject caveButton1;
	public GameObject caveButton2;
	public GameObject caveButton3;
	public GameObject caveButton4;
		
	public CaveButtons caveButtons;
	
	
    private static GUIMapManager instance = null;

    public static GUIMapManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Lazy lookup: the first access searches the scene and caches the result, so later
                // calls skip the search.
                instance = FindObjectOfType(typeof(GUIMapManager)) as GUIMapManager;
                if (instance == null)
                {
                    // hackity hack... so we can work on the map scene
                    if (Application.isEditor && !Application.isPlaying)
                    {
                        Debug.LogError("Could not locate a GUIMapManager object on map. You have to have exactly one GUIMapManager in the scene.");
                    }
                    // A manager created here has none of its button fields assigned, so EnableGUI
                    // and DisableGUI on it would throw.
                    GameObject go = new GameObject();
                    go.name = "GUIMapManager";
                    instance = go.AddComponent(typeof(GUIMapManager)) as GUIMapManager;
                }
            }

            return instance;
        }
    }
    
    
    public void EnableGUI() {
        SetEnabled(true);       
		// Cave buttons are refreshed only when the GUI is turned back on, after the triggers are
		// reactivated.
		caveButtons.RefreshCaveButtons();
    }
    
    public void DisableGUI() {
        SetEnabled(false);
    }
	
	private void SetEnabled(bool enabled) {
		playButton.controlIsEnabled = enabled;
		backButton.controlIsEnabled = enabled;
		
		replayChapter1.SetEnabled(enabled);
		replayChapter2.SetEnabled(enabled);
		replayChapter3.SetEnabled(enabled);
		replayChapter4.SetEnabled(enabled);
		
		SetEnabledCaveButton(caveButton1, enabled);
		SetEnabledCaveButton(caveButton2, enabled);
		SetEnabledCaveButton(caveButton3, enabled);
		SetEnabledCaveButton(caveButton4, enabled);
	}
	
	private void SetEnabledCaveButton(GameObject caveButton, bool enabled) {
		// Each cave button object needs both an OnClickTrigger and an OnHoverTrigger, or this
		// throws.
		caveButton.GetComponent<OnClickTrigger>().deactivated = !enabled;
		caveButton.GetComponent<OnHoverTrigger>().deactivated = !enabled;
	}
}
