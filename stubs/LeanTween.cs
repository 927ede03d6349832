// Stand-in for LeanTween, the tween library (no registry serves it): alpha tweens on the Image and
// textAlpha tweens on the Text of a RectTransform, run in the engine's frame loop with a linear ease.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType { easeOutQuad, easeInExpo, easeInOutExpo }

public class LTDescr
{
    internal Graphic target;
    internal float from, to, time, delay, elapsed;

    public LTDescr setFrom(float value) { from = value; return this; }
    public LTDescr setDelay(float seconds) { delay = seconds; return this; }
    public LTDescr setEase(LeanTweenType ease) { return this; }

    /// <summary>Moves the alpha on; true once the tween is done or its target is gone.</summary>
    internal bool Step(float deltaTime)
    {
        if (!target) return true;
        if ((delay -= deltaTime) > 0f) return false;
        elapsed += deltaTime;
        float k = time > 0f ? Math.Min(1f, elapsed / time) : 1f;
        var c = target.color;
        c.a = from + (to - from) * k;
        target.color = c;
        return k >= 1f;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr alpha(RectTransform rectTrans, float to, float time) => Add(rectTrans.GetComponent<Image>(), to, time);
    public static LTDescr textAlpha(RectTransform rectTransform, float to, float time) => Add(rectTransform.GetComponent<Text>(), to, time);

    /// <summary>A tween of time 0 sets its value at once.</summary>
    static LTDescr Add(Graphic target, float to, float time)
    {
        var tween = new LTDescr { target = target, to = to, time = time, from = target ? target.color.a : to };
        if (time > 0f) tweens.Add(tween);
        else tween.Step(0f);
        return tween;
    }

    internal static void Step(float deltaTime) => tweens.RemoveAll(t => t.Step(deltaTime));
}
