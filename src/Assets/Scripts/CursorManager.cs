/*
 * Instance finds the scene's CursorManager, or on first use makes one on an object carrying
 * DontDestroyObject. The manager keeps the cursor last asked for apart from the one shown, which
 * becomes "system" when Settings turns the game cursor off.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour
{
	public const string DEFAULT_CURSOR = "default";
	public const string SELL_CURSOR = "sell";
	public const string SYSTEM_CURSOR = "system";

	private static CursorManager instance = null;

	public static CursorManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof (CursorManager)) as CursorManager;
				if (instance == null)
				{
					GameObject go = new GameObject();
					go.name = "CursorManager";
					go.AddComponent(typeof(DontDestroyObject));
					instance = (CursorManager) go.AddComponent(typeof(CursorManager));
				}
			}
			return instance;
		}
	}

	private string cursor = DEFAULT_CURSOR;
	private string shownCursor = DEFAULT_CURSOR;

	// the cursor on screen: the game's cursor, or the system's one when the settings turn the game cursor off
	public string ShownCursor
	{
		get { return shownCursor; }
	}

	void Awake()
	{
		ShowCursor();
	}

	/// <summary>
	/// Recomputes only the shown cursor, so calling it after the setting changes restores the
	/// requested cursor without anyone asking for it again.
	/// </summary>
	public void ShowCursor()
	{
		shownCursor = Settings.Instance.GameCursor ? cursor : SYSTEM_CURSOR;
	}

	public void ShowCursor(string cursorName)
	{
		cursor = cursorName;
		ShowCursor();
	}

	public void ShowDefaultCursor()
	{
		ShowCursor(DEFAULT_CURSOR);
	}

	public void ShowSellCursor()
	{
		ShowCursor(SELL_CURSOR);
	}
}
