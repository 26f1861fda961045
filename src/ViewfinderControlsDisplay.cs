/*
 * Controls overlay that fades its canvas group in or out over 0.15 seconds. The settings-control
 * event toggles it and the camera-close event hides it, and both listeners are registered only
 * while the component is enabled.
 */
using NorvaLio;
using UnityEngine;
using ShutterStroll.Management;
using TMPro;

public class ViewfinderControlsDisplay : MonoBehaviour
{
	/// <summary>
	/// Tracks the intended state and changes at once, not when the fade finishes.
	/// </summary>
	bool open = false;

	[SerializeField] CanvasGroup canvasGroup;
	[SerializeField] TMP_Text photoText;

	[Header("Events")]
	[SerializeField] ScriptableEvent onCameraSettingsControl;
	[SerializeField] ScriptableEvent onCameraClose;

	[SerializeField] string onePhotoOnlyText;
	[SerializeField] string multiplePhotosText;

	private void Start()
	{
		canvasGroup.alpha = 0f;
	}

	private void OnEnable()
	{
		onCameraSettingsControl.Register(Toggle);
		onCameraClose.Register(Close);
	}

	private void OnDisable()
	{
		onCameraSettingsControl.Unregister(Toggle);
		onCameraClose.Unregister(Close);
	}

	private void Toggle()
	{
		if (!open)
		{
			Open();
		}
		else
		{
			Close();
		}
	}

	private void Open()
	{
		open = true;
		// The text is picked on every open, so it follows the current multiple-photos setting.
		photoText.text = Game.Instance.Settings.AllowMultiplePhotos ? multiplePhotosText : onePhotoOnlyText;
		LeanTween.alphaCanvas(canvasGroup, 1, .15f);
	}

	private void Close()
	{
		open = false;
		LeanTween.alphaCanvas(canvasGroup, 0, .15f);
	}
}
