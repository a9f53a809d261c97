/*
 * Applies the saved fullscreen choice. Fullscreen uses the desktop resolution; windowed uses the
 * widest near-4:3 mode, clamped by the public limits. Awake forces windowed mode, finds that mode,
 * and starts a coroutine that records the desktop resolution one frame later. ApplySettings
 * compares the current screen against these stored values, and GetInstance lazily finds the scene
 * component.
 */
using UnityEngine;
using System.Collections;

public class GraphicsSettingsNew : MonoBehaviour
{
    public int limitSquareW = 1024;
    public int limitSquareH = 768;
    
    private int actualSquareW;
    private int actualSquareH;
    
    private int desktopW;
    private int desktopH;
	
	private float epsilon = 0.05f;
    private float square = 4.0f/3.0f;

    private int maxSquareW = -1;
    private int maxSquareH = -1;

    private static GraphicsSettingsNew instance = null;
    public static GraphicsSettingsNew GetInstance()
	{
		if(instance == null)
		{
			instance = GameObject.FindObjectOfType(typeof(GraphicsSettingsNew)) as GraphicsSettingsNew;
		
			if (instance == null)
			{
				Debug.LogError("No GraphicsSettingsNew found!");
			}
		}
		return instance;
	}

    void Awake()
    {
        // Switches to windowed first; Screen.currentResolution is read a frame later by
        // SaveDesktopResolutionCoroutine.
        Screen.fullScreen = false;
        foreach (Resolution resolution in Screen.resolutions)
        {
            float ratio = (float)resolution.width / resolution.height;
            // Only modes within 0.05 of 4:3 count here; 1280x1024 (1.25) differs by 0.083 and is
            // skipped, while 1024x768 is kept.
            if(Mathf.Abs(ratio - square) < epsilon && maxSquareW < resolution.width)
            {
                maxSquareW = resolution.width;
                maxSquareH = resolution.height;
            }
        }
        
        actualSquareW = Mathf.Min(maxSquareW, limitSquareW);
        actualSquareH = Mathf.Min(maxSquareH, limitSquareH);
        SaveDesktopResolution();
    }
    
    private void SaveDesktopResolution()
    {
        StartCoroutine(SaveDesktopResolutionCoroutine());
    }
    
    private IEnumerator SaveDesktopResolutionCoroutine()
    {
        yield return 0;
        // These are filled one frame after Awake; an ApplySettings call before then would use the
        // default 0 for both.
        desktopW = Screen.currentResolution.width;
        desktopH = Screen.currentResolution.height;
    }

    public void ApplySettings()
    {
        if (Settings.Instance.Fullscreen)
        {
            ApplyFullscreenSettings();
        }
        else
        {
            ApplyWindowedSettings();
        }
    }

    private void ApplyFullscreenSettings()
    {
        // SetResolution is called only when the size or the fullscreen flag differs from the
        // desktop target.
        if (Screen.currentResolution.width != desktopW || Screen.currentResolution.height != desktopH || !Screen.fullScreen)
        {
            Screen.SetResolution(desktopW, desktopH, true);
        }
    }

    private void ApplyWindowedSettings()
    {
        if (Screen.currentResolution.width != actualSquareW || Screen.currentResolution.height != actualSquareH || Screen.fullScreen)
        {
            Screen.SetResolution(actualSquareW, actualSquareH, false);
        }
    }
}
