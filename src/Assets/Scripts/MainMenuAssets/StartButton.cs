/*
 * Starts play: loads the "Map" scene once the save data reports InCave1, otherwise the intro
 * cinematic scene.
 */
using UnityEngine;

public class StartButton : MonoBehaviour
{
    public void OnClick()
    {
        if (SaveDataContainer.Instance.InCave1)
        {
            LaunchMap();
        }
        else
        {
            LaunchIntro();
        }
    }
    
    private void LaunchMap()
    {
        Application.LoadLevel("Map");
    }
    
    private void LaunchIntro()
    {
        Application.LoadLevel("Cinematics_Intro");
    }
}
