/*
 * Strategy whose two methods ignore every call, leaving essence timing unchanged.
 */
using UnityEngine;

public class HeroEssenceStrategyNull : IHeroEssenceStrategy
{
    #region IHeroEssenceStrategy implementation

    public void EssenceTaken()
    {
    }

    public void EssenceLost(bool lastOne)
    {
    }

    #endregion
}
