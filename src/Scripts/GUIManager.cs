/*
 * Drives the switch between night and day GUI. At night it shows the night panels, enlarges the
 * edit plane's collider, and spawns a fill button over each non-full food rack and a progress
 * indicator over each cave chest; at day it reverses all of this. The same create and destroy
 * coroutines are hooked to the edit manager's events, so the overlays disappear while editing and
 * come back afterwards. DisableNightGUI and EnableNightGUI switch GUI controls off and on while
 * keeping the buy buttons' own enabled flags, and the RefreshTab methods set those flags from the
 * player's unlocks.
 */
using UnityEngine;
using System.Collections;

public class GUIManager : MonoBehaviour
{
    public GameObject shopButton;
    public EditHidingPanelScript editHidingPanel;
    
    public UIButton buyDragon1Button;
    public UIButton buyDragon2Button;
    public UIButton buyDragon3Button;
    public UIButton buyFoodRackButton;
    public UIButton buyChestButton;
    public UIButton buyChefButton;
    public UIButton buyTrollButton;
    public UIButton buyGremlinButton;
    public UIButton buyGnomeButton;
    public UIButton buyChefLockedButton;

    /// <summary>
    /// Snapshot of each buy button's enabled flag, taken by CollectInitialState and written back by
    /// RevertToInitialState. The chef-locked button has no entry here.
    /// </summary>
    private bool buyDragon1ButtonWasEnabled;
    private bool buyDragon2ButtonWasEnabled;
    private bool buyDragon3ButtonWasEnabled;
    private bool buyFoodRackButtonWasEnabled;
    private bool buyChestButtonWasEnabled;
    private bool buyChefButtonWasEnabled;
    private bool buyTrollButtonWasEnabled;
    private bool buyGremlinButtonWasEnabled;
    private bool buyGnomeButtonWasEnabled;

    /// <summary>
    /// True between DisableNightGUI and EnableNightGUI; repeated calls to either method return
    /// early.
    /// </summary>
    private bool disabled;

    /// <summary>
    /// Reaches other managers through Managers, whose static references are filled in its Awake.
    /// Entering edit mode removes the rack and chest overlays, and exiting edit mode recreates
    /// them.
    /// </summary>
    void Start()
    {
        Managers.Objects.EditManager.EditModeEntered += DestroyFillRackButtons;
        Managers.Objects.EditManager.EditModeEntered += DestroyChestProgresses;
        Managers.Objects.EditManager.EditModeExited += CreateFillRackButtons;
        Managers.Objects.EditManager.EditModeExited += CreateChestProgresses;
        Managers.Player.ShopEnabledEvent +=ShowShopButton;
    }

    /// <summary>
    /// Shows the shop button directly from the stored ShopEnabled flag instead of waiting for
    /// ShopEnabledEvent. It is called from the restored-game path of InitializationManager.
    /// </summary>
    public void Restore()
    {
        if (Managers.Player.ShopEnabled)
        {
            ShowShopButton();            
        }
    }

    private void ShowShopButton()
    {
        shopButton.SetActiveRecursively(true);
    }

    public void NightStarted()
    {
        Managers.Objects.NightPanels.GetComponent<TransitionScriptParent>().ShowAll();
        Managers.Objects.MoneyTopPanel.GetComponent<TransitionAction>().TriggerOnManually();        
        Managers.Objects.NightFader.animation.Play("FadeAlphaNight");
        // The edit plane's collider gets a unit size at night; DayStarted shrinks it to 0.001 on
        // each axis, leaving it almost no hit area.
        Managers.Objects.EditPlane.GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);
        Managers.Objects.EditBorders.SetActiveRecursively(true);
        CreateFillRackButtons();
        CreateChestProgresses();
        Managers.Objects.Clock.SetActiveRecursively(false);
        Managers.Objects.StartDay.SetActiveRecursively(true);
    }

    public void DayStarted()
    {
        // The day counter goes up once on every transition to day.
        Managers.Objects.DayCounter.Day++;
        Managers.Objects.NightPanels.GetComponent<TransitionScriptParent>().HideAll();
        Managers.Objects.MoneyTopPanel.GetComponent<TransitionAction>().TriggerOffManually();
        Managers.Objects.NightFader.animation.Play("FadeAlphaDay");
        Managers.Objects.EditPlane.GetComponent<BoxCollider>().size = new Vector3(0.001f, 0.001f, 0.001f);
        Managers.Objects.EditBorders.SetActiveRecursively(false);
        DestroyFillRackButtons();
        DestroyChestProgresses();
        Managers.Objects.StartDay.SetActiveRecursively(false);
        Managers.Objects.Clock.SetActiveRecursively(true);
        Managers.Objects.Clock.GetComponent<Clock>().Reset();
    }

    public void DuskStarted()
    {
        Managers.Objects.NightFader.animation.Play("FadeAlphaInDay");
    }

    #region FillRackButtons
    private void CreateFillRackButtons()
    {
        StartCoroutine(CreateFillRackButtonsCoroutine());
    }

    /// <summary>
    /// Waits one frame (yield return 0) before reading the racks. For each rack that is not full,
    /// it creates a fill button under the FillRacks parent, gives it the audio manager's click and
    /// hover sounds, and links it back to the rack.
    /// </summary>
    private IEnumerator CreateFillRackButtonsCoroutine()
    {
        yield return 0;

        FoodRack[] racks = Managers.Objects.Racks.GetComponentsInChildren<FoodRack>();

        foreach (FoodRack rack in racks)
        {
            if (!rack.IsFull())
            {
                GameObject fillButton = (GameObject)Instantiate(Managers.Prefabs.fillRackButtonPrefab);
                fillButton.transform.parent = Managers.Objects.FillRacks.transform;
                fillButton.GetComponent<UIButton>().soundOnClick = Managers.Audio.ButtonClick;
                fillButton.GetComponent<UIButton>().soundOnOver = Managers.Audio.ButtonHover;

                Vector3 transformingOffset = new Vector3(0, 3, 0);

                Vector3 rackPosition = rack.transform.localPosition;
                // The rack's floor position maps into the GUI plane: x is kept, z is halved into
                // y, then 3 is added to y. Example: a rack at local (-10, 0, -12) gets its button
                // at (-10, -3, 0).
                Vector3 transformedPosition = new Vector3(rackPosition.x, rackPosition.z/2, 0);
                transformedPosition = transformedPosition + transformingOffset;
                
                fillButton.transform.localPosition = transformedPosition;
                
                fillButton.GetComponent<FillRackButton>().rackToFill = rack;
            }
        }
    }

    private void DestroyFillRackButtons()
    {
        StartCoroutine(DestroyFillRackButtonsCoroutine());
    }

    /// <summary>
    /// Waits 0.2 seconds, then plays each button's bubbleDown clip and schedules its destruction
    /// after the clip's length, so the button animates out before it is removed.
    /// </summary>
    private IEnumerator DestroyFillRackButtonsCoroutine()
    {
        yield return new WaitForSeconds(0.2f);

        FillRackButton[] fillButtons = Managers.Objects.FillRacks.GetComponentsInChildren<FillRackButton>();

        foreach (FillRackButton fillButton in fillButtons)
        {
            fillButton.animation.Play("bubbleDown");
            Destroy(fillButton.gameObject, fillButton.animation["bubbleDown"].length);
        }
    }
    #endregion

    #region ChestProgresses
    private void CreateChestProgresses()
    {
        StartCoroutine(CreateChestProgressesCoroutine());
    }

    /// <summary>
    /// Uses the same one-frame wait as the rack buttons, but every cave chest gets an indicator,
    /// whatever its state, holding a reference to its Chest component.
    /// </summary>
    private IEnumerator CreateChestProgressesCoroutine()
    {
        yield return 0;

        GameObject[] chests = Managers.Objects.ChestManager.GetAllCaveChests();

        foreach (GameObject chest in chests)
        {
            GameObject progress = (GameObject) Instantiate(Managers.Prefabs.chestProgressPrefab);
            progress.transform.parent = Managers.Objects.ChestProgresses.transform;

            Vector3 transformingOffset = new Vector3(-1.2f, 2.5f, 0);

            Vector3 chestPosition = chest.transform.localPosition;
            // Uses the same mapping with the offset (-1.2, 2.5). Example: a chest at local (8, 0,
            // 2) gets its indicator at (6.8, 3.5, 0).
            Vector3 transformedPosition = new Vector3(chestPosition.x, chestPosition.z/2, 0);
            transformedPosition = transformedPosition + transformingOffset;

            progress.transform.localPosition = transformedPosition;

            progress.GetComponent<ChestProgressScript>().Chest = chest.GetComponent<Chest>();
        }
    }

    private void DestroyChestProgresses()
    {
        StartCoroutine(DestroyChestProgressesCoroutine());
    }

    private IEnumerator DestroyChestProgressesCoroutine()
    {
        yield return new WaitForSeconds(0.2f);

        ChestProgressScript[] progresses =
            Managers.Objects.ChestProgresses.GetComponentsInChildren<ChestProgressScript>();

        foreach (ChestProgressScript progress in progresses)
        {
            progress.animation.Play("bubbleDown");
            // Delete runs on the indicator right away, while the object itself is destroyed only
            // after the bubbleDown clip's length.
            progress.Delete();
            Destroy(progress.gameObject, progress.animation["bubbleDown"].length);
        }
    }
    #endregion

    /// <summary>
    /// The order of steps matters. The snapshot must be taken before SetEnabledNightGUI(false)
    /// clears every flag. RevertToInitialState then puts the buy buttons back to their snapshot, so
    /// only the other controls stay disabled. The buy buttons are blocked instead by zeroing their
    /// colliders.
    /// </summary>
    public void DisableNightGUI()
    {
        if (disabled)
        {
            return;
        }

        disabled = true;

        editHidingPanel.GuiFrozen = true;

        CollectInitialState();
        SetEnabledNightGUI(false);
        RevertToInitialState();
        FreezeGUI();
    } 

    /// <summary>
    /// Re-enables every GUI control, then restores the buy buttons to the flags saved at the last
    /// DisableNightGUI rather than leaving them all enabled. Finally it gives the buy buttons'
    /// colliders a fixed size again.
    /// </summary>
    public void EnableNightGUI()
    {
        if (!disabled)
        {
            return;
        }

        disabled = false;

        editHidingPanel.GuiFrozen = false;

        SetEnabledNightGUI(true);
        RevertToInitialState();
        UnfreezeGUI();
    } 

    /// <summary>
    /// Sets every UIButton and UIPanelTab under the Gui object. Escape menu buttons are then set to
    /// enabled whatever value is passed; because this runs after the Gui pass, they end up enabled
    /// even if they sit under the Gui object.
    /// </summary>
    private void SetEnabledNightGUI(bool enabled)
    {
        UIButton[] buttons = Managers.Objects.Gui.GetComponentsInChildren<UIButton>();

        foreach (UIButton button in buttons)
        {
            button.controlIsEnabled = enabled;
        }

        UIPanelTab[] tabs = Managers.Objects.Gui.GetComponentsInChildren<UIPanelTab>();

        foreach (UIPanelTab tab in tabs)
        {
            tab.controlIsEnabled = enabled;
        }

        UIButton[] escapeButtons = Managers.Objects.EscapeMenu.GetComponentsInChildren<UIButton>();

        foreach (UIButton escbtn in escapeButtons) {
            escbtn.controlIsEnabled = true;
        }
    }

    private void CollectInitialState()
    {
        buyDragon1ButtonWasEnabled = buyDragon1Button.controlIsEnabled;
        buyDragon2ButtonWasEnabled = buyDragon2Button.controlIsEnabled;
        buyDragon3ButtonWasEnabled = buyDragon3Button.controlIsEnabled;
        buyFoodRackButtonWasEnabled = buyFoodRackButton.controlIsEnabled;
        buyChestButtonWasEnabled = buyChestButton.controlIsEnabled;
        buyChefButtonWasEnabled = buyChefButton.controlIsEnabled;
        buyTrollButtonWasEnabled = buyTrollButton.controlIsEnabled;
        buyGremlinButtonWasEnabled = buyGremlinButton.controlIsEnabled;
        buyGnomeButtonWasEnabled = buyGnomeButton.controlIsEnabled;
    }

    private void RevertToInitialState()
    {
        buyDragon1Button.controlIsEnabled = buyDragon1ButtonWasEnabled;
        buyDragon2Button.controlIsEnabled = buyDragon2ButtonWasEnabled;
        buyDragon3Button.controlIsEnabled = buyDragon3ButtonWasEnabled;
        buyFoodRackButton.controlIsEnabled = buyFoodRackButtonWasEnabled;
        buyChestButton.controlIsEnabled = buyChestButtonWasEnabled;
        buyChefButton.controlIsEnabled = buyChefButtonWasEnabled;
        buyTrollButton.controlIsEnabled = buyTrollButtonWasEnabled;
        buyGremlinButton.controlIsEnabled = buyGremlinButtonWasEnabled;
        buyGnomeButton.controlIsEnabled = buyGnomeButtonWasEnabled;
    }

    /// <summary>
    /// Zeroes the box collider of each buy button, including the chef-locked one. This removes the
    /// button's hit area without touching controlIsEnabled.
    /// </summary>
    private void FreezeGUI()
    {
        buyDragon1Button.GetComponent<BoxCollider>().size = Vector3.zero;
        buyDragon2Button.GetComponent<BoxCollider>().size = Vector3.zero;
        buyDragon3Button.GetComponent<BoxCollider>().size = Vector3.zero;
        buyFoodRackButton.GetComponent<BoxCollider>().size = Vector3.zero;
        buyChestButton.GetComponent<BoxCollider>().size = Vector3.zero;
        buyChefButton.GetComponent<BoxCollider>().size = Vector3.zero;
        buyTrollButton.GetComponent<BoxCollider>().size = Vector3.zero;
        buyGremlinButton.GetComponent<BoxCollider>().size = Vector3.zero;
        buyGnomeButton.GetComponent<BoxCollider>().size = Vector3.zero;
        buyChefLockedButton.GetComponent<BoxCollider>().size = Vector3.zero;
    }

    /// <summary>
    /// UnfreezeGUI writes back this fixed size; the sizes the colliders had before FreezeGUI are
    /// not saved.
    /// </summary>
    private Vector3 unfreezeBoxColliderSize = new Vector3(3, 3, 0.1f);
    private void UnfreezeGUI()
    {
        buyDragon1Button.GetComponent<BoxCollider>().size = unfreezeBoxColliderSize;
        buyDragon2Button.GetComponent<BoxCollider>().size = unfreezeBoxColliderSize;
        buyDragon3Button.GetComponent<BoxCollider>().size = unfreezeBoxColliderSize;
        buyFoodRackButton.GetComponent<BoxCollider>().size = unfreezeBoxColliderSize;
        buyChestButton.GetComponent<BoxCollider>().size = unfreezeBoxColliderSize;
        buyChefButton.GetComponent<BoxCollider>().size = unfreezeBoxColliderSize;
        buyTrollButton.GetComponent<BoxCollider>().size = unfreezeBoxColliderSize;
        buyGremlinButton.GetComponent<BoxCollider>().size = unfreezeBoxColliderSize;
        buyGnomeButton.GetComponent<BoxCollider>().size = unfreezeBoxColliderSize;
        buyChefLockedButton.GetComponent<BoxCollider>().size = unfreezeBoxColliderSize;
    }

    public void EnableJeweleryGUI()
    {
        SetEnabledJeweleryGUI(true);
    }

    public void DisableJeweleryGUI()
    {
        SetEnabledJeweleryGUI(false);
    }

    private void SetEnabledJeweleryGUI(bool enabled)
    {
        UIButton[] buttons = Managers.Objects.Jewelery.GetComponentsInChildren<UIButton>();

        foreach (UIButton button in buttons)
        {
            button.controlIsEnabled = enabled;
        }
    }

    /// <summary>
    /// Each button's final state comes from the second assignment, so a dragon buy button ends up
    /// enabled exactly when IsDragonEnabled returns true for its chapter dragon.
    /// </summary>
    public void RefreshTab1()
    {
        buyDragon1Button.controlIsEnabled = !Managers.Player.IsDragonEnabled(CHAPTER_DRAGON_ORDER.FIRST);
        buyDragon1Button.controlIsEnabled = Managers.Player.IsDragonEnabled(CHAPTER_DRAGON_ORDER.FIRST);
        buyDragon2Button.controlIsEnabled = !Managers.Player.IsDragonEnabled(CHAPTER_DRAGON_ORDER.SECOND);
        buyDragon2Button.controlIsEnabled = Managers.Player.IsDragonEnabled(CHAPTER_DRAGON_ORDER.SECOND);
        buyDragon3Button.controlIsEnabled = !Managers.Player.IsDragonEnabled(CHAPTER_DRAGON_ORDER.THIRD);
        buyDragon3Button.controlIsEnabled = Managers.Player.IsDragonEnabled(CHAPTER_DRAGON_ORDER.THIRD);
    }

    public void RefreshTab2()
    {
        buyChestButton.controlIsEnabled = !Managers.Player.ChestEnabled;
        buyChestButton.controlIsEnabled = Managers.Player.ChestEnabled;
        buyFoodRackButton.controlIsEnabled = !Managers.Player.FoodRackEnabled;
        buyFoodRackButton.controlIsEnabled = Managers.Player.FoodRackEnabled;
        // The chef button ends up enabled only when no chef exists yet and the chef is unlocked.
        buyChefButton.controlIsEnabled =
            !(Managers.Objects.Chef == null && Managers.Player.ChefEnabled);
        buyChefButton.controlIsEnabled =
            Managers.Objects.Chef == null && Managers.Player.ChefEnabled;
        
        // The locked placeholder shows only while the chef is not unlocked and the chef buy
        // button's object is active. Example: with ChefEnabled false and the button active, the
        // placeholder shows; with ChefEnabled true, it is hidden.
        bool showChefLocked = !Managers.Player.ChefEnabled && buyChefButton.gameObject.active;
        buyChefLockedButton.gameObject.SetActiveRecursively(showChefLocked);

        TextMesh text = buyChestButton.GetComponentInChildren<TextMesh>();
        if (text != null)
        {
            // Each price label uses the first TextMesh found among the button's children, and the
            // label is skipped if there is none.
            text.text = "$" + Managers.Objects.ChestManager.GetNextChestPrice();
        }

        text = buyFoodRackButton.GetComponentInChildren<TextMesh>();
        if (text != null)
        {
            text.text = "$" + Managers.Food.GetNextFoodRackPrice();
        }
    }

    /// <summary>
    /// As in the other tabs, the second assignment decides the result: each creature button is
    /// enabled when the player's matching flag is true.
    /// </summary>
    public void RefreshTab3()
    {
        buyTrollButton.controlIsEnabled = !Managers.Player.TrollEnabled;
        buyTrollButton.controlIsEnabled = Managers.Player.TrollEnabled;
        buyGremlinButton.controlIsEnabled = !Managers.Player.GremlinEnabled;
        buyGremlinButton.controlIsEnabled = Managers.Player.GremlinEnabled;
        buyGnomeButton.controlIsEnabled = !Managers.Player.GnomeEnabled;
        buyGnomeButton.controlIsEnabled = Managers.Player.GnomeEnabled;
    }
}
