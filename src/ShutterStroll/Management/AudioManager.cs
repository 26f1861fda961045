/*
 * Drives three audio mixer volumes from slider values. Init stores the game, applies the saved
 * volume settings, then fetches and initializes the UIAudio component on the same object. Slider
 * values are converted to decibels before being written to the mixers' exposed parameters.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using ShutterStroll.UI;

namespace ShutterStroll.Management
{
    public class AudioManager : MonoBehaviour
    {
        [Header("Mixers")]
        public AudioMixerGroup masterGroup;
        public AudioMixerGroup musicGroup;
        public AudioMixerGroup soundGroup;

        [Header("Clips")]
        [HideInInspector]
        public UIAudio uiAudio;

        private Game game;

        /// <summary>
        /// A UIAudio component must be on this object, as the GetComponent result is used directly.
        /// </summary>
        public void Init(Game manager)
        {
            game = manager;

            ApplyVolume(game.Settings);
            uiAudio = GetComponent<UIAudio>();
            uiAudio.Init();
        }

        private void ApplyVolume(GameSettings settings)
        {
            // The music mixer is fed the ambience volume setting.
            SetVolumeFromSlider(settings.MasterVolume, settings.AmbienceVolume, settings.SoundVolume);
        }

        public void SetVolumeFromSlider(float master, float music, float sound)
        {
            // These parameter names must match the exposed parameters on the mixer assets.
            masterGroup.audioMixer.SetFloat("MasterVolume", LinearToLog(master));
            musicGroup.audioMixer.SetFloat("MusicMasterVolume", LinearToLog(music));
            soundGroup.audioMixer.SetFloat("SoundMasterVolume", LinearToLog(sound));
        }

        //Convert to logarithmic scale because humans perceive audio like that
        private static float LinearToLog(float i)
        {
            // Clamping avoids taking the log of zero: 1 gives 0 dB, 0.5 gives about -6 dB, and 0
            // or below is treated as 0.001, which is -60 dB.
            i = Mathf.Clamp(i, 0.001f, 1f);
            return Mathf.Log10(i) * 20;
        }

        /// <summary>
        /// Inverse of LinearToLog within the clamped range: -6.02 dB gives about 0.5.
        /// </summary>
        private static float LogToLinear(float i) {
            return Mathf.Pow(10, i / 20f);
        }
    }
}
