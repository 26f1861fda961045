/*
 * Tree part that builds an open tube mesh: heightSegments rings of nine vertices from height 0 to
 * baseHeight, joined by quads. Each call picks one thickness curve at random before building.
 * Children are placed at a random height along the stem, while the cap sits at its top.
 */
using NorvaLio.Extensions;
using NorvaLio.Tweenie;
using UnityEngine;

namespace TreeGeneration {
  [CreateAssetMenu(menuName = "TreeComponent/Tree Stem")]
  public class TreeStem : TreeComponent {
    private const int radiusSegments = 9;
    public float baseHeight;
    public float baseRadius;
    public int heightSegments;
    public TweenieCurve[] curves;
    private TweenieCurve thicknessCurve;

    public override CombineInstance GenerateMesh(System.Random generator) {
      CombineInstance meshData = new CombineInstance();
      // Must be chosen before BuildMesh, which reads this field; it is the only random draw inside
      // GenerateMesh.
      thicknessCurve = curves[generator.Next(curves.Length)];
      meshData.mesh = BuildMesh();
      meshData.transform = translationRotationMatrix;
      meshData.subMeshIndex = submeshIndex;
      return meshData;
    }

    protected override Vector3 GenerateChildPosition(System.Random generator) {
      return Vector3.up * baseHeight * generator.NextFloat();
    }

    protected override Vector3 GenerateCapPosition(System.Random generator) {
      return Vector3.up * baseHeight;
    }

    private Mesh BuildMesh() {
      var mesh = new Mesh();
      mesh.name = "Tree Stem";
      var vertices = new Vector3[radiusSegments * heightSegments];
      var uvs = new Vector2[radiusSegments * heightSegments];

      float angle = Mathf.PI * 2 / radiusSegments;
      // Needs heightSegments of at least 2. Example: baseHeight 4 and 5 segments give a step of 1
      // and rings at heights 0 to 4.
      float heightStep = baseHeight / (heightSegments - 1);

      int currentVertexIndex = 0;
      for (int i = 0; i < heightSegments; i++) {
        for (int j = 0; j < radiusSegments; j++) {
          var sin = Mathf.Sin(angle * j);
          var cos = Mathf.Cos(angle * j);
          // The curve is sampled at 1 for the bottom ring and 0 for the top, since heightStep * i
          // / baseHeight equals i / (heightSegments - 1). The radius is half of baseRadius plus
          // half the curve value.
          float baseThickness = baseRadius * 0.5f +
                                Tweenie.Evaluate(1f - heightStep * i / baseHeight, thicknessCurve) * 0.5f;
          Vector3 vertex = new Vector3(cos * baseThickness, heightStep * i, sin * baseThickness);
          vertices[currentVertexIndex] = vertex;
          // The UV keeps the vertex x and height and drops z.
          uvs[currentVertexIndex] = vertex;
          currentVertexIndex++;
        }
      }

      mesh.vertices = vertices;
      mesh.uv = uvs;

      // Two triangles per quad between rings: (heightSegments - 1) * radiusSegments quads, each 6
      // indices.
      int[] triangles = new int[(heightSegments - 1) * radiusSegments * 2 * 3];
      int currentTriangleIndex = 0;
      for (int i = 0; i < heightSegments - 1; i++) {
        for (int j = 0; j < radiusSegments; j++) {
          // Index of column j in ring i; the same column one ring up is radiusSegments further on.
          int triStart = i * radiusSegments + j;

          // loop around edge
          if (j == radiusSegments - 1) {
            triangles[currentTriangleIndex] = triStart;
            triangles[currentTriangleIndex + 1] = triStart + radiusSegments;
            // The last column wraps to column 0: for ring 0, column 8 gives triangles (8, 17, 0)
            // and (0, 17, 9).
            triangles[currentTriangleIndex + 2] = triStart - (radiusSegments - 1);
            currentTriangleIndex += 3;
            triangles[currentTriangleIndex] = triStart - (radiusSegments - 1);
            triangles[currentTriangleIndex + 1] = triStart + radiusSegments;
            triangles[currentTriangleIndex + 2] = triStart + 1;
          }
          else {
            // Example: ring 0, column 0 gives (0, 9, 1) and (1, 9, 10).
            triangles[currentTriangleIndex] = triStart;
            triangles[currentTriangleIndex + 1] = triStart + radiusSegments;
            triangles[currentTriangleIndex + 2] = triStart + 1;
            currentTriangleIndex += 3;
            triangles[currentTriangleIndex] = triStart + 1;
            triangles[currentTriangleIndex + 1] = triStart + radiusSegments;
            triangles[currentTriangleIndex + 2] = triStart + 1 + radiusSegments;
          }

          currentTriangleIndex += 3;
        }
      }

      mesh.triangles = triangles;

      return mesh;
    }
  }
}
