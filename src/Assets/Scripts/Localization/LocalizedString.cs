/*
 * Replaces the text of a SpriteText, or failing that a TextMesh, on this object or its children
 * with the string stored under key in the Languages singleton, once at Start.
 */
using UnityEngine;

public class LocalizedString : MonoBehaviour
{
	private void Start()
	{
		string localizedString = Languages.Instance.GetLocalizedString(this.key);
		if (localizedString == null)
		{
			Debug.LogError("Can't find localized string with Key: " + this.key);
			return;
		}
		SpriteText spriteText = base.GetComponentInChildren<SpriteText>();
		if (spriteText != null)
		{
			spriteText.Text = localizedString;
			return;
		}
		TextMesh textMesh = base.GetComponentInChildren<TextMesh>();
		if (textMesh != null)
		{
			textMesh.text = localizedString;
			return;
		}
		Debug.LogWarning("No text component to assign localized Text!");
	}

	public string key;
}
