/*
 * Waits one frame after Start, then applies GraphicsSettingsNew's settings through its scene
 * singleton.
 */
using UnityEngine;
using System.Collections;

public class GraphicsSettingsInitializer : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(InitCoroutine());
	}
	
	private IEnumerator InitCoroutine()
    {
        yield return 0;
        GraphicsSettingsNew.GetInstance().ApplySettings();
	}
}
