// Replaces EZ GUI's panels (UIPanelBase, UIPanelManager): the manager shows one of the panels on its children at a
// time; BringIn(panel) activates that panel's object (recursively) and deactivates the one shown.
using System.Collections.Generic;
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
}

public class UIPanelManager : MonoBehaviour
{
	public UIPanelBase initialPanel;
	UIPanelBase current;

	void Start()
	{
		if (initialPanel)
			BringIn(initialPanel);
	}

	List<UIPanelBase> Panels()
	{
		List<UIPanelBase> panels = new List<UIPanelBase>();
		foreach (Transform child in transform) {
			UIPanelBase panel = child.GetComponent<UIPanelBase>();
			if (panel)
				panels.Add(panel);
		}
		return panels;
	}

	public void BringIn(UIPanelBase panel)
	{
		if (current && current != panel)
			current.gameObject.SetActiveRecursively(false);
		foreach (UIPanelBase other in Panels())
			if (other != panel && other.gameObject.active)
				other.gameObject.SetActiveRecursively(false);
		panel.gameObject.SetActiveRecursively(true);
		current = panel;
	}

	// brings in the panel after the one shown (the first when none is); false at the last
	public bool MoveForward()
	{
		List<UIPanelBase> panels = Panels();
		int next = current ? panels.IndexOf(current) + 1 : 0;
		if (next >= panels.Count)
			return false;
		BringIn(panels[next]);
		return true;
	}
}
