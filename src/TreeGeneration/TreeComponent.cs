/*
 * Base for the parts of a procedural tree. GenerateRecursive emits this part's mesh at its matrix,
 * then clones each child that passes its stop roll, places it on this part, tilts, turns and
 * shrinks it, and recurses one level shallower. A cap, if set, is added last. All parts share one
 * instance list and one generator, so the order of draws decides the tree.
 */
using System.Collections.Generic;
using NorvaLio.Extensions;
using UnityEngine;

namespace TreeGeneration {
  public abstract class TreeComponent : ScriptableObject {
    [HideInInspector] public Matrix4x4 translationRotationMatrix;

    [Range(0f, 1f)] public float stopChance;

    public int submeshIndex;

    [Space(50f)] public TreeComponent[] children;
    public TreeComponent capObject;

    public abstract CombineInstance GenerateMesh(System.Random generator);

    public void GenerateRecursive(int depth, ref List<CombineInstance> instances, System.Random generator) {
      var meshData = GenerateMesh(generator);

      instances.Add(meshData);

      float angleOffset = generator.NextFloat() * 180f;

      // From depth 3, a base gets children at 2 and grandchildren at 1, which add none. Caps are
      // called with depth 0 but still add their own cap.
      if (depth > 1) {
        for (int i = 0; i < children.Length; i++) {
          if (children[i].ShouldGenerate(generator.NextFloat())) {
            // The clone replaces the slot, so the matrix is set on a copy rather than on the
            // referenced asset.
            children[i] = Instantiate(children[i]);
            // Pitch is 30 plus 60 times a roll. Yaw spreads children evenly from a shared offset;
            // e.g. three children with offset 40 get 40, 160 and 280 degrees. The 0.9 scale
            // compounds to 0.81 for grandchildren.
            children[i].translationRotationMatrix = translationRotationMatrix *
                                             Matrix4x4.Translate(GenerateChildPosition(generator)) *
                                             Matrix4x4.Rotate(Quaternion.Euler(generator.NextFloat() * 60f + 30f,
                                               angleOffset + i * 360f / children.Length, 0f)) *
                                             Matrix4x4.Scale(Vector3.one * 0.9f);
            children[i].GenerateRecursive(depth - 1, ref instances, generator);
          }
        }
      }

      if (capObject != null) {
        // do caps
        capObject = Instantiate(capObject);
        capObject.translationRotationMatrix = translationRotationMatrix *
                                              Matrix4x4.Translate(GenerateCapPosition(generator)) *
                                              Matrix4x4.Rotate(Quaternion.Euler(generator.NextFloat() * 60f + 30f, 0f,
                                                0f)) *
                                              Matrix4x4.Scale(Vector3.one * 0.9f);
        capObject.GenerateRecursive(0, ref instances, generator);
      }
    }

    public bool ShouldGenerate(float randomRoll) {
      // With stopChance 0.3, a roll of 0.25 skips the child and a roll of 0.5 keeps it.
      return randomRoll > stopChance;
    }

    protected virtual Vector3 GenerateChildPosition(System.Random generator) {
      return Vector3.one;
    }

    protected virtual Vector3 GenerateCapPosition(System.Random generator) {
      return Vector3.one;
    }
  }
}
