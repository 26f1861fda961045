/*
 * Settings screen that copies the shared game settings into its controls when shown. When hidden
 * with apply set, it writes them back, saves and applies them. The resolution list is the screen's
 * supported modes in reverse order, and the dropdown index maps straight into that array. Volume
 * sliders apply audio at once through their own handlers. The quality button edits the settings
 * object directly without applying it, and every other control is read back only in Hide.
 */
using ShutterStroll.Management;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ShutterStroll.UI
{
    public class OptionsMenu : UIScreen
    {
        [HideInInspector]
        public GameSettings settings;

        [Header("Menu Elements")]
        public TextMeshProUGUI qualityButton;
        public TMP_Dropdown resolutionDropdown;
        public VolumeSliders sliders;
        public Slider sensitivitySlider;
        public Toggle fullscreenToggle;
        public Toggle supersamplingToggle;
        public Toggle allowMultiplePhotosToggle;
        public Toggle invertVerticalToggle;
        public Toggle invertHorizontalToggle;
        public Toggle showCrosshairToggle;
        public Toggle hideWatermarkToggle;
        public Toggle allowSprintingToggle;



        private Resolution[] resolutions;
        public override void Show()
        {
            base.Show();
            settings = Game.Instance.Settings;
            resolutions = Screen.resolutions;
            // Reversed in place; the dropdown options and the index read back in UIToSettings both
            // refer to this reversed order.
            Array.Reverse(resolutions);
            PopulateUI(settings);
            // Gives the first toggle navigation focus so keyboard or gamepad input works as soon
            // as the menu opens.
            fullscreenToggle.Select();
        }

        public void Hide(bool apply = true)
        {
            // Hide(false) discards edits made in the controls without saving or applying them; the
            // pause menu closes this screen that way.
            if (apply)
            {
                UIToSettings();
                settings.Save();
                settings.Apply();
            }
            base.Hide();
        }


        private void UIToSettings()
        {
            // Covers Hide being called before Show has set the settings reference.
            if (!settings)
            {
                settings = Game.Instance.Settings;
            }
            settings.Fullscreen = fullscreenToggle.isOn;
            settings.Supersampling = supersamplingToggle.isOn;
            settings.LookSensitivity = sensitivitySlider.value;
            settings.AllowMultiplePhotos = allowMultiplePhotosToggle.isOn;
            settings.LookInvertHorizontal = invertHorizontalToggle.isOn;
            settings.LookInvertVertical = invertVerticalToggle.isOn;
            settings.ShowCrosshair = showCrosshairToggle.isOn;
            settings.HideWatermark = hideWatermarkToggle.isOn;
            settings.AllowSprinting = allowSprintingToggle.isOn;
            settings.WindowResolution = resolutions[resolutionDropdown.value];
        }

        private void PopulateUI(GameSettings settings)
        {
            // Quality is used as an index into QualityNames, so it must lie within that array.
            qualityButton.text = settings.QualityNames[settings.Quality];
            sliders.SetSliders(settings.MasterVolume, settings.AmbienceVolume, settings.SoundVolume);
            sensitivitySlider.value = settings.LookSensitivity;
            resolutionDropdown.options = GetResolutionOptions();
            resolutionDropdown.value = GetResolutionIndex();
            fullscreenToggle.isOn = settings.Fullscreen;
            supersamplingToggle.isOn = settings.Supersampling;
            invertHorizontalToggle.isOn = settings.LookInvertHorizontal;
            invertVerticalToggle.isOn = settings.LookInvertVertical;
            allowMultiplePhotosToggle.isOn = settings.AllowMultiplePhotos;
            showCrosshairToggle.isOn = settings.ShowCrosshair;
            hideWatermarkToggle.isOn = settings.HideWatermark;
            allowSprintingToggle.isOn = settings.AllowSprinting;
        }

        public void ToggleQuality()
        {
            settings.Quality++;
            // Wraps the index around: with three names, 2 goes to 3 and then to 3 % 3 = 0.
            settings.Quality = settings.Quality % settings.QualityNames.Length;
            qualityButton.text = settings.QualityNames[settings.Quality];
        }

        List<TMP_Dropdown.OptionData> GetResolutionOptions()
        {
            List<TMP_Dropdown.OptionData> options = new List<TMP_Dropdown.OptionData>();

            foreach (Resolution resolution in resolutions)
            {
                options.Add(new TMP_Dropdown.OptionData(resolution.width.ToString() + "x" + resolution.height.ToString()));
            }

            return options;
        }

        int GetResolutionIndex()
        {
            // The current mode is found only on an exact match with a listed entry; with no match
            // the dropdown falls back to index 0, the first entry of the reversed list.
            int index = Array.IndexOf(resolutions, Screen.currentResolution);

            if (index >= 0)
            {
                return index;
            }

            return 0;
        }
    }
}
