/// <summary>
/// Keeps every ProductPlace child stocked with a product. Start subscribes to the cave/jewelry swap
/// and to changes in product availability, fills the empty places, and scans products through
/// ProductServant, which also supplies each next product prefab. Each placed product gets a price
/// label, and its ProductForged event is routed to ProductCompleted. ProductCompleted counts
/// achievements and lets the daily deal see the product, then sells it: money is credited, effects
/// play, the object shrinks and is destroyed, and its place is refilled after a second. Swapping
/// back from the cave discards untouched products and restocks the places.
/// </summary>
public class ProductHandler : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject productPricePrefab;

	private ProductPlace[] productPlaces;

	public UnityEngine.Vector3 productPriceOffset = UnityEngine.Vector3.zero;

	private ProductServant servant = new ProductServant();

	private void Start()
	{
		Managers.Objects.CaveJewelerySwapManager.Swap += Swap;
		Managers.Player.ProductsAvailableChanged += ScanProducts;
		productPlaces = base.gameObject.GetComponentsInChildren<ProductPlace>();
		// Each fill coroutine first yields on WaitForSeconds, even with a zero delay, so
		// GetNextProduct runs only after the ScanProducts call below.
		FillEmptyProductPlaces();
		ScanProducts();
	}

	private void Swap(bool toCave)
	{
		// Places are refilled only on the swap back to the jewelry view.
		if (!toCave)
		{
			RefillAllProductPlaces();
		}
	}

	private void ScanProducts()
	{
		servant.ScanProducts();
	}

	private void ClearAllProductPlaces()
	{
		foreach (ProductPlace productPlace in productPlaces)
		{
			UnityEngine.GameObject product = productPlace.Product;
			if (!productPlace.Empty)
			{
				Product productScript = product.GetComponent<Product>();
				// A product with any gem placed is kept, so unfinished work survives the swap.
				if (productScript.IsCompletelyEmpty())
				{
					UnityEngine.Object.Destroy(productPlace.Product);
					productPlace.Product = null;
				}
			}
		}
	}

	private void RefillAllProductPlaces()
	{
		ClearAllProductPlaces();
		FillEmptyProductPlaces();
	}

	private void FillEmptyProductPlaces()
	{
		foreach (ProductPlace productPlace in productPlaces)
		{
			if (productPlace.Empty)
			{
				StartCoroutine(FillProductPlace(productPlace));
			}
		}
	}

	public void FillProductPlaceWithDelay(ProductPlace place, float delay)
	{
		StartCoroutine(FillProductPlace(place, delay));
	}

	private System.Collections.IEnumerator FillProductPlace(ProductPlace place)
	{
		return FillProductPlace(place, 0f);
	}

	private System.Collections.IEnumerator FillProductPlace(ProductPlace place, float delay)
	{
		yield return new UnityEngine.WaitForSeconds(delay);
		UnityEngine.GameObject product = GetNextProduct();
		product.transform.parent = place.transform;
		product.transform.localPosition = UnityEngine.Vector3.zero;
		product.GetComponent<Product>().Place = place;
		place.Product = product;
		// The handler is removed again in SellProduct before the product is destroyed.
		product.GetComponent<Product>().ProductForged += ProductCompleted;
		UnityEngine.GameObject price = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(productPricePrefab);
		price.transform.parent = product.transform;
		price.transform.localPosition = this.productPriceOffset;
		// The label shows the product's price as plain text, for example 25.
		price.GetComponentInChildren<UnityEngine.TextMesh>().text = string.Empty + product.GetComponentInChildren<Product>().price;
		yield break;
	}

	private UnityEngine.GameObject GetNextProduct()
	{
		UnityEngine.GameObject nextProduct = servant.GetNextProduct();
		return (UnityEngine.GameObject)UnityEngine.Object.Instantiate(nextProduct);
	}

	private void ProductCompleted(UnityEngine.GameObject product)
	{
		Managers.Objects.Achievements.JewelsForged++;
		Product productScript = product.GetComponent<Product>();
		Managers.Objects.Achievements.GemsUsedInNight += productScript.SlotsCount;
		// The deal sees the product before SellProduct destroys it. When no deal is active,
		// ApplyDeal does nothing.
		DailyDealManager.Instance.ApplyDeal(productScript);
		SellProduct(product);
	}

	private void SellProduct(UnityEngine.GameObject product)
	{
		Product productScript = product.GetComponent<Product>();
		productScript.ProductForged -= ProductCompleted;
		Managers.Audio.ProductSold.Play();
		// The price goes to the player and to both money achievements; any daily deal bonus is
		// paid separately in ResolveDeal.
		Managers.Player.Money += productScript.price;
		Managers.Objects.Achievements.MoneyEarned += productScript.price;
		Managers.Objects.Achievements.MoneyEarnedInNight += productScript.price;
		iTween.ScaleTo(product, new UnityEngine.Vector3(0.1f, 0.1f, 1f), 0.3f);
		UnityEngine.Object.Destroy(product, 0.3f);
		// Sell particles spawn at the product's position shifted by -2 on z, so a product at z=0
		// gives z=-2.
		UnityEngine.Vector3 position = new UnityEngine.Vector3(product.transform.position.x, product.transform.position.y, product.transform.position.z - 2f);
		UnityEngine.Object.Instantiate(Managers.Prefabs.sellItemParticles, position, UnityEngine.Quaternion.identity);
		UnityEngine.Vector3[] path = new UnityEngine.Vector3[2]
		{
			product.transform.position,
			Managers.Objects.MoneyLabelJewelery.transform.position
		};
		// Money particles fly from the product to the money label over 1.5 s and are destroyed
		// when the flight ends.
		UnityEngine.GameObject moneyParticles = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Managers.Prefabs.moneyParticles, product.transform.position, UnityEngine.Quaternion.identity);
		iTween.MoveTo(moneyParticles, iTween.Hash(new object[]
		{
			"path",
			path,
			"time",
			1.5f,
			"easetype",
			iTween.EaseType.easeOutCubic
		}));
		UnityEngine.Object.Destroy(moneyParticles, 1.5f);
		ProductPlace place = product.GetComponent<Product>().Place;
		// The place is cleared at once, and the refill 1 s later comes after the 0.3 s destroy has
		// finished.
		place.Product = null;
		StartCoroutine(FillProductPlace(place, 1f));
	}
}
