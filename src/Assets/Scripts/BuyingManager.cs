/*
 * Tracks the one BuyableItem currently being placed, through a singleton found in the scene. It
 * switches edit mode on when buying starts and off when buying ends. Buying ends through a
 * purchase, the Cancel button or edit mode exiting.
 */
using UnityEngine;

public class BuyingManager : MonoBehaviour
{
	private static BuyingManager instance = null;

	public static BuyingManager GetInstance()
	{
		if (instance == null) 
		{
			instance = FindObjectOfType(typeof (BuyingManager)) as BuyingManager;
			if (instance == null)
			{
				Debug.LogError("No BuyingManager found!");
			}
		}

		return instance;
	}

	public bool IsBuying
	{
		get
		{
			return isBuying;
		}
	}

	public BuyableItem BuyingItem
	{
		get
		{
			return buyingItem;
		}
	}

	private void Start()
	{
		Managers.Objects.EditManager.EditModeExited += CancelBuyingMode;
	}

	/// <summary>
	/// A second call while already buying is ignored, so the first item stays selected.
	/// </summary>
	public void EnterBuyingMode(BuyableItem item)
	{
		if (IsBuying)
		{
			return;
		}

		buyingItem = item;
		buyingItem.IsBuying = true;
		isBuying = true;

		Managers.Objects.EditManager.EnterEditMode();
		buyingItem.gameObject.GetComponent<PositionEditableScript>().SetToEditingMode();
	}

	public void ExitBuyingModeItemBought()
	{
		if (!IsBuying)
		{
			return;
		}

		// isBuying is cleared before ExitEditMode is called. A CancelBuyingMode call made through
		// EditModeExited at that point returns at its guard.
		isBuying = false;

		Managers.Objects.EditManager.ExitEditMode();

		buyingItem.IsBuying = false;
		buyingItem = null;
	}

	public void CancelBuyingMode()
	{
		if (!IsBuying)
		{
			return;
		}

		isBuying = false;

		Managers.Objects.EditManager.ExitEditMode();

		buyingItem.IsBuying = false;
		buyingItem = null;
	}

	public bool CanCancelBuyingMode
	{
		get
		{
			return canCancelBuyingMode;
		}
		set
		{
			canCancelBuyingMode = value;
		}
	}

	private void Update()
	{
		// Pressing Cancel is harmless when nothing is being bought, because CancelBuyingMode
		// returns early.
		if (Input.GetButtonDown("Cancel") && CanCancelBuyingMode)
		{
			CancelBuyingMode();
		}
	}

	private bool isBuying = false;
	private BuyableItem buyingItem = null;
	private bool canCancelBuyingMode = true;
}
