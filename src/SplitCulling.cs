/*
 * Sets the main camera's cull distance for the Grass layer to grassDistance; other layers get
 * zero, which means the far clip plane.
 */
using UnityEngine;

public class SplitCulling : MonoBehaviour
{
	public float grassDistance = 25f;

	private void Awake()
	{
		UpdateCullDistances();
	}

	private void OnValidate()
	{
		UpdateCullDistances();
	}

	private void UpdateCullDistances()
	{
		Camera cam = Camera.main;
		float[] cullDistances = new float[32];
		cullDistances[LayerMask.NameToLayer("Grass")] = grassDistance;
		cam.layerCullDistances = cullDistances;
	}
}
