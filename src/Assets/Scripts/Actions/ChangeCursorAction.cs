/*
 * Turning on shows the cursor named cursorOn through CursorManager, and turning off returns to the
 * default cursor.
 */
using UnityEngine;

public class ChangeCursorAction : AbstractAction
{
	public string cursorOn = "action";

	protected override void DoTriggerOn ()
	{
		CursorManager.Instance.ShowCursor (cursorOn);
	}

	protected override void DoTriggerOff ()
	{
		CursorManager.Instance.ShowDefaultCursor ();
	}
}
