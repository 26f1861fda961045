using UnityEngine;

namespace ShutterStroll.UI
{
    /// <summary>
    /// Menu sounds, played through the AudioSource on the audio manager's object.
    /// </summary>
    public class UIAudio : MonoBehaviour
    {
        [SerializeField] private AudioClip m_SelectClip;
        [SerializeField] private AudioClip m_ClickClip;
        [SerializeField] private AudioClip m_SliderClip;

        private AudioSource m_Source;

        public void Init()
        {
            m_Source = GetComponent<AudioSource>();
        }

        public void OnSelect()
        {
            m_Source.pitch = 1f;
            m_Source.PlayOneShot(m_SelectClip);
        }

        public void OnClick()
        {
            m_Source.pitch = 1f;
            m_Source.PlayOneShot(m_ClickClip);
        }

        public void OnSlider(float value)
        {
            // The pitch follows the slider: 0.5 at the bottom, 1.5 at the top.
            m_Source.pitch = 0.5f + value;
            m_Source.PlayOneShot(m_SliderClip);
        }
    }
}
