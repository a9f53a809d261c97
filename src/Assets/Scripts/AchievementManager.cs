/*
 * Keeps the game's achievement counters and raises a parameterless event when one crosses its
 * threshold. Each counter property's setter saves the old value, stores the new one and passes
 * both to a matching CheckFor method. That method asks EarnedAchievementNow whether the change
 * crossed the threshold, and if so invokes the event when it has subscribers. Five checks also set
 * a public AlreadyEarned flag, so their event fires at most once until Clear. The two boolean
 * properties fire on a false-to-true change.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
	public delegate void AchievementEarnedHandler();

	public event AchievementEarnedHandler AchievementGemsCollectedEarned;
	public event AchievementEarnedHandler AchievementMoneyEarnedEarned;
	public event AchievementEarnedHandler AchievementJewelsForgedEarned;
	public event AchievementEarnedHandler AchievementTrollKillsEarned;
	public event AchievementEarnedHandler AchievementDebrisRemovedEarned;
	public event AchievementEarnedHandler AchievementGemsUsedInNightEarned;
	public event AchievementEarnedHandler AchievementMoneyEarnedInNightEarned;
	public event AchievementEarnedHandler AchievementNoDragonDeathInDaysEarned;
	public event AchievementEarnedHandler AchievementCavePopulationEarned;
	public event AchievementEarnedHandler AchievementHeroesChainedInRowEarned;
	public event AchievementEarnedHandler AchievementWormFoundEarned;
	public event AchievementEarnedHandler AchievementGameCompletedEarned;

	private static AchievementManager instance = null;
	
	/// <summary>
	/// The first call finds the scene's AchievementManager with FindObjectOfType and caches it in
	/// the static field. If none exists, it logs an error and returns null, and each later call
	/// searches again.
	/// </summary>
	public static AchievementManager GetInstance()
	{
		if (instance == null) 
		{
			instance = FindObjectOfType(typeof (AchievementManager)) as AchievementManager;
			if (instance == null)
			{
				Debug.LogError("No AchievementManager found!");
			}
		}

		return instance;
	}

	/// <summary>
	/// The five count-based AlreadyEarned properties compare the current counter with its threshold
	/// on every read. A counter that is lowered below the threshold, or reset by Clear, therefore
	/// makes them report false again.
	/// </summary>
	public bool AchievementGemsCollectedAlreadyEarned
	{
		get
		{
			return GemsCollected >= gemCollectedAchievement;
		}
	}

	public bool AchievementMoneyEarnedAlreadyEarned
	{
		get
		{
			return MoneyEarned >= moneyEarnedAchievement;
		}
	}

	public bool AchievementJewelsForgedAlreadyEarned
	{
		get
		{
			return JewelsForged >= jewelsForgedAchievement;
		}
	}

	public bool AchievementTrollKillsAlreadyEarned
	{
		get
		{
			return TrollKills >= trollKillsAchievement;
		}
	}

	public bool AchievementDebrisRemovedAlreadyEarned
	{
		get
		{
			return DebrisRemoved >= debrisRemovedAchievement;
		}
	}

	/// <summary>
	/// The AlreadyEarned properties for streak-style counters read the stored flags instead of the
	/// counters. They stay true after the counter falls back, until Clear resets them.
	/// </summary>
	public bool AchievementGemsUsedInNightAlreadyEarned
	{
		get
		{
			return gemsUsedInNightAlreadyEarned;
		}
	}

	public bool AchievementMoneyEarnedInNightAlreadyEarned
	{
		get
		{
			return moneyEarnedInNightAlreadyEarned;
		}
	}

	public bool AchievementNoDragonDeathAlreadyEarned
	{
		get
		{
			return noDragonDeathInDaysAlreadyEarned;
		}
	}

	public bool AchievementCavePopulationAlreadyEarned
	{
		get
		{
			return cavePopulationAlreadyEarned;
		}
	}

	public bool AchievementHeroesChainedInRowAlreadyEarned
	{
		get
		{
			return heroesChainedInRowAlreadyEarned;
		}
	}

	public bool AchievementWormFoundAlreadyEarned
	{
		get
		{
			return WormFound;
		}
	}

	public bool AchievementGameCompletedAlreadyEarned
	{
		get
		{
			return GameCompleted;
		}
	}
	
	/// <summary>
	/// Each counter setter runs the check with the old value and the new value, so callers must
	/// assign through the property and not the backing field. Otherwise no event is raised.
	/// </summary>
	public int GemsCollected
	{
		get
		{
			return gemsCollected;
		}
		set
		{
			int oldValue = gemsCollected;
			gemsCollected = value;
			CheckForGemCollectedAchievement(oldValue, gemsCollected);
		}
	}

	public int MoneyEarned
	{
		get
		{
			return moneyEarned;
		}
		set
		{
			int oldValue = moneyEarned;
			moneyEarned = value;
			CheckForMoneyEarnedAchievement(oldValue, moneyEarned);
		}
	}

	public int JewelsForged
	{
		get
		{
			return jewelsForged;
		}
		set
		{
			int oldValue = jewelsForged;
			jewelsForged = value;
			CheckForJewelsForgedAchievement(oldValue, jewelsForged);
		}
	}

	public int TrollKills
	{
		get
		{
			return trollKills;
		}
		set
		{
			int oldValue = trollKills;
			trollKills = value;
			CheckForTrollKillsAchievement(oldValue, trollKills);
		}
	}

	public int DebrisRemoved
	{
		get
		{
			return debrisRemoved;
		}
		set
		{
			int oldValue = debrisRemoved;
			debrisRemoved = value;
			CheckForDebrisRemovedAchievement(oldValue, debrisRemoved);
		}
	}

	public int GemsUsedInNight
	{
		get
		{
			return gemsUsedInNight;
		}
		set
		{
			int oldValue = gemsUsedInNight;
			gemsUsedInNight = value;
			CheckForGemsUsedInNightAchievement(oldValue, gemsUsedInNight);
		}
	}

	public int MoneyEarnedInNight
	{
		get
		{
			return moneyEarnedInNight;
		}
		set
		{
			int oldValue = moneyEarnedInNight;
			moneyEarnedInNight = value;
			CheckForMoneyEarnedInNightAchievement(oldValue, moneyEarnedInNight);
		}
	}

	public int NoDragonDeathInDays
	{
		get
		{
			return noDragonDeathInDays;
		}
		set
		{
			int oldValue = noDragonDeathInDays;
			noDragonDeathInDays = value;
			CheckForNoDragonDeathInDaysAchievement(oldValue, noDragonDeathInDays);
		}
	}

	public int CavePopulation
	{
		get
		{
			return cavePopulation;
		}
		set
		{
			int oldValue = cavePopulation;
			cavePopulation = value;
			CheckForCavePopulationAchievement(oldValue, cavePopulation);
		}
	}

	public int HeroesChainedInRow
	{
		get
		{
			return heroesChainedInRow;
		}
		set
		{
			int oldValue = heroesChainedInRow;
			heroesChainedInRow = value;
			CheckForHeroesChainedInRowAchievement(oldValue, heroesChainedInRow);
		}
	}

	public bool WormFound
	{
		get
		{
			return wormFound;
		}
		set
		{
			bool oldValue = wormFound;
			wormFound = value;
			CheckForWormFoundAchievement(oldValue, wormFound);
		}
	}

	public bool GameCompleted
	{
		get
		{
			return gameCompleted;
		}
		set
		{
			bool oldValue = gameCompleted;
			gameCompleted = value;
			CheckForGameCompletedAchievement(oldValue, gameCompleted);
		}
	}

	/// <summary>
	/// Starts at -1, not 0, and Clear restores -1. The counter therefore has to climb through 0
	/// before it can approach noDragonDeathInDaysAchievement.
	/// </summary>
	private int noDragonDeathInDays = -1;

	// achievement related attributes
	public int gemCollectedAchievement = 100;
	public int moneyEarnedAchievement = 1000;
	public int jewelsForgedAchievement = 50;
	public int trollKillsAchievement = 20;
	public int debrisRemovedAchievement = 30;
	public int gemsUsedInNightAchievement = 30;
	public int moneyEarnedInNightAchievement = 100;
	public int noDragonDeathInDaysAchievement = 10;
	public int cavePopulationAchievement = 15;
	public int heroesChainedInRowAchievement = 8;

	/// <summary>
	/// A crossing check with no stored flag: if GemsCollected goes 100, then 50, then 100 again,
	/// the event fires once on each upward crossing.
	/// </summary>
	private void CheckForGemCollectedAchievement(int oldValue, int newValue)
	{
		if (EarnedAchievementNow(gemCollectedAchievement, oldValue, newValue))
		{
			if (AchievementGemsCollectedEarned != null)
			{
				AchievementGemsCollectedEarned();
			}
		}
	}

	private void CheckForMoneyEarnedAchievement(int oldValue, int newValue)
	{
		if (EarnedAchievementNow(moneyEarnedAchievement, oldValue, newValue))
		{
			if (AchievementMoneyEarnedEarned != null)
			{
				AchievementMoneyEarnedEarned();
			}
		}
	}

	private void CheckForJewelsForgedAchievement(int oldValue, int newValue)
	{
		if (EarnedAchievementNow(jewelsForgedAchievement, oldValue, newValue))
		{
			if (AchievementJewelsForgedEarned != null)
			{
				AchievementJewelsForgedEarned();
			}
		}
	}

	private void CheckForTrollKillsAchievement(int oldValue, int newValue)
	{
		if (EarnedAchievementNow(trollKillsAchievement, oldValue, newValue))
		{
			if (AchievementTrollKillsEarned != null)
			{
				AchievementTrollKillsEarned();
			}
		}
	}

	private void CheckForDebrisRemovedAchievement(int oldValue, int newValue)
	{
		if (EarnedAchievementNow(debrisRemovedAchievement, oldValue, newValue))
		{
			if (AchievementDebrisRemovedEarned != null)
			{
				AchievementDebrisRemovedEarned();
			}
		}
	}

	/// <summary>
	/// The flag is set before the event is invoked. If a handler assigns GemsUsedInNight again,
	/// that nested check sees the flag and does not fire a second time. With a threshold of 30, a
	/// climb to 30 fires once. A later reset to 0 and a climb back to 30 does not fire again.
	/// </summary>
	private void CheckForGemsUsedInNightAchievement(int oldValue, int newValue)
	{
		if (!gemsUsedInNightAlreadyEarned && EarnedAchievementNow(gemsUsedInNightAchievement, oldValue, newValue))
		{
			gemsUsedInNightAlreadyEarned = true;
			if (AchievementGemsUsedInNightEarned != null)
			{
				AchievementGemsUsedInNightEarned();
			}
		}
	}

	private void CheckForMoneyEarnedInNightAchievement(int oldValue, int newValue)
	{
		if (!moneyEarnedInNightAlreadyEarned && EarnedAchievementNow(moneyEarnedInNightAchievement, oldValue, newValue))
		{
			moneyEarnedInNightAlreadyEarned = true;
			if (AchievementMoneyEarnedInNightEarned != null)
			{
				AchievementMoneyEarnedInNightEarned();
			}
		}
	}

	private void CheckForNoDragonDeathInDaysAchievement(int oldValue, int newValue)
	{
		if (!noDragonDeathInDaysAlreadyEarned && EarnedAchievementNow(noDragonDeathInDaysAchievement, oldValue, newValue))
		{
			noDragonDeathInDaysAlreadyEarned = true;
			if (AchievementNoDragonDeathInDaysEarned != null)
			{
				AchievementNoDragonDeathInDaysEarned();
			}
		}
	}

	private void CheckForCavePopulationAchievement(int oldValue, int newValue)
	{
		if (!cavePopulationAlreadyEarned && EarnedAchievementNow(cavePopulationAchievement, oldValue, newValue))
		{
			cavePopulationAlreadyEarned = true;
			if (AchievementCavePopulationEarned != null)
			{
				AchievementCavePopulationEarned();
			}
		}
	}

	private void CheckForHeroesChainedInRowAchievement(int oldValue, int newValue)
	{
		if (!heroesChainedInRowAlreadyEarned && EarnedAchievementNow(heroesChainedInRowAchievement, oldValue, newValue))
		{
			heroesChainedInRowAlreadyEarned = true;
			if (AchievementHeroesChainedInRowEarned != null)
			{
				AchievementHeroesChainedInRowEarned();
			}
		}
	}

	/// <summary>
	/// Fires only when WormFound changes from false to true. Assigning true again, or setting it
	/// back to false, raises nothing.
	/// </summary>
	private void CheckForWormFoundAchievement(bool oldValue, bool newValue)
	{
		if (EarnedAchievementNow(oldValue, newValue))
		{
			if (AchievementWormFoundEarned != null)
			{
				AchievementWormFoundEarned();
			}
		}
	}

	private void CheckForGameCompletedAchievement(bool oldValue, bool newValue)
	{
		if (EarnedAchievementNow(oldValue, newValue))
		{
			if (AchievementGameCompletedEarned != null)
			{
				AchievementGameCompletedEarned();
			}
		}
	}

	/// <summary>
	/// The value must start below the threshold and end at or above it. With a threshold of 8, a
	/// change from 7 to 9 fires. A change from 8 to 10 does not, and neither does a change from 9
	/// to 5.
	/// </summary>
	private bool EarnedAchievementNow(int achievementValue, int oldValue, int newValue)
	{
		return oldValue < achievementValue && newValue >= achievementValue;
	}

	private bool EarnedAchievementNow(bool oldValue, bool newValue)
	{
		return !oldValue && newValue;
	}

	private int gemsCollected = 0;
	private int moneyEarned = 0;
	private int jewelsForged = 0;
	private int trollKills = 0;
	private int debrisRemoved = 0;
	/// <summary>
	/// Unlike the private counters, the flags are public fields. Unity serializes them, so they can
	/// be set in the inspector and changed by other code without any event being raised.
	/// </summary>
	public bool gemsUsedInNightAlreadyEarned = false;
	private int gemsUsedInNight = 0;
	public bool moneyEarnedInNightAlreadyEarned = false;
	private int moneyEarnedInNight = 0;
	public bool noDragonDeathInDaysAlreadyEarned = false;
	public bool cavePopulationAlreadyEarned = false;
	private int cavePopulation = 0;
	public bool heroesChainedInRowAlreadyEarned = false;
	private int heroesChainedInRow = 0;
	private bool wormFound = false;
	private bool gameCompleted = false;

	/// <summary>
	/// Writes the backing fields directly instead of using the properties, so no CheckFor method
	/// runs and no event fires during a reset. The public threshold values are left unchanged.
	/// </summary>
	public void Clear()
	{
		gemsCollected = 0;
		moneyEarned = 0;
		jewelsForged = 0;
		trollKills = 0;
		debrisRemoved = 0;
		gemsUsedInNightAlreadyEarned = false;
		gemsUsedInNight = 0;
		moneyEarnedInNightAlreadyEarned = false;
		moneyEarnedInNight = 0;
		noDragonDeathInDaysAlreadyEarned = false;
		noDragonDeathInDays = -1;
		cavePopulationAlreadyEarned = false;
		cavePopulation = 0;
		heroesChainedInRowAlreadyEarned = false;
		heroesChainedInRow = 0;
		wormFound = false;
		gameCompleted = false;
	}
}
