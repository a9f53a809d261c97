/// <summary>
/// Pays reward gold once, exactly when the productToForge-th product is applied since the last Show
/// or Reset; with the defaults, the sixth product adds 10.
/// </summary>
public class MassProductionDailyDeal : AbstractDailyDeal
{
	private int forgedProducts;

	public int reward = 10;

	public int productToForge = 6;

	public override bool CanBeUsed()
	{
		return true;
	}

	protected override void OnShow()
	{
		forgedProducts = 0;
	}

	public override void ApplyDeal(Product soldProduct)
	{
		forgedProducts++;
		if (forgedProducts == this.productToForge)
		{
			AddGolds(this.reward);
		}
	}

	public override void Reset()
	{
		base.Reset();
		forgedProducts = 0;
	}
}
