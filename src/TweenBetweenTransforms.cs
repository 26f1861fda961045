/*
 * Places this object between two transforms by tweenValue, blending position, rotation and scale.
 * Start snaps it to the first transform, Update applies changes, and OnValidate previews edits in
 * the editor.
 */
using UnityEngine;

public class TweenBetweenTransforms : MonoBehaviour
{
	public Transform transformOne;
	public Transform transformTwo;
	[Range(0f, 1f)] public float tweenValue = 0f;

	private float prevValue;

	private void Start()
	{
		transform.SetPositionAndRotation(transformOne.position, transformOne.rotation);
		transform.localScale = transformOne.localScale;
		prevValue = tweenValue;
	}

	private void Update()
	{
		// Skips the work unless tweenValue changed since it was last applied.
		if (tweenValue == prevValue) return;
		transform.SetPositionAndRotation(Vector3.Lerp(transformOne.position, transformTwo.position, tweenValue),
			Quaternion.Lerp(transformOne.rotation, transformTwo.rotation, tweenValue));

		// At runtime scale uses tweenValue squared, so 0.5 moves it a quarter of the way; the
		// editor preview blends scale linearly.
		transform.localScale = Vector3.Lerp(transformOne.localScale, transformTwo.localScale, tweenValue * tweenValue);
		prevValue = tweenValue;
	}

	private void OnValidate()
	{
		transform.SetPositionAndRotation(Vector3.Lerp(transformOne.position, transformTwo.position, tweenValue),
			Quaternion.Lerp(transformOne.rotation, transformTwo.rotation, tweenValue));

		transform.localScale = Vector3.Lerp(transformOne.localScale, transformTwo.localScale, tweenValue);
	}
}
