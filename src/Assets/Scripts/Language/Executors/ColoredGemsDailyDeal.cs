/// <summary>
/// Daily deal offered only while the player has the chosen dragon enabled; it pays goldPerGem per
/// sold-product slot whose type is in gems, so 3 matching slots at 2 gold give 6.
/// </summary>
public class ColoredGemsDailyDeal : AbstractDailyDeal
{
	public CHAPTER_DRAGON_ORDER dragonsGems;

	public GEM_TYPE[] gems;

	public int goldPerGem = 1;

	public override bool CanBeUsed()
	{
		return Managers.Player.IsDragonEnabled(this.dragonsGems);
	}

	public override void ApplyDeal(Product soldProduct)
	{
		int gemCount = 0;
		foreach (GEM_TYPE type in gems)
		{
			gemCount += soldProduct.GetNumberOfGemTypes(type);
		}
		AddGolds(gemCount * this.goldPerGem);
	}
}
