// Stand-in for NGUI's tweens: UITweener and TweenPosition, TweenAlpha, TweenScale. An enabled tweener
// moves its factor by Time.deltaTime / duration each Update (after its delay), sets the value it drives
// by linear interpolation from "from" to "to", and once its duration has passed sets exactly the end
// state ("to" playing forward, "from" playing in reverse), disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    bool mReverse;
    bool mDelayStarted;
    float mDelayLeft;

    /// <summary>Sets the value this tween drives for a factor from 0 ("from") to 1 ("to").</summary>
    protected abstract void Sample(float factor);

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mReverse = !forward;
        enabled = true;
        Sample(mFactor);
    }

    void Update()
    {
        if (!mDelayStarted)
        {
            mDelayStarted = true;
            mDelayLeft = delay;
        }
        float dt = Time.deltaTime;
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= dt;
            if (mDelayLeft > 0f) return;
            dt = -mDelayLeft;
            mDelayLeft = 0f;
        }
        float step = duration > 0f ? dt / duration : 1f;
        mFactor = Mathf.Clamp01(mFactor + (mReverse ? -step : step));
        bool finished = mReverse ? mFactor <= 1e-4f : mFactor >= 1f - 1e-4f;
        if (!finished)
        {
            Sample(mFactor);
            return;
        }
        mFactor = mReverse ? 0f : 1f;
        Sample(mFactor);
        enabled = false;
        EventDelegate.Execute(onFinished);
    }
}

/// <summary>Moves the object's localPosition from "from" to "to".</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor) { transform.localPosition = from + (to - from) * factor; }
}

/// <summary>Scales the object's localScale from "from" to "to".</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float factor) { transform.localScale = from + (to - from) * factor; }
}

/// <summary>Fades the alpha of the widget or panel on the same object from "from" to "to".</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float factor)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null) rect.alpha = from + (to - from) * factor;
    }
}
