/*
 * Tracks a dragon's growth through three levels. It counts meals, swaps materials and scale, and
 * keeps savingLevelInt as a 1–3 mirror of the level. Start registers LoadLevel with
 * SaveGameManager, and LoadLevel applies the stored level. FoodEaten triggers LevelUp when a
 * threshold is reached. That threshold is lower once any dragon of the same dragonOrder has
 * already reached the target level. SetLevel finishes by sending LevelSet, which DragonCoordinator
 * forwards to gem making and fighting.
 */
using UnityEngine;

public class DragonLevelScript : MonoBehaviour
{
    public enum DRAGON_LEVEL
    {
        LEVEL_1,
        LEVEL_2,
        LEVEL_3
    }

    public Material babyMaterial;
    public Material normalMaterial;
    public Material adultMaterial;
    /// <summary>
    /// LoadLevel ignores values other than 1, 2 and 3 and keeps the current level.
    /// </summary>
    public int savingLevelInt = 1;
    public DRAGON_LEVEL level = DRAGON_LEVEL.LEVEL_1;

    /*
    0 - LEVEL_1
    1 - LEVEL_2
    2 - LEVEL_3
    */
    public DRAGON_LEVEL maxAllowedLevel;    
    /// <summary>
    /// Meals since the last level up. It is reset to 0 on each level up.
    /// </summary>
    public int foodEaten;
    public float sizeLevel1 = 1.0f;
    public float sizeLevel2 = 1.3f;
    public float sizeLevel3 = 1.6899998f;

    /// <summary>
    /// The First counts apply while no dragon of this dragonOrder has reached the target level yet.
    /// The Others counts apply after one has.
    /// </summary>
    public int foodToEatForLvl2First = 9;
    public int foodToEatForLvl2Others = 3;
    public int foodToEatForLvl3First = 9;
    public int foodToEatForLvl3Others = 3;

    public CHAPTER_DRAGON_ORDER dragonOrder;

    public AudioClip levelUpClip;

    /// <summary>
    /// The inspector value of maxAllowedLevel is overwritten here. The level is applied only once
    /// saved data has finished loading.
    /// </summary>
    private void Start()
    {
        maxAllowedLevel = DRAGON_LEVEL.LEVEL_3;
        SaveGameManager.instance.CallWhenDoneLoading(new SaveGameManager.FinishedLoadingDelegate(LoadLevel));
    }

    private void SaveLevel()
    {
        if (level == DRAGON_LEVEL.LEVEL_1)
        {
            savingLevelInt = 1;
        }
        else if (level == DRAGON_LEVEL.LEVEL_2)
        {
            savingLevelInt = 2;
        }
        else if (level == DRAGON_LEVEL.LEVEL_3)
        {
            savingLevelInt = 3;
        }
    }

    /// <summary>
    /// Applies the stored level through the public SetLevel, so the scale is set immediately
    /// without animation.
    /// </summary>
    private void LoadLevel()
    {
        if (savingLevelInt == 1)
        {
            level = DRAGON_LEVEL.LEVEL_1;
        }
        else if (savingLevelInt == 2)
        {
            level = DRAGON_LEVEL.LEVEL_2;
        }
        else if (savingLevelInt == 3)
        {
            level = DRAGON_LEVEL.LEVEL_3;
        }
        SetLevel(level);
    }

    public bool CanLevelUp()
    {
        // Enum values compare by their underlying order, 0 to 2.
        return (level < maxAllowedLevel);
    }

    private DRAGON_LEVEL GetHigherLevel()
    {
        if (level == DRAGON_LEVEL.LEVEL_1)
        {
            return DRAGON_LEVEL.LEVEL_2;
        }
        if (level == DRAGON_LEVEL.LEVEL_2)
        {
            return DRAGON_LEVEL.LEVEL_3;
        }

        Debug.LogError("No higher level exists");
        return DRAGON_LEVEL.LEVEL_3;
    }

    /// <summary>
    /// SetLevel skips the instant resize here because iTween grows the view child's x and y scale
    /// over 0.5 seconds. LevelIncreased is sent after the new level is stored.
    /// </summary>
    public void LevelUp()
    {
        if (CanLevelUp())
        {
            ShowLevelUpInfo();

            SetLevel(GetHigherLevel(), false);
            float size = GetSizeForLevel(level);
            iTween.ScaleTo(gameObject.transform.FindChild("view").gameObject, iTween.Hash(
                "x", size,
                "y", size,
                "time", 0.5f,
                "easetype", iTween.EaseType.easeInBack
                ));
            SendMessage("LevelIncreased", level, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void SetLevel(DRAGON_LEVEL level)
    {
        SetLevel(level, true);
    }
    
    /// <summary>
    /// The new level is stored and saved before LevelSet is broadcast, so receivers see the updated
    /// value.
    /// </summary>
    private void SetLevel(DRAGON_LEVEL level, bool setSize)
    {
        if (setSize)
        {
            float size = GetSizeForLevel(level);
            transform.FindChild("view").localScale = new Vector3(size, size, 1f);
        }
        Material mat = GetMaterialForLevel(level);
        foreach(SkinnedMeshRenderer smr in GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            smr.material = mat;
        }
        this.level = level;
        this.SaveLevel();
        LogExistingLevel(level);
        SendMessage("LevelSet", this.level, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Records in DragonManager that this dragonOrder has reached level 2 or 3. That switches later
    /// dragons of the same order to the smaller Others meal counts.
    /// </summary>
    private void LogExistingLevel(DRAGON_LEVEL level)
    {
        if(level == DRAGON_LEVEL.LEVEL_2)
        {
            Managers.Objects.DragonManager.SetDragonLvl2Exist(dragonOrder, true);
        }
        if(level == DRAGON_LEVEL.LEVEL_3)
        {
            Managers.Objects.DragonManager.SetDragonLvl3Exist(dragonOrder, true);
        }
    }

    private Material GetMaterialForLevel(DRAGON_LEVEL level)
    {
        if (level == DRAGON_LEVEL.LEVEL_1)
        {
            return babyMaterial;
        }
        if (level == DRAGON_LEVEL.LEVEL_2)
        {
            return normalMaterial;
        }
        return adultMaterial;
    }

    private float GetSizeForLevel(DRAGON_LEVEL level)
    {
        if (level == DRAGON_LEVEL.LEVEL_1)
        {
            return sizeLevel1;
        }
        if (level == DRAGON_LEVEL.LEVEL_2)
        {
            return sizeLevel2;
        }
        return sizeLevel3;
    }
    
    /// <summary>
    /// For example, the first dragon of an order at LEVEL_1 needs 9 meals, and the ninth triggers
    /// LevelUp and resets the count. Later dragons of that order need 3. At LEVEL_3, CanLevelUp is
    /// false and meals are no longer counted.
    /// </summary>
    public void FoodEaten()
    {
        if (CanLevelUp())
        {
            foodEaten++;
            if (foodEaten >= GetNecessaryFoodToLevelUp())
            {
                foodEaten = 0;
                LevelUp();
            }
        }
    }

    private int GetNecessaryFoodToLevelUp()
    {
        if (level == DRAGON_LEVEL.LEVEL_1)
        {
            return Managers.Objects.DragonManager.IsDragonLevel2Exist(dragonOrder) ? foodToEatForLvl2Others : foodToEatForLvl2First;
        }
        if (level == DRAGON_LEVEL.LEVEL_2)
        {
            return Managers.Objects.DragonManager.IsDragonLevel3Exist(dragonOrder) ? foodToEatForLvl3Others : foodToEatForLvl3First;
        }
        // Reached only at LEVEL_3, which FoodEaten never queries because CanLevelUp is false
        // there.
        return 999;
    }
    
    /// <summary>
    /// The popup sits 2 units above the dragon for 2 seconds. The sound plays through the
    /// GameObject's AudioSource.
    /// </summary>
    private void ShowLevelUpInfo()
    {
        GameObject go = (GameObject)Instantiate(Managers.Prefabs.dragonLevelUpPrefab);
        go.transform.parent = transform;
        go.transform.localPosition = new Vector3(0, 2, 0);
        Destroy(go, 2.0f);
        audio.clip = levelUpClip;
        audio.Play();
    }
}
