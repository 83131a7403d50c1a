/*
 * A lazily created singleton that moves alpha linearly from its current value to 0 or 1 each
 * frame. FadeIn targets 1 and, once the fade and the wait have both passed, raises onComplete once
 * with onCompleteParameter; FadeOut targets 0 and raises nothing.
 */
using System;
using UnityEngine;

public class Fader : MonoBehaviour
{
    private static Fader instance_;
    public static Fader instance
    {
        get
        {
            if (instance_ == null) instance_ = new GameObject("Fader").AddComponent<Fader>();
            return instance_;
        }
    }

    public float alpha;
    public event Action<object> onComplete;
    public object onCompleteParameter;

    private float from;
    private float to;
    private float startTime;
    private float duration;
    private float wait;
    private bool fading;
    private bool notify;

    public void FadeIn(float time, float wait)
    {
        begin(1, time, wait, true);
    }

    public void FadeOut(float time)
    {
        begin(0, time, 0, false);
    }

    // Replaces any fade under way.
    private void begin(float target, float time, float waitTime, bool raise)
    {
        from = alpha;
        to = target;
        startTime = Time.time;
        duration = time;
        wait = waitTime;
        notify = raise;
        fading = true;
        // A zero or negative time sets alpha at once; Update's duration check then avoids dividing
        // by zero.
        if (time <= 0) alpha = target;
    }

    void Update()
    {
        if (!fading) return;
        float elapsed = Time.time - startTime;
        // Lerp clamps its fraction, so alpha stays at the target during the wait; e.g. from 0 over
        // 2 seconds, 1 second in gives 0.5.
        alpha = duration > 0 ? Mathf.Lerp(from, to, elapsed / duration) : to;
        // The fade ends only after duration plus wait.
        if (elapsed < duration + wait) return;
        fading = false;
        if (notify && onComplete != null) onComplete(onCompleteParameter);
    }
}
