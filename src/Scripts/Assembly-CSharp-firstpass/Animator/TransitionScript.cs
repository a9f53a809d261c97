/*
 * Slides the object between local positions with iTween and keeps one path for showing and one for
 * hiding. Show and Hide each set shown, jump to their start position and stop any tween already on
 * the object so the two moves never overlap. They then tween to the end position with their own
 * delay, time and ease type.
 */
using UnityEngine;

public class TransitionScript : MonoBehaviour
{
	/// <summary>
	/// Reports the last call to Show or Hide at once, not whether its move has finished.
	/// </summary>
	public bool IsShown
	{
		get
		{
			return this.shown;
		}
	}

	private void Start()
	{
		// When showAtStart is off, nothing moves until Show or Hide is called.
		if (this.showAtStart)
		{
			this.Show();
		}
	}

	public void Show()
	{
		this.shown = true;
		base.gameObject.transform.localPosition = this.startPositionShow;
		iTween.Stop(base.gameObject);
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"islocal",
			true,
			"position",
			this.endPositionShow,
			"delay",
			this.delayShow,
			"time",
			this.timeShow,
			"easetype",
			this.typeShow
		}));
	}

	public void Hide()
	{
		this.shown = false;
		base.gameObject.transform.localPosition = this.startPositionHide;
		iTween.Stop(base.gameObject);
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"islocal",
			true,
			"position",
			this.endPositionHide,
			"delay",
			this.delayHide,
			"time",
			this.timeHide,
			"easetype",
			this.typeHide
		}));
	}

	public float delayShow;

	public float delayHide;

	private bool shown;

	public bool showAtStart = true;

	public float timeShow = 1f;

	public float timeHide = 1f;

	public Vector3 startPositionShow = default(Vector3);

	public Vector3 endPositionShow = default(Vector3);

	public Vector3 startPositionHide = default(Vector3);

	public Vector3 endPositionHide = default(Vector3);

	public iTween.EaseType typeShow = iTween.EaseType.linear;

	public iTween.EaseType typeHide = iTween.EaseType.linear;
}
