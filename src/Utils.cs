/*
 * Static LeanTween helpers that slide RectTransforms, copy layout between them and flash a text.
 * Each slide takes 0.5 s with an ease-in-out-back curve. The In variants activate the object
 * before moving so it is visible during the tween, and the Out variants deactivate it only once
 * the tween completes. The money animations tint the text, scale it to 1.1 over 0.4 s, then
 * restore white and scale 1 over another 0.4 s.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Utils
{
	//Extra Tween Functions
	#region RectTransform Functions
	//Only RectTransform movement, using Y axis
	public static void MoveYIn(RectTransform rect, float y)
	{
		rect.gameObject.SetActive(true);
		LeanTween.moveY(rect, y, 0.5f).setEaseInOutBack();
	}

	public static void MoveYOut(RectTransform rect, float y)
	{
		// Deactivation waits for the completion callback; doing it first would hide the panel
		// before it could be seen sliding out.
		LeanTween.moveY(rect, y, 0.5f).setEaseInOutBack().setOnComplete(() =>
		{
			rect.gameObject.SetActive(false);
		});
	}

	//Only RectTransform movement, using X axis
	public static void MoveXIn(RectTransform rect, float x = 0f)
	{
		rect.gameObject.SetActive(true);
		LeanTween.moveX(rect, x, 0.5f).setEaseInOutBack();
	}

	public static void MoveXOut(RectTransform rect, float x)
	{
		LeanTween.moveX(rect, x, 0.5f).setEaseInOutBack().setOnComplete(() =>
		{
			rect.gameObject.SetActive(false);
		});
	}

	public static void MoveYInTimeScaled(RectTransform rect, float y)
	{
		rect.gameObject.SetActive(true);
		// setIgnoreTimeScale drives the tween on unscaled time, so it still plays while
		// Time.timeScale is 0.
		LeanTween.moveY(rect, y, 0.5f).setEaseInOutBack().setIgnoreTimeScale(true);
	}
    #endregion
    #region Extra Functions
    /// <summary>
    /// Only oldRect changes: it takes newRect's anchored position, anchors and pivot, while its
    /// size, rotation and scale stay as they were.
    /// </summary>
    public static void SwapRectTransform(RectTransform oldRect, RectTransform newRect)
	{
		oldRect.anchoredPosition = newRect.anchoredPosition;
		oldRect.anchorMin = newRect.anchorMin;
		oldRect.anchorMax = newRect.anchorMax;
		oldRect.pivot = newRect.pivot;
	}

	public static void MoneyTextAnimUp(Text text)
	{
		text.color = new Color32(0x32, 0xff, 0x00, 255);
		RectTransform rect = text.GetComponent<RectTransform>();
		// The text stays green for the 0.4 s grow and turns white only when the shrink begins, 0.8
		// s in total.
		LeanTween.scale(rect, new Vector3(1.1f, 1.1f, 1f), 0.4f).setOnComplete(() =>
		{
			text.color = new Color32(255, 255, 255, 255);
			LeanTween.scale(rect, new Vector3(1f, 1f, 1f), 0.4f);
		
		});
	}

	/// <summary>
	/// Same timing as MoneyTextAnimUp, but the text is tinted red.
	/// </summary>
	public static void MoneyTextAnimDown(Text text)
	{
		text.color = new Color32(255, 0, 0, 255);
		RectTransform rect = text.GetComponent<RectTransform>();
		LeanTween.scale(rect, new Vector3(1.1f, 1.1f, 1f), 0.4f).setOnComplete(() =>
		{
			text.color = new Color32(255, 255, 255, 255);
			LeanTween.scale(rect, new Vector3(1f, 1f, 1f), 0.4f);
		
		});
	}

    #endregion
}
