/*
 * Counter-rotates an indicator against the photo camera's roll and tints it when the roll is near
 * a multiple of 90 degrees.
 */
using ShutterStroll.Player;
using UnityEngine;
using UnityEngine.UI;

public class ViewfinderAlignmentDisplay : MonoBehaviour
{
	[SerializeField] PhotoCamera cam;
	Transform _camTransform;

	[SerializeField] Image image;

	[Header("Alignment Options")]
	[SerializeField] float alignmentTolerance = 1f;

	[SerializeField] Color baseColor;
	[SerializeField] Color alignedColor;

	private void Awake()
	{
		_camTransform = cam.photoCam.transform;
	}

	private void Update()
	{
		var angle = _camTransform.rotation.eulerAngles.z;

		var rotation = new Vector3(0f, 0f, -angle);

		transform.rotation = Quaternion.Euler(rotation);

		angle %= 90f;
		// eulerAngles.z lies in 0 to 360, so the remainder lies in 0 to 90; with tolerance 1, a
		// roll of 179.5 leaves 89.5 and counts as aligned.
		var isAligned = Mathf.Abs(angle) < alignmentTolerance || 90f - angle < alignmentTolerance;
		image.color = isAligned ? alignedColor : baseColor;
	}

	private void OnValidate()
	{
		image.color = baseColor;
	}
}
