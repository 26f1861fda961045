/*
 * Opens and closes UI panels by tweening each RectTransform's height between 0 and closedHeight
 * over fadeDuration. Toggle picks the fade-in or fade-out curve from _active, waits for Fade to
 * finish, then flips _active; a call made while a fade runs does nothing.
 */
using System.Collections;
using NorvaLio.Tweenie;
using UnityEngine;
using ContextMenu = UnityEngine.ContextMenu;

public class ScreenFade : MonoBehaviour
{
    public TweenieCurve fadeOutCurve;
    public TweenieCurve fadeInCurve;
    public float fadeDuration;
    public RectTransform[] transforms;
    public float closedHeight = 800;
    private bool _active;
    private bool _inProgress;

    [ContextMenu("Toggle")]
    private void ToggleFromMenu() => StartCoroutine(Toggle());

    public IEnumerator Toggle()
    {
        if (_inProgress) yield break;
        if (_active)
        {
            yield return StartCoroutine(Fade(fadeOutCurve, fadeDuration, true));
        }
        else
        {
            yield return StartCoroutine(Fade(fadeInCurve, fadeDuration, false));
        }
        _active = !_active;
    }
    
    private IEnumerator Fade(TweenieCurve curve, float duration, bool reverse)
    {
        _inProgress = true;
        float startTime= Time.time;
        float endTime = startTime + duration;
        float progress = 0;
        while (progress < 1)
        {
            // A duration of zero or less sets progress to 1 at once, so the loop runs for only one
            // frame.
            progress = duration > 0 ? Mathf.InverseLerp(startTime, endTime, Time.time) : 1;
            foreach (var rectTransform in transforms)
            {
                Vector2 size = rectTransform.sizeDelta;
                // When closing, the curve is read backwards: progress 0.25 samples it at 0.75.
                size.y = closedHeight * Tweenie.Evaluate(reverse ? 1 - progress : progress, curve);
                rectTransform.sizeDelta = size;
            }
            yield return null;
        }
        // Snaps each height to its exact end value after the last sampled frame.
        foreach (var rectTransform in transforms)
        {
            Vector2 size = rectTransform.sizeDelta;
            size.y = reverse ? 0 : closedHeight;
            rectTransform.sizeDelta = size;
        }
        _inProgress = false;
    }
}
