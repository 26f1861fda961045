// Stand-in for the LeanTween tween library's LTDescr (one tween and its settings) and LeanTweenType.
using System;

public enum LeanTweenType
{
    linear,
    easeOutQuad,
    easeOutCubic,
    easeOutQuint
}

public class LTDescr
{
    internal readonly UnityEngine.Object target;
    private readonly Func<float> m_Read;
    private readonly Action<float> m_Write;
    private readonly bool m_Angle;
    private readonly float m_Time;
    private float m_From;
    private float m_To;
    private bool m_HasFrom;
    private bool m_Started;
    private float m_Passed;
    private int m_Legs = 1;
    private LeanTweenType m_Ease = LeanTweenType.linear;
    private Action m_OnComplete;
    private Action<object> m_OnCompleteObject;

    internal LTDescr(int id, UnityEngine.Object target, Func<float> read, Action<float> write, float to, float time, bool angle)
    {
        this.id = id;
        this.target = target;
        m_Read = read;
        m_Write = write;
        m_To = to;
        m_Time = time;
        m_Angle = angle;
    }

    public int id { get; }

    public LTDescr setEase(LeanTweenType easeType)
    {
        m_Ease = easeType;
        return this;
    }

    public LTDescr setEaseOutQuint() => setEase(LeanTweenType.easeOutQuint);

    public LTDescr setFrom(float from)
    {
        m_From = from;
        m_HasFrom = true;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        m_OnComplete = onComplete;
        return this;
    }

    /// <summary>
    /// The callback gets the completion parameter, which is null (none is ever set).
    /// </summary>
    public LTDescr setOnComplete(Action<object> onComplete)
    {
        m_OnCompleteObject = onComplete;
        return this;
    }

    /// <summary>
    /// Each loop runs there and back again, so 1 means two legs.
    /// </summary>
    public LTDescr setLoopPingPong(int loops)
    {
        m_Legs = loops * 2;
        return this;
    }

    /// <summary>
    /// Steps the tween; true once its last leg has reached the end value.
    /// </summary>
    internal bool Advance(float deltaTime)
    {
        if (!m_Started)
        {
            // The start value is read when the tween first runs, not when it is created.
            m_Started = true;
            var current = m_Read();
            if (!m_HasFrom)
                m_From = current;
            if (m_Angle)
                m_To = m_From + ShortestTurn(m_To - m_From);
        }

        m_Passed += deltaTime;
        var ratio = m_Time > 0f ? Math.Min(m_Passed / m_Time, 1f) : 1f;
        m_Write(m_From + (m_To - m_From) * Ease(ratio));
        if (ratio < 1f)
            return false;

        if (--m_Legs <= 0)
            return true;

        (m_From, m_To) = (m_To, m_From);
        m_Passed = 0f;
        return false;
    }

    internal void Complete()
    {
        m_OnComplete?.Invoke();
        m_OnCompleteObject?.Invoke(null);
    }

    private float Ease(float t)
    {
        switch (m_Ease)
        {
            case LeanTweenType.easeOutQuad: return 1f - (1f - t) * (1f - t);
            case LeanTweenType.easeOutCubic: return 1f - (float)Math.Pow(1f - t, 3);
            case LeanTweenType.easeOutQuint: return 1f - (float)Math.Pow(1f - t, 5);
            default: return t;
        }
    }

    private static float ShortestTurn(float degrees)
    {
        degrees %= 360f;
        if (degrees > 180f)
            degrees -= 360f;
        else if (degrees < -180f)
            degrees += 360f;
        return degrees;
    }
}
