/*
 * Adjusts the shared HeroEssence.TimeToEvaporate based on the player's streak. Each taken essence
 * grows the streak, and a loss either shortens or lengthens the time before resetting the streak
 * to zero.
 */
using UnityEngine;

public class HeroEssenceStrategyStandard : IHeroEssenceStrategy
{
    private int essencesInRow = 0;
    private readonly float MAX_ESSENCE_TIME = 4f;
    private readonly float STEP_SMALL = 1.05f;
    private readonly float STEP_BIG = 1.2f;
    private readonly int SATISFYING_ROW = 5;

    #region IHeroEssenceStrategy implementation

    public void EssenceTaken()
    {
        essencesInRow++;
    }

    public void EssenceLost(bool lastOne)
    {
        if (lastOne)
        {
            DecreaseTime();
        }
        else
        {
            IncreaseTime();
        }

        essencesInRow = 0;
    }

    private void DecreaseTime()
    {
        if (essencesInRow > 0)
        {
            HeroEssence.TimeToEvaporate /= STEP_BIG;
        }
    }

    private void IncreaseTime()
    {
        if (essencesInRow < SATISFYING_ROW)
        {
            // The multiplier falls linearly from 1.2 at a streak of 0 to 1.05 at a streak of 4; a
            // streak of 2 gives 1.125. The result is capped at 4.
            float step = (float)essencesInRow/(SATISFYING_ROW - 1);
            step = 1 - step;

            float multiplier = STEP_SMALL + (STEP_BIG - STEP_SMALL)*step;

            HeroEssence.TimeToEvaporate = Mathf.Min(HeroEssence.TimeToEvaporate*multiplier, MAX_ESSENCE_TIME);
        }
    }

    #endregion
}
