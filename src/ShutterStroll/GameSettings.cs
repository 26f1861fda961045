/*
 * Holds the player's video, audio, control and game options as an asset, stored key by key in a
 * prefs-backed save file named by saveFileName. Load must run first: it opens the save file, takes
 * the audio manager from Game.Instance and overwrites every field with its stored value or a
 * default, so inspector values only matter until then. Apply pushes resolution, fullscreen,
 * quality level and volumes to the engine and then notifies onSettingsChange subscribers. Save
 * writes the fields back and applies nothing.
 */
using System;
using ShutterStroll.Management;
using NorvaLio.Savefiles;
using UnityEngine;

namespace ShutterStroll {
  [CreateAssetMenu(menuName = "Settings", fileName = "Game Settings")]
  public class GameSettings : ScriptableObject {
    /// <summary>
    /// Each key names one stored value. Renaming a key leaves values saved under the old name
    /// unread, so players fall back to the defaults in Load.
    /// </summary>
    public const string saveFileName = "config";
    public const string settingFullscreen = "fullscreen";
    public const string settingWindowWidth = "width";
    public const string settingWindowHeight = "height";
    public const string settingQuality = "quality";
    public const string settingSupersampling = "supersampling";
    public const string settingMultiplePhotos = "multiplePhotos";
    public const string settingShowCrosshair = "showCrosshair";
    public const string settingHideWatermark = "hideWatermark";
    public const string settingAllowSprinting = "allowSprinting";

    public const string settingVolumeMain = "volumeMain";
    public const string settingVolumeAmbience = "volumeAmbience";
    public const string settingVolumeSound = "volumeSound";

    public const string settingLookInvertX = "invertHorizontal";
    public const string settingLookInvertY = "invertVertical";
    public const string settingLookSensitivity = "lookSensitivity";

    [Header("Video")] public bool Fullscreen = true;
    public int Quality = 2;
    public bool Supersampling;
    public bool ShowCrosshair = true;

    /// <summary>
    /// Three labels in the same order as GraphicsQuality, so the Quality index that Apply hands to
    /// QualitySettings also picks the matching label.
    /// </summary>
    public readonly string[] QualityNames = {
      "+-- Simple", "++- Good", "+++ Pretty"
    };

    [Header("Audio")] public float MasterVolume;
    public float AmbienceVolume;
    public float SoundVolume;
    private AudioManager audioManager;

    [Header("Controls")] public bool LookInvertVertical;
    public bool LookInvertHorizontal;
    public float LookSensitivity = 1f;

    [Header("Game")] public bool AllowMultiplePhotos;
    public bool HideWatermark;
    public bool AllowSprinting;
    public Resolution WindowResolution;
    private PrefsSaveFile saveFile;
    public event Action<GameSettings> onSettingsChange;

    public void Load() {
      saveFile = SaveFiles.GetSaveFile<PrefsSaveFile>(saveFileName);
      audioManager = Game.Instance.audioManager;
      WindowResolution = new Resolution();
      // On first run, fullscreen is on, the window takes the size the screen reports now, quality
      // is BEST (index 2), each volume is 0.75 and sensitivity is 1.
      Fullscreen = saveFile.GetBool(settingFullscreen, true);
      WindowResolution.width = saveFile.GetInt(settingWindowWidth, Screen.width);
      WindowResolution.height = saveFile.GetInt(settingWindowHeight, Screen.height);
      Quality = saveFile.GetInt(settingQuality, (int) GraphicsQuality.BEST);
      Supersampling = saveFile.GetBool(settingSupersampling, false);
      AllowMultiplePhotos = saveFile.GetBool(settingMultiplePhotos);
      ShowCrosshair = saveFile.GetBool(settingShowCrosshair, true);
      HideWatermark = saveFile.GetBool(settingHideWatermark);
      AllowSprinting = saveFile.GetBool(settingAllowSprinting);
      MasterVolume = saveFile.GetFloat(settingVolumeMain, 0.75f);
      AmbienceVolume = saveFile.GetFloat(settingVolumeAmbience, 0.75f);
      SoundVolume = saveFile.GetFloat(settingVolumeSound, 0.75f);
      LookInvertVertical = saveFile.GetBool(settingLookInvertY);
      LookInvertHorizontal = saveFile.GetBool(settingLookInvertX);
      LookSensitivity = saveFile.GetFloat(settingLookSensitivity, 1f);
    }

    /// <summary>
    /// Only resolution, fullscreen, quality and volumes are pushed here. The other options reach
    /// the game through onSettingsChange subscribers or through code that reads the fields, such as
    /// the sprint check in input setup. Subscribers run last, after the engine settings are in
    /// effect.
    /// </summary>
    public void Apply() {
      Screen.SetResolution(WindowResolution.width, WindowResolution.height, Fullscreen);
      QualitySettings.SetQualityLevel(Quality);
      ApplyAudio();
      onSettingsChange?.Invoke(this);
    }

    public void ApplyAudio() {
      // Uses the audio manager captured in Load, so Load has to come first.
      audioManager.SetVolumeFromSlider(MasterVolume, AmbienceVolume, SoundVolume);
    }

    public void Save() {
      saveFile.SetBool(settingFullscreen, Fullscreen);
      saveFile.SetInt(settingWindowWidth, WindowResolution.width);
      saveFile.SetInt(settingWindowHeight, WindowResolution.height);
      saveFile.SetInt(settingQuality, Quality);
      saveFile.SetBool(settingSupersampling, Supersampling);
      saveFile.SetBool(settingMultiplePhotos, AllowMultiplePhotos);
      saveFile.SetBool(settingShowCrosshair, ShowCrosshair);
      saveFile.SetBool(settingHideWatermark, HideWatermark);
      saveFile.SetBool(settingAllowSprinting, AllowSprinting);
      saveFile.SetFloat(settingVolumeMain, MasterVolume);
      saveFile.SetFloat(settingVolumeAmbience, AmbienceVolume);
      saveFile.SetFloat(settingVolumeSound, SoundVolume);
      saveFile.SetBool(settingLookInvertY, LookInvertVertical);
      saveFile.SetBool(settingLookInvertX, LookInvertHorizontal);
      saveFile.SetFloat(settingLookSensitivity, LookSensitivity);
    }

    public enum GraphicsQuality {
      MEDIUM,
      HIGH,
      BEST
    }
  }
}
