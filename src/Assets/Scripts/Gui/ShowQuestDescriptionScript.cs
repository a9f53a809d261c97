/*
 * Opens the quest description on click; OnMouseDown needs a collider, hence the required
 * BoxCollider.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ShowQuestDescriptionScript : MonoBehaviour {
	
	void OnMouseDown() {
		Managers.Objects.QuestManager.ShowQuestDescription();
	}
}
