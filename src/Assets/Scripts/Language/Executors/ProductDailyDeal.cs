/// <summary>
/// Daily deal that pays a flat goldPerProduct for each sold product whose type is in types. Whether
/// it can be offered depends on how many products the player has available: FIRST needs 0 or more,
/// SECOND needs 7 and THIRD needs 10.
/// </summary>
public class ProductDailyDeal : AbstractDailyDeal
{
	public enum CHAPTER_PRODUCT_ORDER
	{
		FIRST = 0, 
		SECOND = 1, 
		THIRD = 2, 
	}

	public PRODUCT_TYPE[] types;

	public CHAPTER_PRODUCT_ORDER productOrder;

	public int goldPerProduct = 10;

	public override bool CanBeUsed()
	{
		switch (this.productOrder)
		{
		case CHAPTER_PRODUCT_ORDER.FIRST:
			return Managers.Player.ProductsAvailable >= 0;
		case CHAPTER_PRODUCT_ORDER.SECOND:
			return Managers.Player.ProductsAvailable >= 7;
		case CHAPTER_PRODUCT_ORDER.THIRD:
			return Managers.Player.ProductsAvailable >= 10;
		default:
			return false;
		}
	}

	public override void ApplyDeal(Product soldProduct)
	{
		if (IsDailyDealProductType(soldProduct.type))
		{
			AddGolds(this.goldPerProduct);
		}
	}

	private bool IsDailyDealProductType(PRODUCT_TYPE type)
	{
		foreach (PRODUCT_TYPE productType in types)
		{
			if (productType == type)
			{
				return true;
			}
		}
		return false;
	}
}
