/*
 * Connects three volume sliders to the settings held by the options menu. Each handler plays a
 * slider sound, stores the value in its setting and applies audio at once. The music slider feeds
 * the ambience volume.
 */
using ShutterStroll.Management;
using UnityEngine;
using UnityEngine.UI;

namespace ShutterStroll.UI
{
    public class VolumeSliders : MonoBehaviour
    {
        public OptionsMenu options;
        public Slider master;
        public Slider music;
        public Slider sound;

        /// <summary>
        /// The parameters come in the order master, music, sound; the options menu passes the
        /// master, ambience and sound volumes in that order.
        /// </summary>
        public void SetSliders(float master, float music, float sound)
        {
            this.master.value = master;
            this.music.value = music;
            this.sound.value = sound;
        }

        /// <summary>
        /// options.settings is set in the options menu's Show, so these handlers expect that menu
        /// to have been shown first.
        /// </summary>
        public void SetMaster(float sliderValue)
        {
            Game.Instance.audioManager.uiAudio?.OnSlider(sliderValue);
            options.settings.MasterVolume = sliderValue;
            options.settings.ApplyAudio();
        }

        public void SetMusic(float sliderValue)
        {
            Game.Instance.audioManager.uiAudio?.OnSlider(sliderValue);
            options.settings.AmbienceVolume = sliderValue;
            options.settings.ApplyAudio();
        }

        public void SetSound(float sliderValue)
        {
            Game.Instance.audioManager.uiAudio?.OnSlider(sliderValue);
            options.settings.SoundVolume = sliderValue;
            options.settings.ApplyAudio();
        }
    }
}
