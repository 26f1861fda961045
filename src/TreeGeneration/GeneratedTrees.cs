/*
 * Placeable object that builds treesToGenerate trees once through the scene's TreeFactory and then
 * hands out one of them at random per request. Initialize must run before GetGameObject. Both draw
 * from the passed generator, so the same seed and call order give the same trees and picks.
 */
using UnityEngine;

namespace TreeGeneration {
  [CreateAssetMenu(menuName="SOs/Tree Generation Object", fileName = "NewTreeGenerationObject")]
  public class GeneratedTrees : PlaceableObject {
    public TreeFactory factory;
    public int treesToGenerate = 3;
    public GameObject[] trees;

    public override void Initialize(System.Random rng) {
      trees = new GameObject[treesToGenerate];
      factory = (TreeFactory) FindObjectOfType(typeof(TreeFactory));
      for (int i = 0; i < trees.Length; i++) {
        trees[i] = factory.GetGeneratedTree(rng);
      }
    }

    public override GameObject GetGameObject(System.Random rng) {
      return trees[rng.Next(trees.Length)];
    }
  }
}
