public class AnyGemDailyDeal : AbstractDailyDeal
{
	public GEM_TYPE[] gems;

	public int goldPerGem = 1;

	public override bool CanBeUsed()
	{
		return true;
	}

	public override void ApplyDeal(Product soldProduct)
	{
		int num = 0;
		foreach (GEM_TYPE type in gems)
		{
			num += soldProduct.GetNumberOfGemTypes(type);
		}
		AddGolds(num * this.goldPerGem);
	}
}
