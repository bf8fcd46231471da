// Stand-in for the LeanTween tween library, not its code: the tweens the scripts start, advanced
// every frame by a behaviour on a hidden object kept across scenes.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LTDescr
{
    internal GameObject target;
    internal float time, elapsed;
    internal Action<float> apply;
    internal Func<float, float> ease = t => t;
    internal bool pingPong, ignoreTimeScale;
    internal int loops;
    internal Action onComplete;

    public LTDescr setEaseOutBounce()
    {
        ease = t => t < 1f / 2.75f ? 7.5625f * t * t
            : t < 2f / 2.75f ? 7.5625f * (t -= 1.5f / 2.75f) * t + .75f
            : t < 2.5f / 2.75f ? 7.5625f * (t -= 2.25f / 2.75f) * t + .9375f
            : 7.5625f * (t -= 2.625f / 2.75f) * t + .984375f;
        return this;
    }

    public LTDescr setEaseInOutBack()
    {
        const float s = 1.70158f * 1.525f;
        ease = t => t < .5f ? 2f * t * t * ((s + 1f) * 2f * t - s) : .5f * ((t = 2f * t - 2f) * t * ((s + 1f) * t + s) + 2f);
        return this;
    }

    // There and back forever.
    public LTDescr setLoopPingPong() => setLoopPingPong(-1);

    // There and back the given number of times, then complete.
    public LTDescr setLoopPingPong(int loops)
    {
        pingPong = true;
        this.loops = loops;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setIgnoreTimeScale(bool useUnScaledTime)
    {
        ignoreTimeScale = useUnScaledTime;
        return this;
    }

    // Moves the tween on and tells whether it has completed.
    internal bool Advance()
    {
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float legs = elapsed / time;
        bool done = pingPong ? loops >= 0 && legs >= 2 * loops : legs >= 1f;
        int leg = (int)legs;
        float ratio = done ? (pingPong ? 0f : 1f) : !pingPong ? legs : leg % 2 == 0 ? legs - leg : 1f - (legs - leg);
        apply(ease(ratio));
        if (done) onComplete?.Invoke();
        return done;
    }
}

public static class LeanTween
{
    class Runner : MonoBehaviour
    {
        void Update()
        {
            foreach (LTDescr tween in tweens.ToArray())
            {
                // A tween on a destroyed object is dropped; one cancelled meanwhile is skipped.
                if (tween.target == null || (tweens.Contains(tween) && tween.Advance())) tweens.Remove(tween);
            }
        }
    }

    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static GameObject runner;

    static LTDescr Add(GameObject target, float time, Action<float> apply)
    {
        if (runner == null)
        {
            runner = new GameObject("LeanTween", typeof(Runner));
            UnityEngine.Object.DontDestroyOnLoad(runner);
        }
        var tween = new LTDescr { target = target, time = time, apply = apply };
        tweens.Add(tween);
        return tween;
    }

    static float Between(float from, float to, float ratio) => from + (to - from) * ratio;

    public static LTDescr moveX(RectTransform rect, float to, float time)
    {
        float from = rect.anchoredPosition.x;
        return Add(rect.gameObject, time, r => rect.anchoredPosition = new Vector2(Between(from, to, r), rect.anchoredPosition.y));
    }

    public static LTDescr moveY(RectTransform rect, float to, float time)
    {
        float from = rect.anchoredPosition.y;
        return Add(rect.gameObject, time, r => rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, Between(from, to, r)));
    }

    public static LTDescr scale(RectTransform rect, Vector3 to, float time) => scale(rect.gameObject, to, time);

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = gameObject.transform.localScale;
        return Add(gameObject, time, r => gameObject.transform.localScale = from + (to - from) * r);
    }

    public static LTDescr alpha(RectTransform rect, float to, float time) => Fade(rect.GetComponent<Image>(), to, time);

    public static LTDescr textAlpha(RectTransform rect, float to, float time) => Fade(rect.GetComponent<Text>(), to, time);

    static LTDescr Fade(Graphic graphic, float to, float time)
    {
        float from = graphic.color.a;
        return Add(graphic.gameObject, time, r => graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, Between(from, to, r)));
    }

    public static void cancel(GameObject gameObject) => tweens.RemoveAll(t => t.target == gameObject);
}
