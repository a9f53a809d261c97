/// <summary>
/// A forgeable item whose child slots are filled with gems taken from the jewelry chest. Start
/// points the model's button at OnClick, seals the product and plays a scale-in tween whose
/// completion calls Init. Init collects the slots, sets their alpha and unseals, and clicks before
/// that are ignored. A click fills the free slots one by one, or returns every placed gem when no
/// free slot can be matched from the chest. Once every slot is occupied, the product stays sealed
/// and ProductForged fires with this GameObject.
/// </summary>
public class Product : UnityEngine.MonoBehaviour
{
	public delegate void ProductForgedHandler(UnityEngine.GameObject product);

	public int price;

	private SlotScript[] slots;

	private ProductPlace myPlace;

	public PRODUCT_TYPE type;

	private bool isSealed;

	public float slotAlpha = 0.5f;

	public event ProductForgedHandler ProductForged;

	public int SlotsCount
	{
		get
		{
			return this.slots.Length;
		}
	}

	public ProductPlace Place
	{
		get
		{
			return this.myPlace;
		}
		set
		{
			this.myPlace = value;
		}
	}

	private void Start()
	{
		// This child path must exist; its button and its trigger-forwarding actions are redirected
		// to this product.
		UnityEngine.Transform productModel = base.transform.FindChild("view/@productModel");
		productModel.GetComponent<UIButton>().scriptWithMethodToInvoke = this;
		productModel.GetComponent<UIButton>().methodToInvoke = "OnClick";
		foreach (ForwardTriggerToGameObjectAction forwardAction in productModel.GetComponents<ForwardTriggerToGameObjectAction>())
		{
			forwardAction.gameObjectToForward = this.gameObject;
		}
		// The product stays sealed until Init, because slots is still null before then and OnClick
		// would iterate it.
		Seal();
		iTween.ScaleFrom(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			0.1f,
			"y",
			0.1f,
			"time",
			0.5f,
			"easetype",
			iTween.EaseType.spring,
			"oncomplete",
			"Init"
		}));
	}

	private void Init()
	{
		slots = base.gameObject.GetComponentsInChildren<SlotScript>();
		SetSlotAlpha(this.slotAlpha);
		Unseal();
	}

	private void SetSlotAlpha(float alpha)
	{
		foreach (SlotScript slotScript in slots)
		{
			slotScript.Alpha = alpha;
		}
	}

	private void Seal()
	{
		isSealed = true;
	}

	private void Unseal()
	{
		isSealed = false;
	}

	public bool IsCompletelyFilled()
	{
		foreach (SlotScript slotScript in slots)
		{
			if (!slotScript.Occupied)
			{
				return false;
			}
		}
		return true;
	}

	public bool IsCompletelyEmpty()
	{
		// slots is null until Init runs, so a product that is still scaling in counts as empty.
		if (slots == null)
		{
			return true;
		}
		foreach (SlotScript slotScript in slots)
		{
			if (slotScript.Occupied)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns true when some free slot has a gem of its type still in the chest; occupied slots
	/// are skipped.
	/// </summary>
	private bool CanBeFilledMore()
	{
		foreach (SlotScript slotScript in slots)
		{
			if (slotScript.Occupied)
			{
				continue;
			}
			GemScript gemOfType = Managers.Objects.ChestManager.ChestJewelery.GetComponent<Chest>().GetGemOfType(slotScript.type);
			if (gemOfType != null)
			{
				return true;
			}
		}
		return false;
	}

	public void OnClick()
	{
		if (!isSealed)
		{
			if (CanBeFilledMore())
			{
				TryToFillAllSlots();
			}
			else
			{
				EmptyAllSlots();
			}
		}
	}

	private void TryToFillAllSlots()
	{
		StartCoroutine(TryToFillAllSlotsCoroutine());
	}

	private System.Collections.IEnumerator TryToFillAllSlotsCoroutine()
	{
		// The product is sealed for the whole fill, so further clicks cannot start a second
		// coroutine or empty the slots midway.
		Seal();
		foreach (SlotScript slot in slots)
		{
			if (!slot.Occupied)
			{
				slot.AcquireGem();
				JeweleryGemScript.UpdateJeweleryGems();
				// Each acquired gem waits 0.15 s, so filling 4 free slots takes 0.6 s.
				yield return new UnityEngine.WaitForSeconds(0.15f);
			}
		}
		Managers.Objects.ChestManager.ChestJewelery.GetComponent<Chest>().RefreshGemsVisibility();
		// On success the product stays sealed and ProductForged fires after a 1 s pause; otherwise
		// it unseals for more clicks.
		if (IsCompletelyFilled())
		{
			yield return new UnityEngine.WaitForSeconds(1f);
			if (this.ProductForged != null)
			{
				this.ProductForged(this.gameObject);
			}
		}
		else
		{
			Unseal();
		}
		yield break;
	}

	private void EmptyAllSlots()
	{
		foreach (SlotScript slotScript in slots)
		{
			if (slotScript.Occupied)
			{
				slotScript.ReturnGem();
			}
		}
		JeweleryGemScript.UpdateJeweleryGems();
		Managers.Objects.ChestManager.ChestJewelery.GetComponent<Chest>().RefreshGemsVisibility();
	}

	private void RemoveProductButtonClicked()
	{
		if (!IsCompletelyEmpty())
		{
			EmptyAllSlots();
		}
		// The product shrinks for 0.3 s and is destroyed at the same moment the handler refills
		// its place. One unit of money is charged for the removal.
		iTween.ScaleTo(base.gameObject, new UnityEngine.Vector3(0.1f, 0.1f, 1f), 0.3f);
		UnityEngine.Object.Destroy(this.gameObject, 0.3f);
		myPlace.Product = null;
		Managers.Objects.ProductHandler.GetComponent<ProductHandler>().FillProductPlaceWithDelay(myPlace, 0.3f);
		Managers.Player.Money--;
	}

	/// <summary>
	/// Counts slots of the type whether or not they are occupied, so a deal computes the same value
	/// for any product of the same layout.
	/// </summary>
	public int GetNumberOfGemTypes(GEM_TYPE gemType)
	{
		int count = 0;
		foreach (SlotScript slotScript in slots)
		{
			if (slotScript.type == gemType)
			{
				count++;
			}
		}
		return count;
	}
}
