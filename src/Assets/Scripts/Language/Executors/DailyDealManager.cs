/// <summary>
/// Picks at most one daily deal and routes sold products to it. SelectDailyDeal decides whether a
/// deal runs and stores it in actualDailyDeal. ApplyDeal forwards each forged product to that deal
/// while one is set. ResolveDeal pays the deal's BonusGold into the player's money, shows a bonus
/// text with particles and sound when the bonus is positive, then hides and clears the deal.
/// SelectDailyDeal has to run before the ApplyDeal calls it should affect, and ResolveDeal ends the
/// cycle.
/// </summary>
public class DailyDealManager : UnityEngine.MonoBehaviour
{
	private static DailyDealManager instance = null;

	public float noDailyDealProbability = 0.5f;

	public int firstPossibleDailyDealDay = 3;

	public UnityEngine.Vector3 bonusGoldTextPosition;

	public UnityEngine.GameObject bonusGoldTextPrefab;

	public UnityEngine.Vector3 dailyDealPosition;

	public AbstractDailyDeal[] chapterDailyDeals;

	private AbstractDailyDeal actualDailyDeal;

	public UnityEngine.GameObject particlePrefab;

	public static DailyDealManager Instance
	{
		get
		{
			if (instance == null)
			{
				// The manager is looked up lazily on first access. If none exists in the scene, an
				// error is logged and null is returned.
				instance = (DailyDealManager)UnityEngine.Object.FindObjectOfType(typeof(DailyDealManager));
				if (instance == null)
				{
					UnityEngine.Debug.LogError("No DailyDealManager found!");
				}
			}
			return DailyDealManager.instance;
		}
	}

	private bool ExistsApplicableDailyDeal()
	{
		foreach (AbstractDailyDeal dailyDeal in chapterDailyDeals)
		{
			if (dailyDeal.CanBeUsed())
			{
				return true;
			}
		}
		return false;
	}

	public void SelectDailyDeal()
	{
		// A deal is offered only from firstPossibleDailyDealDay on, when Random.value exceeds
		// noDailyDealProbability (about half the time at 0.5), and when at least one deal is
		// usable. That last check keeps the retry loop below from having no usable deal to find.
		if (Managers.Objects.DayCounter.Day >= this.firstPossibleDailyDealDay && UnityEngine.Random.value > noDailyDealProbability && ExistsApplicableDailyDeal())
		{
			do
			{
				// Random.Range with int bounds excludes the upper bound, so any index of the array
				// can come up; an unusable pick is discarded and the draw repeats.
				AbstractDailyDeal dailyDeal = chapterDailyDeals[UnityEngine.Random.Range(0, this.chapterDailyDeals.Length)];
				actualDailyDeal = ((!dailyDeal.CanBeUsed()) ? null : dailyDeal);
			}
			while (actualDailyDeal == null);
			actualDailyDeal.Reset();
			actualDailyDeal.Show(this.dailyDealPosition);
		}
		else
		{
			actualDailyDeal = null;
		}
	}

	public void ApplyDeal(Product soldProduct)
	{
		if (actualDailyDeal != null)
		{
			actualDailyDeal.ApplyDeal(soldProduct);
		}
	}

	public void ResolveDeal()
	{
		if (actualDailyDeal != null)
		{
			int bonusGold = actualDailyDeal.BonusGold;
			// The popup, particles and sound appear only for a positive bonus; the money line
			// below still runs for zero.
			if (bonusGold > 0)
			{
				UnityEngine.GameObject bonusGoldText = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(bonusGoldTextPrefab);
				bonusGoldText.GetComponentInChildren<SpriteText>().Text = Languages.Instance.GetLocalizedString("dailyDealBonus") + " +" + bonusGold + " " + Languages.Instance.GetLocalizedString("dailyDealGold");
				bonusGoldText.transform.position = this.bonusGoldTextPosition;
				UnityEngine.Object.Instantiate(particlePrefab);
				Managers.Audio.ProductSold.Play();
			}
			// Money is credited only here, so gold collected through ApplyDeal is paid once, when
			// the deal is resolved.
			Managers.Player.Money += bonusGold;
			actualDailyDeal.Hide();
			actualDailyDeal = null;
		}
	}
}
