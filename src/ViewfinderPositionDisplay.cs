/*
 * Shows the photo camera's world x and height plus its horizontal and vertical angles every frame,
 * on four lines formatted with F.
 */
using ShutterStroll.Player;
using TMPro;
using UnityEngine;

public class ViewfinderPositionDisplay : MonoBehaviour
{
	[SerializeField] PhotoCamera cam;
	Transform _transform;

	[SerializeField] TextMeshProUGUI textDisplay;

	private void Awake()
	{
		_transform = cam.transform;
	}

	private void Update()
	{
		float x = _transform.position.x;
		float y = _transform.position.y;

		Vector3 flatForward = Vector3.ProjectOnPlane(_transform.forward, Vector3.up).normalized;
		// Unsigned and measured from world forward, so turning left or right by the same amount
		// reads the same value.
		float horizontalAngle = Vector3.Angle(flatForward, Vector3.forward);
		float verticalAngle = Vector3.SignedAngle(_transform.forward, flatForward, _transform.right);

		string text = $"{x:F}\n{y:F}\n{horizontalAngle:F}°\n{verticalAngle:F}°";
		textDisplay.text = text;
	}
}
