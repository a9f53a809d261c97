/*
 * Scene singleton that forwards essence-taken and essence-lost notices to a strategy. It also
 * re-raises the creation of an essence to subscribers of EssenceCreatedEvent.
 */
using UnityEngine;

public class HeroEssenceManager : MonoBehaviour
{
    public delegate void EssenceCreatedHandler(HeroEssence essence);
    public event EssenceCreatedHandler EssenceCreatedEvent;

    /// <summary>
    /// Starts as the strategy whose methods do nothing; no assignment to it appears in this class.
    /// </summary>
    private IHeroEssenceStrategy strategy = new HeroEssenceStrategyNull();

    private static HeroEssenceManager instance = null;

    public static HeroEssenceManager GetInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType(typeof(HeroEssenceManager)) as HeroEssenceManager;
            if (instance == null)
            {
                Debug.LogError("No HeroEssenceManager found!");
            }
        }
        return instance;
    }

    public void EssenceTaken()
    {
        strategy.EssenceTaken();
    }

    public void EssenceLost(bool lastOne)
    {
        strategy.EssenceLost(lastOne);
    }

    /// <summary>
    /// Does nothing when there are no subscribers.
    /// </summary>
    public void TriggerEssenceCreated(HeroEssence essence)
    {
        if (EssenceCreatedEvent != null)
        {
            EssenceCreatedEvent(essence);
        }
    }
}
