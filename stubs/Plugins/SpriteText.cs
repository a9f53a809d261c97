// Replaces EZ GUI / SpriteManager 2's SpriteText: a text label. No glyphs are drawn; it keeps the text it shows.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SpriteText : MonoBehaviour
{
	public string text = "";

	public string Text {
		get { return text; }
		set { text = value ?? ""; }
	}

	public void Delete()
	{
		Destroy(gameObject);
	}
}
