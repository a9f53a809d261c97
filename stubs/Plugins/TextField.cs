// Replaces EZ GUI's keyboard input (IKeyFocusable, EZKeyboardCommitDelegate, UITextField, UIManager): the field that
// UIManager.instance.FocusObject holds takes the typed characters; Return, or Commit(), calls the commit delegate.
using UnityEngine;

/// <summary>
/// UIManager.Update edits the focused field's text from Input.inputString (backspace trims one
/// character, Return or newline commits); unlike EZ GUI, this stub has no caret, length limit or
/// password masking.
/// </summary>
public delegate void EZKeyboardCommitDelegate(IKeyFocusable control);

public interface IKeyFocusable
{
	string Content { get; }
	void SetInputText(string text);
	void Commit();
}

public class UITextField : AutoSpriteControlBase, IKeyFocusable
{
	public string text = "";
	EZKeyboardCommitDelegate commitDelegate;

	public string Content { get { return text; } }

	public void SetInputText(string t)
	{
		text = t;
	}

	public void SetCommitDelegate(EZKeyboardCommitDelegate d)
	{
		commitDelegate = d;
	}

	public void Commit()
	{
		if (commitDelegate != null)
			commitDelegate(this);
		InvokeMethod();
	}

	// a click gives the field the keyboard
	protected override void Click()
	{
		UIManager.instance.FocusObject = this;
	}
}

public class UIManager : MonoBehaviour
{
	static UIManager s_instance;

	public IKeyFocusable FocusObject;

	public static UIManager instance {
		get {
			if (!s_instance)
				s_instance = (UIManager)FindObjectOfType(typeof(UIManager));
			if (!s_instance)
				s_instance = (UIManager)new GameObject("UIManager").AddComponent(typeof(UIManager));
			return s_instance;
		}
	}

	void Update()
	{
		MonoBehaviour field = FocusObject as MonoBehaviour;
		if (!field || !field.gameObject.active)
			return;
		string content = FocusObject.Content;
		bool commit = Input.GetKeyDown(KeyCode.Return);
		foreach (char c in Input.inputString) {
			if (c == '\b') {
				if (content.Length > 0)
					content = content.Substring(0, content.Length - 1);
			} else if (c == '\n' || c == '\r')
				commit = true;
			else
				content += c;
		}
		if (content != FocusObject.Content)
			FocusObject.SetInputText(content);
		if (commit)
			FocusObject.Commit();
	}
}
