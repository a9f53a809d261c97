/*
 * Picks food for a hungry dragon from the food manager and reports the choice to other components
 * through SendMessage. Chosen food is flagged as taken by some dragon. When new food appears, the
 * current claim is released and the search runs again, possibly choosing different food. When the
 * targeted food vanishes, a replacement is sought, and FoodFound or FoodLost is sent.
 */
using UnityEngine;

[RequireComponent(typeof(HungerScript))]
public class FoodHunter : MonoBehaviour
{
    private HungerScript hunger;
    private FoodScript targetFood;

    public bool Hungry
    {
        get { return hunger.IsHungry; }
    }

    void Start()
    {
        hunger = GetComponent<HungerScript>();
    }

    private FoodScript TryToFindFood()
    {
        FoodScript food = null;
        if(Managers.Food.ContainsFood())
        {
            // The manager may still return null, in which case nothing is claimed and null is
            // returned.
            GameObject foodGO = Managers.Food.GetClosestNonChosenFoodFirst(transform.position);
            if(foodGO != null)
            {
                food = foodGO.GetComponent<FoodScript>();
                food.SetChosenByAnyDragon(true);
            }
        }
        return food;
    }

    public void LookForFood()
    {
        targetFood = TryToFindFood();
        if (targetFood != null)
        {
            SendMessage("FoodFound", targetFood.gameObject);
        }
    }

    public void ReleaseTargetFood()
    {
        targetFood = null;
    }

    public bool HasTargetFood()
    {
        return targetFood != null;
    }

    public void FoodCreated()
    {
        if(Hungry)
        {
            if (HasTargetFood())
            {
                // Releases the old claim before searching so the previous target can be picked
                // again.
                targetFood.SetChosenByAnyDragon(false);
            }
            LookForFood();
        }
    }

    public void FoodVanished(FoodScript food)
    {
        if(!Hungry)
        {
            return;
        }
        // Food that vanishes and is not this dragon's target is ignored; Equals also returns false
        // when no target is held.
        if (food.Equals(targetFood))
        {
            targetFood = TryToFindFood();
            if (targetFood != null)
            {
                SendMessage("FoodFound", targetFood.gameObject);
            }
            else
            {
                SendMessage("FoodLost");
            }
        }
    }

}
