/*
 * Main-menu profile manager that creates, lists, selects and deletes player profiles held by
 * SaveGameMaster. Start hides all three panels, hooks the name field's commit to NameSet, and
 * either asks for a first name or selects the active profile. Choosing a profile makes it active,
 * reloads saved data into the SaveDataContainer and AchievementManager savers, and updates the
 * cave label. Deletion goes through a confirmation dialog, then falls back to the first remaining
 * profile or to the name setter.
 */
using UnityEngine;

public class PlayerChooserManager : MonoBehaviour {
    
    public GameObject nameSetter;
    public UITextField nameTextField;
    
    public GameObject playerChooser;
    public UIScrollList playerList;
    public GameObject profileItemPrefab;
    
	public SpriteText nameLabel;
    
    public GameObject deleteDialog;
    public SpriteText deleteDialogText;

	// Use this for initialization
	void Start () {
        HideNameSetter();
        HidePlayerChooser();
        HideDeleteDialog();
        nameTextField.SetCommitDelegate(NameSet);
        if (SaveGameMaster.GetProfileCount() == 0)
        {
            ShowNameSetter();
        }
        else
        {
            HideNameSetter();
            ChoosePlayer(SaveGameMaster.GetActiveProfile());
        }
	}
	
    /// <summary>
    /// A rejected name leaves the setter open with no message; an accepted one is created and made
    /// active before the list is refilled, so the list includes it.
    /// </summary>
    private void NameSet(IKeyFocusable field)
    {
        if (IsNameAcceptable(field.Content))
        {
            string name = TransformName(field.Content);
            HideNameSetter();
            SaveGameMaster.CreateProfile(name);
            ChoosePlayer(name);
            RefillPlayerList();
            HidePlayerChooser();
        }
    }

    public void ShowNameSetter()
    {
        // Allows at most 30 profiles; at 30 or more the setter does not open.
        if (SaveGameMaster.GetProfileCount() < 30)
        {
            AudioMMManager.GetInstance().showBoard.Play();
            nameSetter.SetActiveRecursively(true);
            // Gives the text field keyboard focus so typing goes straight into it.
            UIManager.instance.FocusObject = nameSetter.GetComponentInChildren<UITextField>();
        }
    }

    private void HideNameSetter()
    {
        nameSetter.SetActiveRecursively(false);
    }

    /// <summary>
    /// Accepts a non-empty name that exactly matches no existing profile (case-sensitive) and holds
    /// none of the listed symbols; "Ann" passes and "Ann!" fails on '!'.
    /// </summary>
    private bool IsNameAcceptable(string name)
    {
        string[] profiles = SaveGameMaster.GetProfiles();
        bool hasDuplicates = false;
        // A null profile list counts as having no duplicates.
        if (profiles != null)
        {
            foreach (string profile in profiles)
            {
                if (profile.Equals(name))
                {
                    hasDuplicates = true;
                }
            }
        }
        return (name.Length > 0) && !hasDuplicates && !ContainsSymbols(name, new char[] { '/', '\\', '@', '#', '$', '%', '^', '&', '*', '(', ')', ',', '.', ';', '\'', '"', '!', '?', '<', '>', '|' });
    }

    private bool ContainsSymbols(string name, char[] symbols)
    {
        foreach (char symbol in symbols)
        {
            if (name.Contains(symbol.ToString()))
            {
                return true;
            }
        }
        return false;
    }
    
    private string TransformName(string name)
    {
        return name;
    }

    private void ChoosePlayer(string name)
    {
        SaveGameMaster.SetActiveProfile(name);
        ReloadProfileTier();
        // The label reads the name, "'s", a line break, then the localized "cave" text.
        nameLabel.Text = name + "'s \n" + Languages.Instance.GetLocalizedString("cave");
    }

    public void ShowPlayerChooser()
    {
        playerChooser.SetActiveRecursively(true);
        RefillPlayerList();
        AudioMMManager.GetInstance().showBoard.Play();
    }

    public void HidePlayerChooser()
    {
        playerChooser.SetActiveRecursively(false);
    }

    private void RefillPlayerList()
    {
        RefillPlayerList(0);
    }

    /// <summary>
    /// Rebuilds the list from SaveGameMaster.GetProfiles and selects the item at index
    /// selectProfile, 0 by default.
    /// </summary>
    private void RefillPlayerList(int selectProfile)
    {
        if (playerList.Count > 0)
        {
            playerList.ClearList(true);
        }
        foreach(string profile in SaveGameMaster.GetProfiles())
        {
            playerList.CreateItem(profileItemPrefab, profile);
        }
        if (playerList.Count > 0)
        {
            playerList.SetSelectedItem(selectProfile);
        }
        // Keeps a chooser that was hidden still hidden after items are added to it.
        if (!playerChooser.active)
        { 
            HidePlayerChooser();
        }
    }

    public void PlayerChosenClicked()
    {
        if (playerList.SelectedItem != null)
        {
            // An item's Text is the profile name it was created with in RefillPlayerList.
            ChoosePlayer(playerList.SelectedItem.Text);
            HidePlayerChooser();
        }
    }

    public void DeletePlayerClicked()
    {
        if (playerList.SelectedItem != null)
        {
            ShowDeleteDialog(playerList.SelectedItem.Text);
        }
    }

    private void ShowDeleteDialog(string name)
    {
        deleteDialog.SetActiveRecursively(true);
        deleteDialogText.Text = Languages.Instance.GetLocalizedString("deletePlayerMM") + " " + name + "?";
        AudioMMManager.GetInstance().showBoard.Play();
    }

    private void HideDeleteDialog()
    {
        deleteDialog.SetActiveRecursively(false);
    }

    public void DeletePlayerConfirmed()
    {

        if (playerList.SelectedItem != null)
        {
            GameUtils.DeleteProfile(playerList.SelectedItem.Text);
        }
        HideDeleteDialog();
        // Selects the first remaining profile, or reopens the name setter when none remain.
        if (SaveGameMaster.GetProfileCount() > 0)
        {
            RefillPlayerList();
            ChoosePlayer(SaveGameMaster.GetProfiles()[0]);
        }
        else
        {
            ShowNameSetter();
        }
    }

    private void ReloadProfileTier()
    {
        GameDataSaver gameDataSaver = SaveDataContainer.Instance.GetComponent<GameDataSaver>();
        // Loads slot 0 of the active profile, so ChoosePlayer must call SetActiveProfile before
        // this.
        gameDataSaver.Load(SaveGameMaster.GetActiveProfile(), 0, string.Empty);
        gameDataSaver = AchievementManager.GetInstance().GetComponent<GameDataSaver>();
        gameDataSaver.Load(SaveGameMaster.GetActiveProfile(), 0, string.Empty);
    }
}
