/*
 * Mirrors the photo camera's focus state in the viewfinder with two fill bars, one for aperture
 * and one for focus distance, plus a coloured autofocus label. These refresh every frame and once
 * more when the camera-open event fires, which updates them right away when the camera opens.
 */
using ShutterStroll.Player;
using NorvaLio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ViewfinderFocusDisplay : MonoBehaviour
{
	public PhotoCamera cam;

	[Header("Aperture")]
	[SerializeField] Image apertureSlider;

	[Header("Focus Distance")]
	[SerializeField] Image distanceSlider;

	[Header("Autofocus")]
	[SerializeField] TextMeshProUGUI autofocusIndicator;
	[SerializeField] Color activeColor;
	[SerializeField] Color inactiveColor;

	[Header("Events")]
	[SerializeField] ScriptableEvent onCameraOpen;
	[SerializeField] ScriptableEvent onCameraClose;

	private void OnEnable()
	{
		onCameraOpen.Register(Initialize);
	}

	private void OnDisable()
	{
		onCameraOpen.Unregister(Initialize);
	}


	void Initialize()
	{
		UpdateAutofocusIndicator();
		UpdateSliders();
	}

	void Update()
	{
		UpdateAutofocusIndicator();
		UpdateSliders();
	}

	private void UpdateSliders()
	{
		// Aperture fill is inverted, so a normalized aperture of 0.25 fills three quarters of the
		// bar.
		apertureSlider.fillAmount = 1f - cam.NormalizedFocusAperture;
		distanceSlider.fillAmount = cam.NormalizedFocusDistance;
	}

	private void UpdateAutofocusIndicator()
	{
		// Locked focus shows the inactive colour.
		autofocusIndicator.color = cam.focusLocked ? inactiveColor : activeColor;
	}

	/// <summary>
	/// Sample values for previewing the layout in the editor.
	/// </summary>
	private void OnValidate()
	{
		autofocusIndicator.color = inactiveColor;
		apertureSlider.fillAmount = .66f;
		distanceSlider.fillAmount = .33f;
	}
}
