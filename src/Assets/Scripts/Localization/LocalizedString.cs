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
		SpriteText componentInChildren = base.GetComponentInChildren<SpriteText>();
		if (componentInChildren != null)
		{
			componentInChildren.Text = localizedString;
			return;
		}
		TextMesh componentInChildren2 = base.GetComponentInChildren<TextMesh>();
		if (componentInChildren2 != null)
		{
			componentInChildren2.text = localizedString;
			return;
		}
		Debug.LogWarning("No text component to assign localized Text!");
	}

	public string key;
}
