// Stand-in for NGUI: UIPlayTween, which plays the tweens of a target object and reports when they end.
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public bool includeChildren;
	public Direction playDirection = Direction.Forward;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	readonly List<UITweener> mPlaying = new List<UITweener>();

	/// <summary>
	/// Unlike NGUI, no tween group filter or reset on play applies, and a Toggle direction plays
	/// forward instead of toggling each tween.
	/// </summary>
	public void Play(bool forward)
	{
		GameObject go = tweenTarget ? tweenTarget : gameObject;
		if (playDirection == Direction.Reverse)
			forward = !forward;
		mPlaying.Clear();
		foreach (UITweener tw in go.GetComponentsInChildren<UITweener>())
		{
			if (!includeChildren && tw.gameObject != go)
				continue;
			tw.Play(forward);
			mPlaying.Add(tw);
		}
	}

	void Update()
	{
		if (mPlaying.Count == 0)
			return;
		foreach (UITweener tw in mPlaying)
			if (NGUITools.GetActive(tw))
				return;
		mPlaying.Clear();
		EventDelegate.Execute(onFinished);
	}
}
