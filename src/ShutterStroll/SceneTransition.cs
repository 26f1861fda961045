/*
 * Fades the CanvasGroup on this object between transparent and opaque over transitionDuration
 * seconds. Each public coroutine stops any fade still running before starting its own, then yields
 * on the new one so the caller waits for it. FadeToScene ends at alpha 0 and FadeToLoadingScreen
 * at alpha 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace ShutterStroll {
  public class SceneTransition : MonoBehaviour {
    public float transitionDuration = 1f;
    private Coroutine _fadeCoroutine;
    private NorvaLio.EventManager eventManager;
    private CanvasGroup fade;

    private void Start() {
      fade = GetComponent<CanvasGroup>();
    }

    public IEnumerator FadeToScene() {
      if (_fadeCoroutine != null) StopCoroutine(_fadeCoroutine);
      yield return _fadeCoroutine = StartCoroutine(FadeOut());
    }

    public IEnumerator FadeToLoadingScreen() {
      if (_fadeCoroutine != null) StopCoroutine(_fadeCoroutine);
      yield return _fadeCoroutine = StartCoroutine(FadeOut(true));
    }

    private IEnumerator FadeOut(bool reverse = false) {
      float startTime = Time.time;
      float endTime = startTime + transitionDuration;
      // Alpha follows elapsed time: with a 1-second duration, a quarter second in, the reversed
      // fade is at 0.25 and the normal one at 0.75.
      while (Time.time < endTime) {
        if (reverse)
          fade.alpha = Mathf.Lerp(0, 1, Mathf.InverseLerp(startTime, endTime, Time.time));
        else
          fade.alpha = Mathf.Lerp(1, 0, Mathf.InverseLerp(startTime, endTime, Time.time));
        yield return null;
      }

      // Sets the exact end value, since the last frame in the loop stops short of it and a zero
      // duration skips the loop.
      fade.alpha = reverse ? 1 : 0;

      _fadeCoroutine = null;
    }
  }
}
