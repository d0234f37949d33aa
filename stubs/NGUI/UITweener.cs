// Stand-in for NGUI's tweens (position, scale, alpha). Not NGUI's code; just what the scripts call.
using System;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float tweenFactor;
	public Direction direction = Direction.Forward;
	bool playing;

	public void Play() { Run(Direction.Forward); }

	public void PlayReverse() { Run(Direction.Reverse); }

	void Run(Direction d)
	{
		direction = d;
		playing = true;
	}

	public void ResetToBeginning()
	{
		// This stub always rewinds to factor 0, while NGUI's ResetToBeginning rewinds to 1 for a
		// tween last played in reverse.
		tweenFactor = 0f;
		Apply(0f);
	}

	void Update()
	{
		if (!playing) return;
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		tweenFactor = Math.Clamp(tweenFactor + (int)direction * step, 0f, 1f);
		Apply(tweenFactor);
		if (tweenFactor == (direction == Direction.Forward ? 1f : 0f)) playing = false;
	}

	protected abstract void Apply(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Apply(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void Apply(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void Apply(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = from + (to - from) * f;
	}
}
