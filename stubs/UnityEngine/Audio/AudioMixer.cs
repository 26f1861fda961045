// Stand-in for the engine's UnityEngine.Audio AudioMixer and AudioMixerGroup: exposed parameters are kept.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> m_Parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            m_Parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return m_Parameters.TryGetValue(name, out value);
        }
    }

    public class AudioMixerGroup : Object
    {
        /// <summary>
        /// Host: a group of the given mixer (the engine builds these from the mixer asset).
        /// </summary>
        public AudioMixerGroup(AudioMixer mixer)
        {
            audioMixer = mixer;
        }

        public AudioMixer audioMixer { get; }
    }
}
