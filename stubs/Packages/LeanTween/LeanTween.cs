// Stand-in for the LeanTween tween library's LeanTween class; tweens advance with the frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
    private static LeanTweenRunner s_Runner;
    private static int s_LastId;

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        return Add(canvasGroup, () => canvasGroup.alpha, v => canvasGroup.alpha = v, to, time);
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, () => t.localPosition.x, v => { var p = t.localPosition; p.x = v; t.localPosition = p; }, to, time);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, () => t.localPosition.y, v => { var p = t.localPosition; p.y = v; t.localPosition = p; }, to, time);
    }

    /// <summary>
    /// Turns the x euler angle the short way round; y and z stay as they were at the start.
    /// </summary>
    public static LTDescr rotateX(GameObject gameObject, float to, float time)
    {
        var t = gameObject.transform;
        var start = Vector3.zero;
        return Add(gameObject, () => (start = t.rotation.eulerAngles).x, v => t.rotation = Quaternion.Euler(v, start.y, start.z), to, time, true);
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        var t = gameObject.transform;
        var start = Vector3.zero;
        return Add(gameObject, () => (start = t.rotation.eulerAngles).z, v => t.rotation = Quaternion.Euler(start.x, start.y, v), to, time, true);
    }

    /// <summary>
    /// Tweens a 0..1 ratio between the local scale at the start and the target.
    /// </summary>
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        var t = gameObject.transform;
        var start = Vector3.zero;
        return Add(gameObject, () => { start = t.localScale; return 0f; }, v => t.localScale = start + (to - start) * v, 1f, time);
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(gameObject, () => from, callOnUpdate, to, time);
    }

    /// <summary>
    /// True while the tween with that id has not finished.
    /// </summary>
    public static bool isTweening(int uniqueId)
    {
        return s_Runner != null && s_Runner.tweens.Exists(tween => tween.id == uniqueId);
    }

    private static LTDescr Add(UnityEngine.Object target, Func<float> read, Action<float> write, float to, float time, bool angle = false)
    {
        // The runner lives on a hidden object that survives scene loads; a reset engine gets a new one.
        if (s_Runner == null)
        {
            var host = new GameObject("LeanTween");
            UnityEngine.Object.DontDestroyOnLoad(host);
            s_Runner = host.AddComponent<LeanTweenRunner>();
        }

        var tween = new LTDescr(++s_LastId, target, read, write, to, time, angle);
        s_Runner.tweens.Add(tween);
        return tween;
    }
}

/// <summary>
/// Advances the tweens each frame by Time.deltaTime; a tween whose target was destroyed is dropped.
/// </summary>
internal class LeanTweenRunner : MonoBehaviour
{
    internal readonly List<LTDescr> tweens = new List<LTDescr>();

    private void Update()
    {
        foreach (var tween in tweens.ToArray())
        {
            if (tween.target == null)
            {
                tweens.Remove(tween);
                continue;
            }
            if (!tween.Advance(Time.deltaTime))
                continue;

            tweens.Remove(tween);
            tween.Complete();
        }
    }
}
