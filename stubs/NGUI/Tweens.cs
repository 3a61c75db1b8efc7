// Stand-in for the NGUI package: one-shot tweens that play while enabled.
using UnityEngine;

/// <summary>
/// Plays from the start value to the end value over duration while enabled, in real time unless
/// ignoreTimeScale is off (so a paused game's menus still fade), then stays at the end value and
/// disables itself.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public bool ignoreTimeScale = true;

	private float mFactor;

	/// <summary>Starts over: the factor goes back to 0 and the start value is applied.</summary>
	public void ResetToBeginning()
	{
		mFactor = 0f;
		OnUpdate(0f);
	}

	void Update()
	{
		if (duration > 0f)
			mFactor = Mathf.Clamp01(mFactor + (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / duration);
		else
			mFactor = 1f;

		OnUpdate(mFactor);

		if (mFactor >= 1f)
			enabled = false;
	}

	/// <summary>Applies the value at the given factor (0 = start, 1 = end).</summary>
	protected abstract void OnUpdate(float factor);
}

/// <summary>Tweens the alpha of the UIWidget on this object, or else of the UIPanel on it.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	private UIWidget mWidget;
	private UIPanel mPanel;

	public float value
	{
		get
		{
			Find();
			if (mWidget != null) return mWidget.alpha;
			if (mPanel != null) return mPanel.alpha;
			return 0f;
		}
		set
		{
			Find();
			if (mWidget != null) mWidget.alpha = value;
			else if (mPanel != null) mPanel.alpha = value;
		}
	}

	void Find()
	{
		if (mWidget == null) mWidget = GetComponent<UIWidget>();
		if (mWidget == null && mPanel == null) mPanel = GetComponent<UIPanel>();
	}

	protected override void OnUpdate(float factor)
	{
		value = Mathf.Lerp(from, to, factor);
	}
}

/// <summary>Tweens transform.localPosition.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor)
	{
		value = Vector3.Lerp(from, to, factor);
	}
}
