/*
 * Lets the player sell a placed object while selling mode is on. A click opens a confirmation
 * board that is bound to this item. Sell then credits the price, plays a cash sound and shows a
 * floating "+$" label. It also notifies other components and destroys the object one frame later.
 */
using UnityEngine;
using System.Collections;

public class SellableItem : MonoBehaviour {
	public int price = 0;
	public Color moneyColor = new Color(255f / 255f, 184f / 255, 0 / 255);
	
	public int Price {
		get {return price;}
		set {price = value;}
	}

	void OnMouseDown () {
		// Mouse events act only in selling mode. Outside it, a click does nothing here.
		if (Managers.Objects.SellingManager.Selling) {		
			PositionEditableScript positionEditable = GetComponent<PositionEditableScript>();
			if (positionEditable != null)
				positionEditable.OnMouseDown();

			//OnMouseDown() СРАБАТЫВАЕТ дважды, т.к. в юнити реализовано два метода: ray cast и collider. 
			//Поэтому проверяем, был ли панель с вопросом о продаже показана, и если нет, то показываем.
			if (!Managers.Objects.SellingManager.ReallySellShown)
				ShowReallySellBoard();
		}
	}
	
	public void OnMouseEnter() {
		if (Managers.Objects.SellingManager.Selling) {
			CursorManager.Instance.ShowSellCursor();
		}
	}
	
	public void OnMouseExit() {
		// The cursor resets on exit whether or not selling mode is on, so a sell cursor set on
		// enter never stays after the mouse leaves.
		CursorManager.Instance.ShowDefaultCursor();
	}

	void ShowReallySellBoard() {
		GameObject reallySellBoard = (GameObject) Instantiate(Managers.Prefabs.reallySellBoard);
		reallySellBoard.GetComponent<ReallySellBoard>().SellableItem = this;
	}
	
	public void Sell() {
		StartCoroutine(SellCoroutine());
	}
	
	IEnumerator SellCoroutine () {
		Managers.Player.Money += Price;
		Managers.Audio.Cash.Play();
		GameObject info = (GameObject) Instantiate(Managers.Prefabs.infoTextBig);
		info.transform.parent = Managers.Objects.Gui.transform;
		Vector3 local = transform.localPosition;
		// The label's height comes from the item's depth. For example, local position (6, 0, 9)
		// puts the label at (6, 9/3 + 2, 0) = (6, 5, 0) in the GUI's space.
		info.transform.localPosition = new Vector3(local.x, local.z / 3 + 2, 0);
		info.GetComponentInChildren<SpriteText>().Text = "+$" + Price;
		info.GetComponentInChildren<SpriteText>().renderer.material.color = moneyColor;
		// Any component on this object with an ItemSold method gets the call. DontRequireReceiver
		// means no error is raised when there is none.
		SendMessage("ItemSold", SendMessageOptions.DontRequireReceiver);
		
		PositionEditableScript positionEditable = GetComponent<PositionEditableScript>();
		if (positionEditable != null)
			positionEditable.OnDestroyMe();
		EditSwapScript editSwap = GetComponent<EditSwapScript>();
		if (editSwap != null)
			editSwap.OnDestroyMe();
		yield return 0;
		Destroy(gameObject);
		
		// Unity defers Destroy to the end of the frame, so this line still runs and editing mode
		// is turned off after the sale.
		Managers.Objects.EditManager.Editing = false;
	}
}
