// Replaces EZ GUI's controls (AutoSpriteControlBase, UIButton, UIPanelTab, UIStateToggleBtn, UISlider, UIProgressBar).
// A control answers the mouse messages that the host sends (OnMouseEnter, OnMouseUpAsButton): when
// controlIsEnabled, hovering plays soundOnOver, a click plays soundOnClick and calls methodToInvoke on
// scriptWithMethodToInvoke (by name, private too).
using System;
using System.Reflection;
using UnityEngine;

public class AutoSpriteControlBase : SpriteBase
{
	public bool controlIsEnabled = true;
	public AudioSource soundOnClick;
	public AudioSource soundOnOver;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";

	protected void OnMouseEnter()
	{
		if (controlIsEnabled && soundOnOver)
			soundOnOver.Play();
	}

	protected void OnMouseUpAsButton()
	{
		if (controlIsEnabled)
			Click();
	}

	protected virtual void Click()
	{
		if (soundOnClick)
			soundOnClick.Play();
		InvokeMethod();
	}

	protected void InvokeMethod()
	{
		if (!scriptWithMethodToInvoke || string.IsNullOrEmpty(methodToInvoke))
			return;
		for (Type t = scriptWithMethodToInvoke.GetType(); t != null; t = t.BaseType) {
			MethodInfo m = t.GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m != null) {
				m.Invoke(scriptWithMethodToInvoke, null);
				return;
			}
		}
		Debug.LogError("UIButton " + name + ": " + scriptWithMethodToInvoke.GetType().Name + " has no method " + methodToInvoke);
	}
}

public class UIButton : AutoSpriteControlBase
{
}

// A tab: a click brings in its panel.
public class UIPanelTab : AutoSpriteControlBase
{
	public UIPanelManager panelManager;
	public UIPanelBase panel;

	protected override void Click()
	{
		if (panelManager && panel)
			panelManager.BringIn(panel);
		base.Click();
	}
}

// A button with stateCount states (0..stateCount-1); a click moves to the next one, then acts as a button.
public class UIStateToggleBtn : AutoSpriteControlBase
{
	public int stateCount = 2;
	int state;

	public int StateNum { get { return state; } }

	public void SetToggleState(int s)
	{
		state = Mathf.Clamp(s, 0, stateCount - 1);
	}

	protected override void Click()
	{
		state = (state + 1) % stateCount;
		base.Click();
	}
}

// A slider of `width` world units from its position to the right; a click sets Value (0..1) from the mouse point.
public class UISlider : AutoSpriteControlBase
{
	public float width = 1f;
	float value;

	public float Value {
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}

	protected override void Click()
	{
		Value = (Engine.MousePoint.x - transform.position.x) / width;
		base.Click();
	}
}

public class UIProgressBar : AutoSpriteControlBase
{
	float value;

	public float Value {
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
}
