/*
 * Represents one gem type in the jewelry display. At start it pushes its price, type and itself
 * into each child sell script, writes the price label and hides its meshes. UpdateStatus checks
 * the jewelry chest for that type. The first find shows the meshes and enables the hover trigger.
 * When none remain, it turns the trigger off and deactivates it. The count is refreshed every
 * time.
 */
using UnityEngine;

public class JeweleryGemScript : MonoBehaviour {

	public GEM_TYPE gemType;
	public int price;

	private SpriteText countText;
	
	/// <summary>
	/// This flag is reset only in Start, so once a gem type has been seen its meshes stay visible
	/// even after the chest runs out of it.
	/// </summary>
	private bool gemTypePossesed;

	// Use this for initialization
	void Start () 
	{
		// Every child sell script shares this object's price and gem type and reports back through
		// Parent.
		foreach(SellGemScript script in GetComponentsInChildren<SellGemScript>()){
			script.Price = price;
			script.GemType = gemType;
			script.Parent = this;
		}
		
		transform.FindChild("@priceLabel/@price").gameObject.GetComponent<SpriteText>().Text = "" + price;
		
		countText = transform.FindChild("@count").gameObject.GetComponent<SpriteText>();
		
		gemTypePossesed = false;
		
		Hide();
	}

	public void UpdateStatus()  {
		if(Managers.Objects.ChestManager.ChestJewelery.GetComponent<Chest>().ExistsGemOfType(gemType)) {
			if(!gemTypePossesed)
			{
				Show();
				GetComponent<OnHoverTrigger>().deactivated = false;
				GetComponent<OnHoverTrigger>().SendTriggerOffManually();
				gemTypePossesed = true;
			}		
			GetComponent<OnHoverTrigger>().deactivated = false;		
		}
		else
		{
			// The trigger is switched off before it is deactivated, so a hover that is in progress
			// ends.
			GetComponent<OnHoverTrigger>().SendTriggerOffManually();
			GetComponent<OnHoverTrigger>().deactivated = true;
		}
		countText.Text = "" + Managers.Objects.ChestManager.ChestJewelery.GetComponent<Chest>().GetNumberOfGemOfType(gemType);
	}

	/// <summary>
	/// Updates every gem script under the JeweleryGems object.
	/// </summary>
	public static void UpdateJeweleryGems() {
		foreach(JeweleryGemScript gem in Managers.Objects.JeweleryGems.GetComponentsInChildren<JeweleryGemScript>()) {
			gem.UpdateStatus();
		}
	}

	void Show() {
		SetAllMeshRenderers(true);
	}
	
	void Hide() {
		SetAllMeshRenderers(false);
	}
	
	void SetAllMeshRenderers(bool activate) {
		foreach(MeshRenderer meshRenderer in GetComponentsInChildren<MeshRenderer>()) {
			meshRenderer.enabled = activate;
		}
	}
}
