/*
 * Initialize keeps a shuffled random subset of objectsToPlace, and GetGameObject picks only from
 * that subset, so Initialize must run first.
 */
using NorvaLio;
using NorvaLio.Extensions;
using UnityEngine;

[CreateAssetMenu(menuName = "SOs/ObjectGroup", fileName = "NewObjectGroup")]
public class ObjectGroup : PlaceableObject
{
	public Vector2Int amountRange = new Vector2Int(1, 3);

	GameObject[] preparedObjects;
	public override void Initialize(System.Random rng)
	{
		preparedObjects = objectsToPlace.Shuffle(rng);
		// rng.Next excludes its upper bound, so the default range (1, 3) keeps 1 or 2 objects.
		preparedObjects = preparedObjects.GetRange(0, rng.Next(amountRange.x, amountRange.y));
	}

	public override GameObject GetGameObject(System.Random rng)
	{
		return preparedObjects[rng.Next(preparedObjects.Length)];
	}
}
