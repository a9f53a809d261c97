/*
 * Picks fullscreen and windowed resolutions from the display's supported modes, caps them, and
 * applies one according to the saved fullscreen setting. Awake scans Screen.resolutions once and
 * sorts each mode into a wide group or a roughly 4:3 group, keeping the widest mode of each. It
 * clamps both by the public limits and then starts a coroutine that applies the settings one frame
 * later. GetInstance lazily finds the scene's component and logs an error if none exists.
 */
using UnityEngine;
using System.Collections;

public class GraphicsSetting : MonoBehaviour {

    /// <summary>
    /// Set when any supported mode is wider than 4:3 plus epsilon; it decides which pair fullscreen
    /// uses.
    /// </summary>
    private bool wide;
    public int limitWideW = 1440;
    public int limitWideH = 900;
    public int limitSquareW = 1024;
    public int limitSquareH = 768;

    private int actualWideW;
    private int actualWideH;
    private int actualSquareW;
    private int actualSquareH;

    private float epsilon = 0.05f;
    private float square = 4.0f/3.0f;

    /// <summary>
    /// -1 means no mode of that shape has been seen; if none exists the value stays -1, and
    /// Mathf.Min then yields -1.
    /// </summary>
    private int maxWideW = -1;
    private int maxWideH = -1;
    private int maxSquareW = -1;
    private int maxSquareH = -1;

    private static GraphicsSetting instance = null;
    public static GraphicsSetting GetInstance()
	{
		if(instance == null)
		{
			instance = GameObject.FindObjectOfType(typeof(GraphicsSetting)) as GraphicsSetting;
		
			if (instance == null)
			{
				Debug.LogError("No GraphicsSetting found!");
			}
		}
		return instance;
	}

    void Awake()
    {
        foreach (Resolution resolution in Screen.resolutions)
        {
            // Example: 1920x1080 gives 1.78, above 1.333+0.05, so it counts as wide; 1280x1024
            // gives 1.25 and falls into the square group, as does every mode that is not wide.
            float ratio = (float)resolution.width / resolution.height;
            if (ratio > square + epsilon)
            {
                wide = true;
                if (maxWideW < resolution.width)
                {
                    maxWideW = resolution.width;
                    maxWideH = resolution.height;
                }
            }
            else
            {
                if (maxSquareW < resolution.width)
                {
                    maxSquareW = resolution.width;
                    maxSquareH = resolution.height;
                }
            }
        }
        // Width and height are clamped separately, so the result need not be a listed mode; a
        // widest mode of 1920x1080 with limits 1440x900 gives 1440x900.
        actualWideW = Mathf.Min(maxWideW, limitWideW);
        actualWideH = Mathf.Min(maxWideH, limitWideH);
        actualSquareW = Mathf.Min(maxSquareW, limitSquareW);
        actualSquareH = Mathf.Min(maxSquareH, limitSquareH);
        StartCoroutine(ApplySettingsCoroutine());
    }

    private IEnumerator ApplySettingsCoroutine()
    {
        // Applies one frame after Awake rather than during it.
        yield return 0;
        ApplySettings();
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
        if (wide)
        {
            // SetResolution is called only when the size or the fullscreen flag differs from the
            // target.
            if (Screen.currentResolution.width != actualWideW || Screen.currentResolution.height != actualWideH || !Screen.fullScreen)
            {
                Screen.SetResolution(actualWideW, actualWideH, true);
            }
        }
        else
        {
            if (Screen.currentResolution.width != actualSquareW || Screen.currentResolution.height != actualSquareH || !Screen.fullScreen)
            {
                Screen.SetResolution(actualSquareW, actualSquareH, true);
            }
        }

    }

    private void ApplyWindowedSettings()
    {
        // Windowed mode always uses the square pair, even on a wide display.
        if (Screen.currentResolution.width != actualSquareW || Screen.currentResolution.height != actualSquareH || Screen.fullScreen)
        {
            Screen.SetResolution(actualSquareW, actualSquareH, false);
        }
    }
}
