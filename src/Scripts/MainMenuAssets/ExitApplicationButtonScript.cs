/*
 * Button handler that logs and then quits the application.
 */
using UnityEngine;

public class ExitApplicationButtonScript : MonoBehaviour
{
    public void OnClick()
    {
        Debug.Log("Quitting");
        Application.Quit();
    }
}
