/*
 * On click, hides the Logo transition and loads the Cave scene one second later.
 */
using UnityEngine;
using System.Collections;

public class PlayButton : MonoBehaviour
{
    public void OnClick()
    {
        GameObject.Find("Logo").GetComponent<TransitionScript>().Hide();
        StartCoroutine(LoadLevel());
    }

    private IEnumerator LoadLevel()
    {
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("Cave");
    }
}
