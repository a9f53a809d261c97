using UnityEngine;
using System.IO;
using System.Collections;

// Connects to the Splashdisplayer and can be attached to a game object.
// it searches the splashes directory in the Assets folder
// and collect all acceptable images there

[RequireComponent(typeof(SplashDisplayer))]
public class SplashLoader : MonoBehaviour
{   
    // SplashDisplayer to connect these class to
    private SplashDisplayer displayer;
    
    //the path to the splashes directory 
    public string directory = "splash";

    /// <summary>
    /// Makes StartDisplayingSplashes run exactly once, either after the first image or after the
    /// loop if none loaded.
    /// </summary>
    private bool firstSplash = true;
    
    void Start()
    {
        displayer = GetComponent<SplashDisplayer>();
        LoadSplashes();
    }
    
    private void LoadSplashes() {                
        StartCoroutine(LoadSplashesCoroutine());
    }

    private IEnumerator LoadSplashesCoroutine() {
        DirectoryInfo dirInfo = new DirectoryInfo(Application.dataPath + "/" + directory);
        // Throws if the folder under Application.dataPath does not exist.
        FileInfo[] files = dirInfo.GetFiles();
        
        displayer.AllSplashesLoaded = false;
        foreach (FileInfo fileInfo in files) {                                   
            if (IsAcceptableImageFile(fileInfo)) {
                string filePath = "file://" + fileInfo.FullName;
                WWW www = new WWW(filePath);   
                // Files load one at a time, each waiting for the previous one to finish.
                yield return www;
                
                displayer.AddSplash(www.texture);
                www.Dispose();
                if (firstSplash) {
                    firstSplash = false;
                    // Display starts after the first image so it does not wait for the whole
                    // folder.
                    displayer.StartDisplayingSplashes();    
                }                                  
            }
            
        }
        displayer.AllSplashesLoaded = true;
        // With no acceptable images, display still starts, with AllSplashesLoaded already true.
        if (firstSplash) {
            displayer.StartDisplayingSplashes();
        }
    }
    
    // check the files. jpg and png are accepted, the others don't.
    private bool IsAcceptableImageFile(FileInfo fileInfo) {
        // Matching ignores case, so ".PNG" passes, but ".jpeg" does not.
        return fileInfo.Extension.ToLower().Equals(".jpg") || fileInfo.Extension.ToLower().Equals(".png");
    }   
}
