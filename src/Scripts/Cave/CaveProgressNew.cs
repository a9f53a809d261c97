using UnityEngine;
using System.Collections;

public class CaveProgressNew : MonoBehaviour{
	
	// the medail object, will be hidden if the cave is not finished.
    public GameObject medail;
    // the title showing "Expert run"
    public GameObject title;
    // the text that shows the progress in numeric
    public SpriteText numericProgress;
    // the bar that shows the progress in natural
    public ProgressBarFiller progressBar;
    // the index of chapter
    public int chapterIndex = 1;
    // in how many days the chapter has to be finished to be an expert run
    public int maxDaysToExpert = 50;
    
    void Start() {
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
        RefreshProgresses();
        RefreshVisibility();
    }
    
    
    private void RefreshProgresses() {
        int daysElapsed = SaveDataContainer.Instance.DaysElapsedInCave(chapterIndex);
        float progressValue = 1.0f - ((float) daysElapsed / (float) maxDaysToExpert);
        progressBar.SetValueInstantly(1);
        progressBar.SetValueGradually(progressValue);
        numericProgress.Text =  Mathf.Clamp(maxDaysToExpert - daysElapsed, 0, maxDaysToExpert) + "/" + maxDaysToExpert;		
    }
    
    
    private void RefreshVisibility() {
        bool marked = SaveDataContainer.Instance.IsInCave(chapterIndex) || 
            (SaveDataContainer.Instance.LastCave >= chapterIndex);        
        bool finished = SaveDataContainer.Instance.CaveFinished(chapterIndex);        
        bool expert = finished && (SaveDataContainer.Instance.DaysToFinishCave(chapterIndex) <= maxDaysToExpert);
        
        bool inTime = SaveDataContainer.Instance.DaysElapsedInCave(chapterIndex) <= maxDaysToExpert;
        
        if (marked) {
            if (finished) {
                ShowExpertProgress(false);
                ShowExpertMedail(expert);
            } else {
                ShowExpertMedail(inTime);
                ShowExpertProgress(inTime);                
            }
        } else { 
            ShowExpertMedail(false);
            ShowExpertProgress(false);
        }        
    }    
    
    
    private void ShowExpertMedail(bool show) {
        medail.SetActiveRecursively(show);
    }
    
    
    private void ShowExpertProgress(bool show) {
        title.SetActiveRecursively(show);
        numericProgress.gameObject.SetActiveRecursively(show);
        this.progressBar.gameObject.SetActiveRecursively(show);
    }
}
