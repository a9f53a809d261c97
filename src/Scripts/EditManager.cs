/*
 * Tracks whether the game is in edit mode and keeps a list of position-editable objects.
 * EnterEditMode and ExitEditMode flip the flag, call each registered editable's enter or exit
 * hook, then raise the matching event. Update exits edit mode when the Cancel button is pressed
 * and cancelling is allowed.
 */
using UnityEngine;
using System.Collections.Generic;

public class EditManager : MonoBehaviour
{
    public delegate void EditManagerHandler();
    public event EditManagerHandler EditModeEntered;
    public event EditManagerHandler EditModeExited;

    private bool editing;
    private bool inEditMode;

    /// <summary>
    /// Registered editables are kept in insertion order. Add does not check for duplicates, so an
    /// editable added twice receives each hook twice.
    /// </summary>
    private IList<PositionEditableScript> editables = new List<PositionEditableScript>();

    private static EditManager instance = null;
    private bool canCancelEditMode = true;

    /// <summary>
    /// Looks up the scene instance on the first call and caches it. If none exists, it logs an
    /// error, returns null and searches again on the next call.
    /// </summary>
    public static EditManager GetInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType(typeof(EditManager)) as EditManager;
            if (instance == null)
            {
                Debug.LogError("No EditManager found!");
            }
        }
        return instance;
    }

    public bool Editing
    {
        get { return editing; }
        set { editing = value; }
    }

    public bool InEditMode
    {
        get { return inEditMode; }
    }

    public void AddEditable(PositionEditableScript editable)
    {
        editables.Add(editable);
    }

    public void RemoveEditable(PositionEditableScript editable)
    {
        editables.Remove(editable);
    }

    public void ClearEditables()
    {
        editables.Clear();
    }

    public void EnterEditMode()
    {
        if (inEditMode)
        {
            return;
        }

        inEditMode = true;

        // Changing this list from inside OnEditEnter or OnEditExit would throw, because a List
        // cannot be modified during foreach.
        foreach (PositionEditableScript editable in editables)
        {
            editable.OnEditEnter();
        }

        if (EditModeEntered != null) { EditModeEntered(); }
    }

    public void ExitEditMode()
    {
        if (!inEditMode)
        {
            return;
        }

        inEditMode = false;

        foreach (PositionEditableScript editable in editables)
        {
            editable.OnEditExit();
        }

        if (EditModeExited != null) { EditModeExited(); }
    }

    public bool CanCancelEditMode
    {
        get { return canCancelEditMode; }
        set { canCancelEditMode = value; }
    }

    private void Update()
    {
        if (Input.GetButtonDown("Cancel") && CanCancelEditMode)
        {
            ExitEditMode();
        }
    }
}
