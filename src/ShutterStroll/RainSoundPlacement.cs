/*
 * Keeps two rain loops at the target's position and sets their volumes each frame from the
 * weather's rain amount. Light rain rises from 0 at 0.3 to 1 at 0.6 and falls back to 0 at 1.
 * Heavy rain rises from 0 at 0.5 to 1 at 1. At an amount of 0.8, light rain plays at 0.5 and heavy
 * rain at 0.6.
 */
using NorvaLio.Extensions;
using UnityEngine;

namespace ShutterStroll {
  [RequireComponent(typeof(AudioSource))]
  public class RainSoundPlacement : MonoBehaviour {
    public AudioSource lightRain;
    public AudioSource heavyRain;
    public WeatherControl weather;
    public Transform target;

    private void Start() {
      StartCoroutine(lightRain.FadeIn(GetLightRainVolume(), 2f));
      StartCoroutine(heavyRain.FadeIn(GetHeavyRainVolume(), 2f));
    }

    private void Update() {
      var pos = target.position;
      transform.localPosition = pos;
      lightRain.volume = GetLightRainVolume();
      heavyRain.volume = GetHeavyRainVolume();
    }

    private float GetLightRainVolume() {
      return Mathf.Min(Mathf.Clamp01(Mathf.InverseLerp(1f, 0.6f, weather.rainAmount)),
        Mathf.Clamp01(Mathf.InverseLerp(0.3f, 0.6f, weather.rainAmount)));
    }

    private float GetHeavyRainVolume() {
      return Mathf.Clamp01(Mathf.InverseLerp(0.5f, 1.0f, weather.rainAmount));
    }
  }
}
