/*
 * Carves a river from a height map. It picks a high start cell and walks to the lowest neighbour
 * each step until it reaches sea level or takes 25 steps. It builds a V-shaped strip mesh along
 * that path and returns an erosion map that deepens the terrain around it. GenerateRiverObject
 * runs these steps in order. Path points stay in grid coordinates (column, height, row) until the
 * mesh step maps them through the island's matrix, so erosion distances are measured in grid
 * cells.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ShutterStroll.Generation
{
    public class RiverGenerator : MonoBehaviour, IGeneratorComponent
    {
        /// <summary>
        /// Instantiated once per river; it must carry a MeshFilter, MeshCollider and MeshRenderer,
        /// as all three are read from it after instantiation.
        /// </summary>
        public GameObject riverPrefab;
        /// <summary>
        /// Full strip width in grid units; it is also the divisor for _LengthScale, so it must be
        /// non-zero.
        /// </summary>
        public float width;
        /// <summary>
        /// Half-size of the square searched around the current cell: 1 checks the 8 surrounding
        /// cells, 2 checks 24.
        /// </summary>
        public int searchRadius;

        /// <summary>
        /// Distance in grid cells from the path at which erosion falls to zero.
        /// </summary>
        public float maxDistance = 3.0f;
        /// <summary>
        /// Peak erosion depth on the path; it also sinks each path point below the terrain surface.
        /// </summary>
        public float riverDepth = 0.01f;

        [ContextMenu("Generate River")]
        public float[,] GenerateRiverObject(float[,] heightMap, System.Random generator, Island island)
        {
            // Starts all zero and matches the height map's size, so cells far from the river keep
            // no offset.
            float[,] erosionMap = new float[heightMap.GetLength(0), heightMap.GetLength(1)];

            Vector3[] points = GeneratePointsFromHeightMap(heightMap, generator, island);
            // With one point or none there is no segment, and GenerateRiverMesh reads points[1],
            // so no river object is made.
            if (points.Length <= 1)
            {
                return erosionMap;
            }

            // Sums the segment lengths along the path; for example, steps of 3 and 4 units give 7.
            float length = 0.0f;
            for (int i = 0; i < points.Length - 1; i++)
            {
                length += Vector3.Distance(points[i], points[i + 1]);
            }

            GameObject river = Instantiate(riverPrefab, transform);
            river.name = "River";
            Mesh mesh = GenerateRiverMesh(points, island.GetTranslationMatrix());

            river.GetComponent<MeshFilter>().mesh = mesh;
            river.GetComponent<MeshCollider>().sharedMesh = mesh;

            // A property block sets the value for this renderer without altering the shared
            // material; a length of 30 with width 2 passes 15.
            MaterialPropertyBlock materialProperties = new MaterialPropertyBlock();
            materialProperties.SetFloat("_LengthScale", length / width);
            river.GetComponent<MeshRenderer>().SetPropertyBlock(materialProperties);

            CalculateErosion(ref erosionMap, points);

            return erosionMap;
        }

        /// <summary>
        /// For every segment and every cell, keeps the deepest carve any segment produces; cost
        /// grows as segments × map width × map height.
        /// </summary>
        private void CalculateErosion(ref float[,] erosionMap, Vector3[] points)
        {
            for (int i = 0; i<points.Length - 1; i++)
            {
                // Path points hold the grid column in x and the row in z, so each segment is taken
                // in that plane.
                Vector2 originPoint = new Vector2(points[i].x, points[i].z);
                Vector2 endPoint = new Vector2(points[i + 1].x, points[i + 1].z);
                for (int y = 0; y < erosionMap.GetLength(1); y++)
                {
                    for (int x = 0; x < erosionMap.GetLength(0); x++)
                    {
                        float distance = DistancePointToLine(originPoint, endPoint, new Vector2(x, y));

                        // Mathf.Lerp clamps its factor, so with t = distance / maxDistance this
                        // equals (1 - t²) × riverDepth up to t = 1 and zero beyond. For example,
                        // maxDistance 3, distance 1.5 and depth 0.01 give 0.0075.
                        float erosionAmount = (1 - Mathf.Pow(1 - Mathf.Lerp(1, 0, distance / maxDistance), 2)) * riverDepth;
                        // Values are stored negated, so the map holds only zero or negative
                        // offsets and a shallower later segment never replaces a deeper one.
                        erosionMap[x, y] = -Mathf.Max(erosionAmount, -erosionMap[x, y]);
                    }
                }
            }
        }

        /// <summary>
        /// Measures distance to the segment, not to the infinite line: the projection is clamped
        /// between the two ends.
        /// </summary>
        private float DistancePointToLine(Vector2 origin, Vector2 end, Vector2 point)
        {
            Vector2 analysisLine = end - origin;
            float length = analysisLine.magnitude;
            // For a zero-length segment, Normalize leaves a zero vector, so the result is simply
            // the distance to origin.
            analysisLine.Normalize();

            float distance = Vector2.Dot(point - origin, analysisLine);
            distance = Mathf.Clamp(distance, 0.0f, length);
            return (origin + analysisLine * distance - point).magnitude;
        }


        /// <summary>
        /// Returns the walked path without its start cell: at most 25 points, the last one at a
        /// fixed height just below zero if sea level was reached.
        /// </summary>
        private Vector3[] GeneratePointsFromHeightMap(float[,] heightMap, System.Random random, Island island)
        {
            List<Vector3> pointList = new List<Vector3>();
            float seaLevel = island.GetNormalizedSealevel();

            Vector2Int pos;

            //Find random point around center
            int attempts = 0;
            // Makes up to 15 tries for a cell of height 0.6 or more; after that, the last pick is
            // used whatever its height.
            do
            {
                // Each coordinate lies between half and just under five-sixths of the map size; on
                // a 90-wide map that is 45 to 74.
                pos = new Vector2Int(random.Next(heightMap.GetLength(0) / 3) + heightMap.GetLength(0) / 2,
                    random.Next(heightMap.GetLength(1) / 3) + heightMap.GetLength(1) / 2);
                attempts++;
            }
            while (heightMap[pos.x, pos.y] < 0.6f && attempts < 15);

            //Decend until sea level or maximum length reached
            for (int i = 0; i < 25; i++)
            {
                // Always moves to a different cell, even when every neighbour is higher, so the
                // path can climb out of a pit.
                pos = GetLowestNeighbor(pos, heightMap);
                if (heightMap[pos.x, pos.y] < seaLevel)
                {
                    pointList.Add(new Vector3(pos.x, -0.01f, pos.y));
                    break;
                }

                // Scales the normalized height by the island's vertical size and subtracts
                // riverDepth, so the point sits slightly under the surface.
                pointList.Add(new Vector3(pos.x, heightMap[pos.x, pos.y] * island.worldDimensions.y - riverDepth, pos.y));
            }

            return pointList.ToArray();
        }

        /// <summary>
        /// Scans offsets from -searchRadius to +searchRadius on both axes, skipping the centre and
        /// out-of-bounds cells. The strict comparison gives ties to the first cell in scan order (x
        /// outer, y inner), and (0, 0) is returned if no cell qualifies.
        /// </summary>
        private Vector2Int GetLowestNeighbor(Vector2Int position, float[,] heightMap)
        {
            Vector2Int next = Vector2Int.zero;
            float height = float.MaxValue;
            for (int x = -searchRadius; x <= searchRadius; x++)
            {
                for (int y = -searchRadius; y <= searchRadius; y++)
                {
                    if (x != 0 || y != 0)
                    {
                        Vector2Int pos = position + new Vector2Int(x, y);
                        if (pos.x < heightMap.GetLength(0) && pos.x >= 0 && pos.y < heightMap.GetLength(1) && pos.y >= 0)
                        {
                            if (heightMap[pos.x, pos.y] < height)
                            {
                                height = heightMap[pos.x, pos.y];
                                next = pos;
                            }
                        }
                    }
                }
            }

            return next;
        }

        /// <summary>
        /// Rewrites three vertices per path point: one edge, the centre, then the other edge.
        /// </summary>
        private Mesh GenerateRiverMesh(Vector3[] points, Matrix4x4 matrix)
        {
            Mesh mesh = PlaneGenerator.GeneratePlane(3, points.GetLength(0));
            Vector3[] newVertices = new Vector3[mesh.vertices.GetLength(0)];

            // Mirrors the second point behind the first, so the first point's direction equals
            // points[1] - points[0].
            Vector3 lastPos = points[0] - (points[1] - points[0]);
            for (int i = 0; i < points.Length; i++)
            {
                Vector3 right = GetRightVector(points[i] - lastPos);
                // Edges sit width/2 to either side and 0.25 below the centre, giving a V-shaped
                // cross-section.
                newVertices[i * 3] = points[i] + right * width / 2.0f + Vector3.down * 0.25f;
                newVertices[i * 3 + 1] = points[i];
                newVertices[i * 3 + 2] = points[i] - right * width / 2.0f + Vector3.down * 0.25f;

                // The matrix is applied after the offsets, so width and the 0.25 drop are in grid
                // units before any scaling.
                newVertices[i * 3] = matrix.MultiplyPoint3x4(newVertices[i * 3]);
                newVertices[i * 3 + 1] = matrix.MultiplyPoint3x4(newVertices[i * 3 + 1]);
                newVertices[i * 3 + 2] = matrix.MultiplyPoint3x4(newVertices[i * 3 + 2]);
                lastPos = points[i];
            }
            mesh.vertices = newVertices;

            mesh.RecalculateNormals();
            mesh.RecalculateBounds();

            return mesh;
        }

        private Vector3 GetRightVector(Vector3 forwardDirection)
        {
            // Lies in the horizontal plane, perpendicular to the direction. Its length is the sine
            // of the direction's angle from vertical, so steeper steps give a narrower strip.
            return Vector3.Cross(forwardDirection.normalized, Vector3.up);
        }

        public void Generate(IslandGenerator generator)
        {
        }
    }
}
