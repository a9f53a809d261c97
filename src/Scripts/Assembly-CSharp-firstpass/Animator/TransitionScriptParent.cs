/*
 * Shows or hides as a group each active TransitionScript on this object and its children, looking
 * them up again on every call.
 */
using UnityEngine;

public class TransitionScriptParent : MonoBehaviour
{
	public void ShowAll()
	{
		foreach (TransitionScript transitionScript in base.GetComponentsInChildren<TransitionScript>())
		{
			transitionScript.Show();
		}
	}

	public void HideAll()
	{
		foreach (TransitionScript transitionScript in base.GetComponentsInChildren<TransitionScript>())
		{
			transitionScript.Hide();
		}
	}
}
