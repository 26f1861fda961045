// Stand-in for the engine's UnityEngine.AudioSource: keeps its state, plays no sound (no sound device).
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private float m_Volume = 1f;
        private bool m_Playing;
        private float m_StartTime;

        public AudioClip clip { get; set; }

        public float volume
        {
            get => m_Volume;
            set => m_Volume = Math.Max(0f, Math.Min(1f, value));
        }

        public float pitch { get; set; } = 1f;

        public bool loop { get; set; }

        /// <summary>
        /// True from Play until the clip's length (scaled by pitch) has passed, or for good when looping.
        /// </summary>
        public bool isPlaying => m_Playing && clip != null && (loop || Time.time - m_StartTime < clip.length / Math.Abs(pitch));

        public void Play()
        {
            m_Playing = true;
            m_StartTime = Time.time;
        }

        public void PlayOneShot(AudioClip clip)
        {
            // Nothing to keep: a one-shot does not change the source's own playback.
        }
    }
}
