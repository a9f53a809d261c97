using UnityEngine;
using System.Collections;

// This script is attached to the @ReplayButton prefabs

public class ReplayChapterButton : MonoBehaviour
{    
    // the index of chapter this replay button belongs to
    public int chapterIndex;
    // the intenal uibutton
    private UIButton button;
    
	
    void Start() {
        button = GetComponentInChildren<UIButton>();
        MapManager.Instance.CaveChangedEvent += CaveChanged;
        // We have to wait when the user save data is loaded
        SaveGameManager.instance.CallWhenDoneLoading(LoadingDone);        
    }
    
    
    // When another cave was clicked on the map
    // we can not be sure that all caves are refreshed,
    // so every cave has to refresh itself if it's clicked 
    private void CaveChanged(int index) {
        if (index == chapterIndex) {
            Refresh();
        }
    }
    
    // Called when the user save data is loaded
    private void LoadingDone() {
        StartCoroutine(LoadingDoneCoroutine());
    }    
    
    
    // Wait one frame and refresh
    // In the same frame the user save data is loaded hte olvals don't work
    // probably are they recently loaded from the cache, instead of the disk.
    // If we wait one frame, the cache is already refreshed. And the values are correct.
    private IEnumerator LoadingDoneCoroutine() {
        yield return 0;
        Refresh();
    } 
    
    public void Refresh() {		
        RefreshVisibility();
    }
    
    public void RefreshVisibility() {		
		// show the buttons only if the user already played this chapter
		bool inOrPassed = SaveDataContainer.Instance.IsInCave(chapterIndex) || 
    		(SaveDataContainer.Instance.LastCave >= chapterIndex);
		
		bool finished = SaveDataContainer.Instance.CaveFinished(chapterIndex);
		
		bool show = inOrPassed && finished;
        gameObject.SetActiveRecursively(show);
	}
	
	public void SetEnabled(bool enabled) {
		button.controlIsEnabled = enabled;
	}
}
