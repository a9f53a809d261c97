/*
 * Drives a jewel panel that opens and closes through a ManualTrigger and holds five jewel anchors.
 * Start looks up the anchors and the trigger, and points every UIButton on this object or below it
 * at Swap, so any of those buttons flips the panel. Collected jewels snap onto the anchor for
 * their part. ShowMagicJewelFinalSprite replaces the whole anchor group with one sprite. Start
 * must run before the other methods are called, since the anchors and trigger are unset until
 * then.
 */
using UnityEngine;

public class MagicJewelScript : MonoBehaviour {

	private Transform jewelPositionA;
	private Transform jewelPositionB;
	private Transform jewelPositionC;
	private Transform jewelPositionD;
	private Transform jewelPositionE;
	private ManualTrigger trigger;
	
	public enum MAGIC_JEWEL_PART {
		PART_A,
		PART_B,
		PART_C,
		PART_D,
		PART_E
	}
	
	public GameObject magicJewelFinalSpritePrefab;
	public Vector3 magicJewelFinalSpritePosition = Vector3.zero;
	public Vector3 magicJewelFinalSpriteScale = Vector3.one;
	
	/// <summary>
	/// Tracks the panel state so Show and Hide send their trigger only when the state actually
	/// changes.
	/// </summary>
	private bool shown = false;
	public bool Shown {
		get { return shown; }
	}
	
	void Start () {
		jewelPositionA = transform.FindChild("@JewelPosition/@A");
		jewelPositionB = transform.FindChild("@JewelPosition/@B");
		jewelPositionC = transform.FindChild("@JewelPosition/@C");
		jewelPositionD = transform.FindChild("@JewelPosition/@D");
		jewelPositionE = transform.FindChild("@JewelPosition/@E");
		
		trigger = GetComponent<ManualTrigger>();
		
		// Each button's method is named as a string, so renaming Swap would silently break every
		// button.
		UIButton[] buttons = GetComponentsInChildren<UIButton>();
		foreach (UIButton button in buttons) {
			button.scriptWithMethodToInvoke = this;
			button.methodToInvoke = "Swap";
		}
	}
	
	public void Show() {
		if (shown) {
			return;
		}
		
		trigger.SendTriggerOnManually();
		shown = true;
	}
	
	public void Hide() {
		if (!shown) {
			return;
		}
		
		trigger.SendTriggerOffManually();
		shown = false;		
	}
	
	public void Swap() {
		if (Shown) Hide();
		else Show();
	}
	
	/// <summary>
	/// A value outside the five named parts matches no case and leaves the jewel untouched.
	/// </summary>
	public void AcquireJewel(GameObject jewel, MAGIC_JEWEL_PART part) {
		switch(part) {
		case MAGIC_JEWEL_PART.PART_A:
			AcquireJewel(jewel, jewelPositionA);
			break;
		case MAGIC_JEWEL_PART.PART_B:
			AcquireJewel(jewel, jewelPositionB);
			break;
		case MAGIC_JEWEL_PART.PART_C:
			AcquireJewel(jewel, jewelPositionC);
			break;
		case MAGIC_JEWEL_PART.PART_D:
			AcquireJewel(jewel, jewelPositionD);
			break;
		case MAGIC_JEWEL_PART.PART_E:
			AcquireJewel(jewel, jewelPositionE);
			break;
		}
	}
	
	/// <summary>
	/// Reparents the jewel and zeroes its local position, so it sits exactly on the anchor.
	/// </summary>
	private void AcquireJewel(GameObject jewel, Transform jewelPosition) {
		jewel.transform.parent = jewelPosition;
		jewel.transform.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Unlike AcquireJewel, an unknown part falls back to anchor A instead of doing nothing.
	/// </summary>
	public Transform GetJewelPosition(MAGIC_JEWEL_PART part) {
		switch (part) {
		case MAGIC_JEWEL_PART.PART_A:
			return jewelPositionA;
		case MAGIC_JEWEL_PART.PART_B:
			return jewelPositionB;
		case MAGIC_JEWEL_PART.PART_C:
			return jewelPositionC;
		case MAGIC_JEWEL_PART.PART_D:
			return jewelPositionD;
		case MAGIC_JEWEL_PART.PART_E:
			return jewelPositionE;
		default:
			return jewelPositionA;
		}
	}
	
	/// <summary>
	/// Destroys the anchor group first, which takes any jewels parented there with it, then places
	/// the prefab under this object at the configured local position and scale.
	/// </summary>
	public GameObject ShowMagicJewelFinalSprite() {
		ClearAllParts();
		
		GameObject sprite = (GameObject)Instantiate(magicJewelFinalSpritePrefab);
		sprite.transform.parent = transform;
		sprite.transform.localPosition = magicJewelFinalSpritePosition;
		sprite.transform.localScale = magicJewelFinalSpriteScale;
		return sprite;
	}
	
	private void ClearAllParts() {
		Destroy(transform.FindChild("@JewelPosition").gameObject);
	}
}
