// Replaces EZ GUI's UIScrollList and its list items (IUIListObject, UIListItem): a list of items made from a prefab
// under the list's object; a click on an item selects it.
using System.Collections.Generic;
using UnityEngine;

public interface IUIListObject
{
	string Text { get; set; }
}

// An item of a list: a button whose text is also shown by the SpriteText in it (if any).
public class UIListItem : UIButton, IUIListObject
{
	public string text = "";
	public UIScrollList list;

	public string Text {
		get { return text; }
		set {
			text = value;
			SpriteText label = GetComponentInChildren<SpriteText>();
			if (label)
				label.Text = value;
		}
	}

	protected override void Click()
	{
		if (list)
			list.Select(this);
		base.Click();
	}
}

public class UIScrollList : MonoBehaviour
{
	readonly List<UIListItem> items = new List<UIListItem>();
	UIListItem selected;

	public int Count { get { return items.Count; } }

	public IUIListObject SelectedItem { get { return selected ? selected : null; } }

	public IUIListObject CreateItem(GameObject prefab, string text)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		go.transform.parent = transform;
		go.name = text; // items are found by their text
		UIListItem item = go.GetComponent<UIListItem>();
		if (!item)
			item = (UIListItem)go.AddComponent(typeof(UIListItem));
		item.list = this;
		item.Text = text;
		items.Add(item);
		return item;
	}

	public void ClearList(bool destroy)
	{
		if (destroy)
			foreach (UIListItem item in items)
				if (item)
					Destroy(item.gameObject);
		items.Clear();
		selected = null;
	}

	public void SetSelectedItem(int index)
	{
		if (index >= 0 && index < items.Count)
			selected = items[index];
	}

	public void Select(UIListItem item)
	{
		if (items.Contains(item))
			selected = item;
	}
}
