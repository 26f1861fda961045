// Stand-in for the engine's UnityEngine.AudioClip (length only; no samples are kept).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }
}
