// Stand-in for NGUI (tweens): a factor moved each frame toward 1 (forward) or 0 (reverse) and applied to the object.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public float tweenFactor = 0f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mDir = 1f;

	public void Play(bool forward)
	{
		mDir = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	public abstract void Sample(float factor);

	void Update()
	{
		// Advances by Time.deltaTime, so a time scale of 0 stops it. NGUI tweeners ignore the time
		// scale by default and keep moving.
		tweenFactor += mDir * Time.deltaTime / duration;
		if (style == Style.PingPong)
		{
			if (tweenFactor > 1f || tweenFactor < 0f)
			{
				tweenFactor = tweenFactor > 1f ? 2f - tweenFactor : -tweenFactor;
				mDir = -mDir;
			}
		}
		else if (mDir > 0f ? tweenFactor >= 1f : tweenFactor <= 0f)
		{
			tweenFactor = mDir > 0f ? 1f : 0f;
			Sample(tweenFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
			return;
		}
		Sample(tweenFactor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public override void Sample(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public override void Sample(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	// Drives the widget on the same object; with none there is nothing to fade.
	public float alpha
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : 1f; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; }
	}

	public override void Sample(float factor)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}
}
