/*
 * Handles the money side of placing a shop item through edit-mode messages. On EditingExited while
 * buying, it ends buying mode, deducts Price, plays the cash sound, sends ItemBought and shows a
 * floating "-$price" text. On EditingCancelled while buying, it sends ItemBuyingCancelled, tells
 * both edit scripts to clean up and destroys the object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(PositionEditableScript))]
[RequireComponent(typeof(EditSwapScript))]
public class BuyableItem : MonoBehaviour {
	
	private int price;
	public int Price {
		get { return price; }
		set { price = value; }
	}
	
	public bool isBuying = false;
	public bool IsBuying {
		get { return isBuying; }
		set { isBuying = value; }
	}
	
	public Color moneyColor = new Color(1f, 0.72156864f, 0f); // #ffb800
	
	void EditingEntered() {
		
	}
	
	void EditingExited() {
		if (IsBuying) {
			Managers.Objects.BuyingManager.ExitBuyingModeItemBought();
			Managers.Player.Money -= Price;
			Managers.Audio.Cash.Play();
			
			SendMessage("ItemBought", SendMessageOptions.DontRequireReceiver);
			
			GameObject infoText = (GameObject)Instantiate(Managers.Prefabs.infoTextBig);
			infoText.transform.parent = Managers.Objects.Gui.transform;
			Vector3 pos = transform.localPosition;
			// Maps the item's x to GUI x and its z to GUI y, scaled by a third and raised by 2,
			// e.g. z 9 gives y 5.
			infoText.transform.localPosition = new Vector3(pos.x, pos.z/3 + 2, 0);
			infoText.GetComponentInChildren<SpriteText>().Text = "-$" + Price.ToString();
			infoText.GetComponentInChildren<SpriteText>().renderer.material.color = moneyColor;
		}
	}
	
	void EditingCancelled() {
		if (IsBuying) {
			SendMessage("ItemBuyingCancelled", SendMessageOptions.DontRequireReceiver);
			gameObject.GetComponent<PositionEditableScript>().OnDestroyMe();
			gameObject.GetComponent<EditSwapScript>().OnDestroyMe();
			
			StartCoroutine(DestroyMe());
		}
	}
	
	private IEnumerator DestroyMe () {
		// Waits one frame, so the object is destroyed after the current messages and calls finish.
		yield return 0;
		Destroy(gameObject);
	}
	
}
