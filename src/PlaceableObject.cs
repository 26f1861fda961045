/*
 * Describes how one kind of object is scattered: spacing, height and steepness limits, chance,
 * scale range, and whether whole GameObjects or a merged mesh are placed. The base Initialize does
 * nothing, and GetGameObject returns a random entry of objectsToPlace; subclasses can override
 * both.
 */
using NorvaLio;
using NorvaLio.Extensions;
using UnityEngine;

[CreateAssetMenu(menuName = "SOs/Placeable Object", fileName = "NewPlaceableObject")]
public class PlaceableObject : ScriptableObject
{
	[Header("General Settings")]
	public string groupName;

	public float density;

	[Tooltip("Might fail if density is bigger than size of tile.")] public int poissonTiling;

	[Range(0f, 1f)] public float minimumHeight;

	public ObjectMode mode;

	[Header("Object Mode only")]
	public GameObject[] objectsToPlace;

	[Header("Mesh Mode only")]
	public Mesh mesh;
	public Material material;
	public int amountToMerge;

	public enum ObjectMode
	{
		GameObject,
		Mesh
	}

	[Range(0f, 1f)] public float chance = 1f;

	[Header("Height")]
	public bool onlyAboveSeaLevel = true;
	[Range(0f, 1f)] public float maximumHeight = 1f;

	[Space(12)] public float maximumSteepness = 2f;

	public Vector2 maskBias = new Vector2(.0f, 1f);

	public Vector2 scaleRange = new Vector2(1, 1);

	public virtual void Initialize(System.Random rng)
	{

	}

	public virtual GameObject GetGameObject(System.Random rng)
	{
		// rng.Next(length) gives an index from 0 to length minus one, so objectsToPlace must not
		// be empty.
		return objectsToPlace[rng.Next(objectsToPlace.Length)];
	}
}
