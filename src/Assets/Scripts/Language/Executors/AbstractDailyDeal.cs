/// <summary>
/// Base for deals that tally bonus gold on a shown counter. Show destroys any earlier instance,
/// spawns the prefab as a child at the given local position and zeroes its gold text. Subclasses
/// then call AddGolds from ApplyDeal, which updates that text and fires the required ManualTrigger.
/// AddGolds needs Show to have run first, because the text is set only there.
/// </summary>
[UnityEngine.RequireComponent(typeof(ManualTrigger))]
public abstract class AbstractDailyDeal : UnityEngine.MonoBehaviour, IDailyDeal
{
	private ManualTrigger trigger;

	private int bonusGold;

	public UnityEngine.GameObject dailyDealPrefab;

	private UnityEngine.GameObject dailyDeal;

	private SpriteText text;

	public int BonusGold
	{
		get
		{
			return this.bonusGold;
		}
	}

	private void Start()
	{
		this.trigger = this.GetComponent<ManualTrigger>();
	}

	public abstract bool CanBeUsed();

	public abstract void ApplyDeal(Product soldProduct);

	protected void AddGolds(int amount)
	{
		// Zero or negative amounts are ignored, so no trigger fires.
		if (amount <= 0)
		{
			return;
		}
		this.bonusGold += amount;
		this.text.Text = string.Empty + this.bonusGold;
		this.trigger.SendTriggerOnManually();
	}

	public void Show(UnityEngine.Vector3 position)
	{
		if (this.dailyDeal != null)
		{
			UnityEngine.Object.Destroy(this.dailyDeal);
		}
		this.dailyDeal = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.dailyDealPrefab);
		this.dailyDeal.transform.parent = transform;
		this.dailyDeal.transform.localPosition = position;
		this.text = this.dailyDeal.transform.FindChild("@texts/@gold").GetComponent<SpriteText>();
		this.text.Text = "0";
		this.OnShow();
	}

	protected virtual void OnShow()
	{
	}

	public void Hide()
	{
		if (this.dailyDeal != null)
		{
			UnityEngine.Object.Destroy(this.dailyDeal);
		}
	}

	public virtual void Reset()
	{
		this.bonusGold = 0;
	}
}
