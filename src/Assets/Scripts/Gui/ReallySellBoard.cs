/*
 * Confirmation board for selling one item: while it exists, the night GUI is disabled and the
 * selling manager's ReallySellShown flag is set. OK sells the item and Cancel only closes; both
 * destroy the board and restore the flag and the night GUI.
 */
using UnityEngine;

public class ReallySellBoard : MonoBehaviour {
	private GameObject okButton;
	private GameObject cancelButton;
	
	private SpriteText priceLabel;
	
	private SellableItem sellableItem;
	public SellableItem SellableItem {
		get { return sellableItem; }
		set { 
			sellableItem = value;
			RefreshPrice();
		}
	}
	
	void Start () {
		Managers.Gui.DisableNightGUI();
		Managers.Objects.SellingManager.ReallySellShown = true;
		
		okButton = transform.FindChild("@OKButton").gameObject;
		cancelButton = transform.FindChild("@CancelButton").gameObject;
		
		okButton.GetComponent<ObjectClickedScript>().ObjectClicked += Sell;
		cancelButton.GetComponent<ObjectClickedScript>().ObjectClicked += DontSell;

		okButton.GetComponent<UIButton>().soundOnClick = Managers.Audio.ButtonClick;
		okButton.GetComponent<UIButton>().soundOnOver = Managers.Audio.ButtonHover;
		cancelButton.GetComponent<UIButton>().soundOnClick = Managers.Audio.ButtonClick;
		cancelButton.GetComponent<UIButton>().soundOnOver = Managers.Audio.ButtonHover;
		
		priceLabel = transform.FindChild("@priceLabel").GetComponent<SpriteText>();
	}
	
	/// <summary>
	/// Destroy is deferred to the end of the frame, so the lines after it still run.
	/// </summary>
	private void Sell() {
		SellableItem.Sell();
		Destroy(gameObject);
		Managers.Gui.EnableNightGUI();
		Managers.Objects.SellingManager.ReallySellShown = false;
	}
	
	private void DontSell() {
		Destroy(gameObject);
		Managers.Gui.EnableNightGUI();
		Managers.Objects.SellingManager.ReallySellShown = false;
	}
	
	private void RefreshPrice() {
		StartCoroutine(RefreshPriceCoroutine());
	}
	
	/// <summary>
	/// Waits one frame before writing, so if the item is set right after the board is created,
	/// Start has assigned priceLabel by then.
	/// </summary>
	private System.Collections.IEnumerator RefreshPriceCoroutine() {
		yield return 0;
		priceLabel.Text = "" + SellableItem.Price;
	}
}
