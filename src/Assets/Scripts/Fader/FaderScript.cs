/*
 * Fades this renderer's material as black with changing alpha over duration seconds once StartFade
 * is called: toward maxAlpha for FADE_OUT, or from maxAlpha down to zero for FADE_IN.
 */
using UnityEngine;

public class FaderScript : MonoBehaviour
{
	public enum MODE
	{
		FADE_IN,
		FADE_OUT
	}

	private bool isActive;

	public float maxAlpha = 0.5f;

	public float duration = 1f;

	public FaderScript.MODE mode = FaderScript.MODE.FADE_OUT;

	private float elapsedTime;

	private void Update()
	{
		if (this.isActive)
		{
			this.elapsedTime += Time.deltaTime;
			base.renderer.material.color = new Color(0f, 0f, 0f, this.GetAlpha());
			if (this.elapsedTime >= this.duration)
			{
				this.isActive = false;
				this.FadeDone();
			}
		}
	}

	/// <summary>
	/// Lerp clamps its fraction, so the frame past duration lands on the end value; with maxAlpha
	/// 0.5 and duration 1, FADE_OUT at 0.5 s gives alpha 0.25.
	/// </summary>
	private float GetAlpha()
	{
		if (this.mode == FaderScript.MODE.FADE_IN)
		{
			return Mathf.Lerp(this.maxAlpha, 0f, this.elapsedTime / this.duration);
		}
		return Mathf.Lerp(0f, this.maxAlpha, this.elapsedTime / this.duration);
	}

	public void StartFade()
	{
		this.elapsedTime = 0f;
		this.isActive = true;
	}

	private void FadeDone()
	{
	}
}
