/*
 * Builds one tree GameObject. The cloned base part fills a list of mesh instances, which are
 * merged per submeshIndex, and the merged groups become the submeshes of a single mesh shared by
 * filter and collider. Materials are assigned in the same group order. GenerateTreeDebug runs this
 * from the context menu with the inspector seed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TreeGeneration {
  public class TreeFactory : MonoBehaviour {
    public int iterations = 3;
    public TreeComponent treeBase;
    public Material[] materials;
    public int maxSubmeshes;
    public int seed;

    public GameObject GetGeneratedTree(System.Random rng) {
      var newTree = new GameObject("Tree");
      var meshFilter = newTree.AddComponent<MeshFilter>();
      var renderer = newTree.AddComponent<MeshRenderer>();
      var collider = newTree.AddComponent<MeshCollider>();

      var newBase = Instantiate(treeBase);
      newBase.translationRotationMatrix = Matrix4x4.identity;

      var instances = new List<CombineInstance>();
      newBase.GenerateRecursive(iterations, ref instances, rng);

      var finalInstances = new List<CombineInstance>();

      // Instances with a submeshIndex outside 0 to maxSubmeshes-1 join no group. Each part mesh
      // has one submesh, so the index is reset to 0 before merging.
      for (int i = 0; i < maxSubmeshes; i++) {
        var group = instances.Where(inst => inst.subMeshIndex == i).ToList();
        for (int j = 0; j < group.Count; j++) {
          var inst = group[j];
          inst.subMeshIndex = 0;
          group[j] = inst;
        }

        var groupMesh = new Mesh();
        groupMesh.CombineMeshes(group.ToArray(), true, true);
        var ci = new CombineInstance {
          mesh = groupMesh
        };
        finalInstances.Add(ci);
      }

      var newMesh = new Mesh();
      newMesh.subMeshCount = maxSubmeshes;
      // No merging and no matrices here: group i becomes submesh i, drawn with materials[i], and
      // the transforms were already baked in the first pass.
      newMesh.CombineMeshes(finalInstances.ToArray(), false, false);
      newMesh.name = "MergedMesh";
      newMesh.RecalculateBounds();
      meshFilter.mesh = newMesh;
      renderer.materials = materials;
      collider.sharedMesh = newMesh;

      return newTree;
    }

    [ContextMenu("Generate Tree")]
    public void GenerateTreeDebug() {
      var rng = new System.Random(seed);
      GetGeneratedTree(rng);
    }
  }
}
