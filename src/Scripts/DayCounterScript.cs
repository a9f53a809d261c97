using UnityEngine;

// Counts the chapter's days (GUIManager adds one at each dawn) and shows the number on its
// SpriteText or TextMesh (on its object or a child). ObjectManager finds it by the tag "DayCounter".
// The count is the public field day, so that a saved game keeps it.
public class DayCounterScript : MonoBehaviour {
	
	public int day = 0;
	private int shownDay = -1;
	
	public int Day {
		get { return day; }
		set { day = value; }
	}
	
	void Update () {
		if (day != shownDay) {
			ShowDay();
		}
	}
	
	private void ShowDay() {
		shownDay = day;
		SpriteText spriteText = GetComponentInChildren<SpriteText>();
		if (spriteText != null) {
			spriteText.Text = "" + day;
		}
		TextMesh textMesh = GetComponentInChildren<TextMesh>();
		if (textMesh != null) {
			textMesh.text = "" + day;
		}
	}
}
