using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// This script has the responsibility to display the splash images in a scene
// A SplashDisplayer alone will not work, it has to have a SplashLoader
// That collects all the splashes from the directory.

public class SplashDisplayer : MonoBehaviour
{
    // the plane on what the splashes are displayed
    public MeshRenderer meshRenderer;
    // the splashes
    private IList<Texture2D> splashes = new List<Texture2D>();
    // the currently displayed Slash index
    private int currentSplash = -1;
    // the timer for animating between the splashes
    private Timer timer;
    // the time in seconds a splash is being displayed
    public float timeForEachSplash = 3f;
    // a trigger that sends a trigger only on when the last splash was displayed
    public ManualTrigger allDisplayedTrigger;
    // true if all splashes were added with AddSplash method
    private bool allSplashesLoaded;
    
    public bool AllSplashesLoaded {
        get {
            return allSplashesLoaded;
        }
        set {
            allSplashesLoaded = value;
        }
    }
    
    void Start()
    {
        timer = new Timer();
        timer.Time = timeForEachSplash;
        timer.AutoOff = false;
        timer.TimeIsUpEvent += NextSplash;
        timer.Active = false;
    }

    void Update()
    {
        timer.Update(Time.deltaTime);
    }
    
    // called by the timer
    private void NextSplash() {
        if (HasMoreSplashes()) {
            meshRenderer.material.mainTexture = GetNextSplash();
        } else {    
            // if all available splashes are displayed but not all of them are loaded yet
            // wait until new splashes are available
            if (AllSplashesLoaded) {
                // if all the splashes are loaded and displayed
                // send the trigger and stop the timer
                timer.Active = false;
                allDisplayedTrigger.SendTriggerOnManually();
            }
        }
    }
    
    // add a Splash Image
    public void AddSplash(Texture2D splash) {
        splashes.Add(splash);
    }
    
    private bool HasMoreSplashes() {
        return currentSplash < splashes.Count - 1;
    }
    
    private Texture2D GetNextSplash() {
        currentSplash++;
        return splashes[currentSplash];
    }
    
    // call it only after the first Splash is ready
    public void StartDisplayingSplashes() {
        NextSplash();
        timer.Active = true;
    }
}
