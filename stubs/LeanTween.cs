// Stand-in for the LeanTween tweening library: scale, moveLocalX, moveLocalY, value and cancel, with
// the easings the project names, delays, endless ping-pong (each leg takes the tween's time) and
// onComplete. A behaviour on the engine stand-in advances the tweens once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only four easings exist here; the library's LeanTweenType has many more, such as easeInQuad and
/// easeOutBounce.
/// </summary>
public enum LeanTweenType { linear, easeOutBack, easeInBack, easeOutElastic }

public class LTDescr
{
    internal GameObject m_Target;
    internal float m_Time;
    // Reads the start value when the tween begins, and gives how to apply an eased ratio.
    internal Func<Action<float>> m_Begin;
    Action<float> m_Apply;
    LeanTweenType m_Ease = LeanTweenType.linear;
    float m_Delay;
    float m_Passed;
    bool m_PingPong;
    bool m_Back;

    public Action onComplete;

    public LTDescr setEase(LeanTweenType ease)
    {
        m_Ease = ease;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        m_Delay = delay;
        return this;
    }

    public LTDescr setLoopPingPong()
    {
        m_PingPong = true;
        return this;
    }

    /// <summary>Returns true once the tween has finished.</summary>
    internal bool Update(float deltaTime)
    {
        if (m_Delay > 0)
        {
            m_Delay -= deltaTime;
            if (m_Delay > 0)
                return false;
            deltaTime = -m_Delay;
        }
        if (m_Apply == null)
            m_Apply = m_Begin();
        m_Passed += deltaTime;
        float ratio = m_Time > 0 ? Math.Min(1f, m_Passed / m_Time) : 1f;
        m_Apply(Ease(m_Back ? 1f - ratio : ratio));
        if (ratio < 1f)
            return false;
        if (m_PingPong)
        {
            m_Back = !m_Back;
            m_Passed -= m_Time;
            return false;
        }
        if (onComplete != null)
            onComplete();
        return true;
    }

    float Ease(float t)
    {
        const float s = 1.70158f;
        switch (m_Ease)
        {
            case LeanTweenType.easeOutBack:
                t -= 1;
                return t * t * ((s + 1) * t + s) + 1;
            case LeanTweenType.easeInBack:
                return t * t * ((s + 1) * t - s);
            case LeanTweenType.easeOutElastic:
                if (t <= 0 || t >= 1)
                    return t;
                return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
            default:
                return t;
        }
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> s_Tweens = new List<LTDescr>();
    static GameObject s_Driver;

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            Vector3 from = t.localScale;
            return r => t.localScale = from + (to - from) * r;
        });
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            float from = t.localPosition.x;
            return r => { Vector3 p = t.localPosition; p.x = from + (to - from) * r; t.localPosition = p; };
        });
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            float from = t.localPosition.y;
            return r => { Vector3 p = t.localPosition; p.y = from + (to - from) * r; t.localPosition = p; };
        });
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(gameObject, time, () => r => callOnUpdate(from + (to - from) * r));
    }

    public static void cancel(GameObject gameObject)
    {
        s_Tweens.RemoveAll(tween => tween.m_Target == gameObject);
    }

    static LTDescr Add(GameObject gameObject, float time, Func<Action<float>> begin)
    {
        if (s_Driver == null)
        {
            s_Driver = new GameObject("~LeanTween");
            s_Driver.AddComponent<LeanTweenDriver>();
        }
        var tween = new LTDescr { m_Target = gameObject, m_Time = time, m_Begin = begin };
        s_Tweens.Add(tween);
        return tween;
    }

    internal static void Update()
    {
        foreach (var tween in s_Tweens.ToArray())
        {
            if (!s_Tweens.Contains(tween))
                continue;
            if (tween.m_Target == null || tween.Update(Time.deltaTime))
                s_Tweens.Remove(tween);
        }
    }
}

class LeanTweenDriver : MonoBehaviour
{
    void Update()
    {
        LeanTween.Update();
    }
}
