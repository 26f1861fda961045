/*
 * Tree part that places a clone of one fixed mesh at its current matrix and submesh group, drawing
 * nothing from the generator.
 */
using UnityEngine;

namespace TreeGeneration {
  [CreateAssetMenu(menuName = "TreeComponent/-Debug-")]
  public class DebugTreeComponent : TreeComponent {
    public Mesh mesh;
    public override CombineInstance GenerateMesh(System.Random generator) {
      var meshCopy = Instantiate(mesh);
      return new CombineInstance {mesh = meshCopy, transform = translationRotationMatrix, subMeshIndex = submeshIndex};
    }
  }
}
