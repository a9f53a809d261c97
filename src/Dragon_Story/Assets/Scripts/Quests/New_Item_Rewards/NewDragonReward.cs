/*
 * Reward that enables the dragon type typeToEnabled. Its display hides the button and the item
 * arrow until the egg is cracked, then shows them again.
 */
using UnityEngine;

public class NewDragonReward : NewItemReward {
	public CHAPTER_DRAGON_ORDER typeToEnabled;

	public override GameObject GetRewardDisplay() {
		GameObject display = base.GetRewardDisplay();
		
		// The button is hidden both visually and for input, and the crack handler restores both.
		display.GetComponentInChildren<UIButton>().gameObject.GetComponent<MeshRenderer>().enabled = false;
		display.GetComponentInChildren<UIButton>().controlIsEnabled = false;
		foreach(MeshRenderer meshRenderer in display.transform.FindChild("@ItemArrow").GetComponentsInChildren<MeshRenderer>()) {
			meshRenderer.enabled = false;
		}
		display.GetComponentInChildren<EggScript>().EggCracked += delegate(EggScript e) {
			display.GetComponentInChildren<UIButton>().gameObject.GetComponent<MeshRenderer>().enabled = true;
			display.GetComponentInChildren<UIButton>().controlIsEnabled = true;
			
			Destroy(display.transform.FindChild("@CrackEggArrow").gameObject);
			// The crack-egg arrow goes at once, and the second egg is removed three seconds later.
			Destroy(display.transform.FindChild("@Egg2").gameObject, 3);
			foreach(MeshRenderer meshRenderer in display.transform.FindChild("@ItemArrow").GetComponentsInChildren<MeshRenderer>()) {
				meshRenderer.enabled = true;
			}
		};
		
		return display;
	}

	public override void ApplyReward() {
		Managers.Player.SetEnabledDragon(typeToEnabled, true);
	}
	
	public override void ApplyRewardImmediately() {
		Managers.Player.SetEnabledDragon(typeToEnabled, true);
	}
}
