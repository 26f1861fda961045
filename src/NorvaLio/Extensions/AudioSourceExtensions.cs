/*
 * Playback helpers for an AudioSource: two pick a random pitch before playing, and two fade-in
 * coroutines, which the caller must run with StartCoroutine, raise the volume over a duration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace NorvaLio.Extensions
{
    public static class AudioSourceExtensions
    {
        public static void PlayRandomPitch(this AudioSource source, float pitchMin, float pitchMax)
        {
            var pitch = Random.Range(pitchMin, pitchMax);
            // The chosen pitch stays on the source and affects later plays until it is changed.
            source.pitch = pitch;
            source.Play();
        }

        public static void PlayOneShot(this AudioSource source, AudioClip clip, float pitchMin, float pitchMax)
        {
            var pitch = Random.Range(pitchMin, pitchMax);
            source.pitch = pitch;
            source.PlayOneShot(clip);
        }

        public static IEnumerator FadeIn(this AudioSource source, float duration)
		{
			// Unscaled time keeps the fade running while the time scale is zero; a zero or
			// negative duration skips the loop and sets the final volume at once.
			var start = Time.unscaledTime;
			var end = start + duration;

			while (Time.unscaledTime < end)
			{
				source.volume = Mathf.InverseLerp(start, end, Time.unscaledTime);
				yield return null;
			}

			source.volume = 1.0f;
		}

		public static IEnumerator FadeIn(this AudioSource source, float volume, float duration)
		{
			var start = Time.unscaledTime;
			var end = start + duration;

			while (Time.unscaledTime < end)
			{
				var progress = Mathf.InverseLerp(start, end, Time.unscaledTime);
				// Halfway through, a target volume of 0.8 gives 0.4.
				source.volume = volume * progress;
				yield return null;
			}

			source.volume = volume;
		}
	}
}
