using System.Collections;
using System.Collections.Generic;
using NorvaLio.Extensions;
using NorvaLio.Mathematics;
using UnityEngine;

namespace ShutterStroll.Generation
{
    /// <summary>
    /// Builds the island of its seed: terrain, river and placed objects. It sits beside the Island,
    /// which is square; one height-map cell is one world unit (the river is laid out in cells), so
    /// the map has worldDimensions.x + 1 points a side.
    /// </summary>
    [RequireComponent(typeof(Island))]
    public class IslandGenerator : MonoBehaviour
    {
        [Header("Parts")]
        public MeshFilter terrain;
        public RiverGenerator river;
        public MapDisplay mapDisplay;

        [Header("Noise")]
        public float noiseScale = 40f;
        public int octaves = 4;
        [Tooltip("Spread of the falloff from the centre, in half widths of the island.")]
        public float falloffDeviation = 0.35f;

        [Header("Objects")]
        public PlaceableObject[] placeables;

        /// <summary>
        /// Where the player starts, in world units from the island's corner: x is the centre line and
        /// y the distance from the near edge to where the land first rises above sea level.
        /// </summary>
        [HideInInspector] public Vector2 spawnPos;

        private int seed;
        private Island island;
        private float[,] heightMap;

        public void SetSeed(int seed)
        {
            this.seed = seed;
        }

        public IEnumerator GenerateIsland()
        {
            island = GetComponent<Island>();
            System.Random random = new System.Random(seed);
            int size = Mathf.RoundToInt(island.Size.x) + 1;

            GenerateHeightMap(size, random.Split());
            yield return null;

            heightMap = HeightMapOperations.AddHeightMaps(heightMap, river.GenerateRiverObject(heightMap, random.Split(), island));
            foreach (IGeneratorComponent component in GetComponentsInChildren<IGeneratorComponent>())
            {
                component.Generate(this);
            }
            yield return null;

            Mesh mesh = PlaneGenerator.HeightmapToMesh(heightMap, island.worldDimensions);
            terrain.mesh = mesh;
            terrain.GetComponent<MeshCollider>().sharedMesh = mesh;
            terrain.transform.SetPositionAndRotation(island.GetTranslationMatrix().MultiplyPoint3x4(Vector3.zero), island.transform.rotation);
            mapDisplay.DrawHeightmap(heightMap);
            yield return null;

            foreach (PlaceableObject placeable in placeables)
            {
                Place(placeable, random.Split());
                yield return null;
            }

            int centre = size / 2;
            int row = 0;
            while (row < size - 1 && heightMap[centre, row] < island.GetNormalizedSealevel())
            {
                row++;
            }
            spawnPos = new Vector2(centre, row);
        }

        private void GenerateHeightMap(int size, System.Random random)
        {
            heightMap = Noise(size, random);

            float centre = (size - 1) / 2f;
            float[,] falloff = new float[size, size];
            for (int x = 0; x < size; x++)
            {
                for (int y = 0; y < size; y++)
                {
                    float distance = new Vector2(x - centre, y - centre).magnitude / centre;
                    falloff[x, y] = Gaussian.CalculateGaussianValue(distance, 1f, 0f, falloffDeviation);
                }
            }
            heightMap = HeightMapOperations.MultiplyHeightMaps(heightMap, falloff);
            HeightMapOperations.Normalize(ref heightMap);

            // Cliffiness steepens the land from the shore up, which stays where it is, into cliffs
            // and a plateau above them; at 0 the map is unchanged.
            float cliffiness = island.cliffiness;
            float seaLevel = island.GetNormalizedSealevel();
            heightMap = HeightMapOperations.Lambda(heightMap, height => Mathf.Clamp01((height - seaLevel) / (1f - cliffiness) + seaLevel));
            heightMap = HeightMapOperations.SmoothMap(heightMap);
            HeightMapOperations.Normalize(ref heightMap);
        }

        private void Place(PlaceableObject placeable, System.Random random)
        {
            placeable.Initialize(random);
            float[,] mask = Noise(heightMap.GetLength(0), random);
            Matrix4x4 matrix = island.GetTranslationMatrix();
            List<CombineInstance> instances = new List<CombineInstance>();

            // One poisson-disc pattern fills a tile, and the tiles repeat it over the island.
            float tileSize = (heightMap.GetLength(0) - 1f) / placeable.poissonTiling;
            List<Vector2> tile = PoissonDisc(tileSize, placeable.density, random);
            for (int tileX = 0; tileX < placeable.poissonTiling; tileX++)
            {
                for (int tileY = 0; tileY < placeable.poissonTiling; tileY++)
                {
                    foreach (Vector2 point in tile)
                    {
                        float x = tileX * tileSize + point.x;
                        float y = tileY * tileSize + point.y;
                        float height = HeightMapOperations.Sample(heightMap, x, y);
                        if (height < placeable.minimumHeight || height > placeable.maximumHeight
                            || (placeable.onlyAboveSeaLevel && height < island.GetNormalizedSealevel())
                            || Steepness(x, y) > placeable.maximumSteepness
                            || !random.Chance(placeable.chance)
                            || !random.Chance(Mathf.Lerp(placeable.maskBias.x, placeable.maskBias.y, HeightMapOperations.Sample(mask, x, y))))
                        {
                            continue;
                        }

                        Vector3 position = matrix.MultiplyPoint3x4(new Vector3(x, height * island.Height, y));
                        Quaternion rotation = Quaternion.Euler(0f, random.NextFloat(0f, 360f), 0f);
                        float scale = random.NextFloat(placeable.scaleRange.x, placeable.scaleRange.y);
                        if (placeable.mode == PlaceableObject.ObjectMode.GameObject)
                        {
                            GameObject placed = Instantiate(placeable.GetGameObject(random), position, rotation, transform);
                            placed.transform.localScale *= scale;
                            continue;
                        }

                        instances.Add(new CombineInstance { mesh = placeable.mesh, transform = Matrix4x4.TRS(position, rotation, Vector3.one * scale) });
                        if (instances.Count == placeable.amountToMerge)
                        {
                            MergeMeshes(placeable, instances);
                        }
                    }
                }
            }
            if (instances.Count > 0)
            {
                MergeMeshes(placeable, instances);
            }
        }

        /// <summary>
        /// Noise of the generator's settings, each octave of half the weight and twice the detail of
        /// the one before; an offset from the random picks its part of the noise.
        /// </summary>
        private float[,] Noise(int size, System.Random random)
        {
            Vector2 offset = new Vector2(random.NextFloat(0f, 256f), random.NextFloat(0f, 256f));
            return PerlinNoise.GenerateHeightMap(size, size, random, noiseScale, octaves, 0.5f, 2f, offset);
        }

        /// <summary>
        /// Dart throwing: a random candidate is kept when no kept point lies closer than the spacing,
        /// measured across the tile's edges so that repeated tiles keep the spacing too.
        /// </summary>
        private static List<Vector2> PoissonDisc(float tileSize, float spacing, System.Random random)
        {
            List<Vector2> points = new List<Vector2>();
            int attempts = 30 * Mathf.CeilToInt(tileSize * tileSize / (spacing * spacing));
            for (int i = 0; i < attempts; i++)
            {
                Vector2 candidate = new Vector2(random.NextFloat(0f, tileSize), random.NextFloat(0f, tileSize));
                if (points.TrueForAll(point =>
                    {
                        float dx = Mathf.Abs(point.x - candidate.x);
                        float dy = Mathf.Abs(point.y - candidate.y);
                        dx = Mathf.Min(dx, tileSize - dx);
                        dy = Mathf.Min(dy, tileSize - dy);
                        return dx * dx + dy * dy >= spacing * spacing;
                    }))
                {
                    points.Add(candidate);
                }
            }
            return points;
        }

        /// <summary>
        /// Rise over run of the terrain, in world units, across the two neighbouring cells.
        /// </summary>
        private float Steepness(float x, float y)
        {
            float dx = HeightMapOperations.Sample(heightMap, x + 1, y) - HeightMapOperations.Sample(heightMap, x - 1, y);
            float dy = HeightMapOperations.Sample(heightMap, x, y + 1) - HeightMapOperations.Sample(heightMap, x, y - 1);
            return new Vector2(dx, dy).magnitude * island.Height / 2f;
        }

        private void MergeMeshes(PlaceableObject placeable, List<CombineInstance> instances)
        {
            GameObject merged = new GameObject(placeable.groupName, typeof(MeshFilter), typeof(MeshRenderer));
            merged.transform.SetParent(transform);
            Mesh mesh = new Mesh();
            mesh.CombineMeshes(instances.ToArray(), true, true);
            merged.GetComponent<MeshFilter>().mesh = mesh;
            merged.GetComponent<MeshRenderer>().materials = new[] { placeable.material };
            instances.Clear();
        }
    }
}
