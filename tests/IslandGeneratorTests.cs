/*
 * Builds a small island scene by hand, runs IslandGenerator.GenerateIsland as a coroutine on
 * EngineHost, and reads the result back from the generator's children, meshes and colliders. The
 * helpers Placed, Snapshot and the rock checks rely on Generate having run, since it fills the
 * island and generator fields. Terrain heights are measured by raycasting down onto the terrain's
 * MeshCollider, so checks see the collider's triangles rather than the height map.
 */
using System.Collections;
using System.Linq;
using ShutterStroll.Generation;
using UnityEngine;
using Xunit;

public class IslandGeneratorTests
{
    // Rocks are placed as objects, grass as merged meshes; the limits below are the rocks'.
    const float MinimumHeight = 0.2f, MaximumHeight = 0.8f, MaximumSteepness = 1f;
    /// <summary>
    /// Each grass mesh merges up to this many placements; the vertex-count check at the end scales
    /// by it.
    /// </summary>
    const int GrassPerMesh = 10;

    Island island;
    IslandGenerator generator;

    /// <summary>
    /// The island scene in small (48 units square, a 49 by 49 height map), generated for the seed the
    /// way ExplorationManager does it.
    /// </summary>
    void Generate(int seed)
    {
        EngineHost.Reset();
        var islandObject = new GameObject("Island");
        island = islandObject.AddComponent<Island>();
        island.worldDimensions = new Vector3(48, 12, 48);
        generator = islandObject.AddComponent<IslandGenerator>();
        // The terrain gets a MeshCollider so Ground's raycasts land on the generated surface.
        generator.terrain = new GameObject("Terrain", typeof(MeshFilter), typeof(MeshCollider)).GetComponent<MeshFilter>();
        generator.river = islandObject.AddComponent<RiverGenerator>();
        generator.river.riverPrefab = new GameObject("River prefab", typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider));
        generator.river.width = 2;
        generator.river.searchRadius = 2;
        generator.mapDisplay = islandObject.AddComponent<MapDisplay>();
        generator.mapDisplay.textureRenderer = new GameObject("Map", typeof(MeshRenderer)).GetComponent<MeshRenderer>();

        var rocks = ScriptableObject.CreateInstance<PlaceableObject>();
        rocks.objectsToPlace = new[] { new GameObject("Rock") };
        rocks.density = 3;
        rocks.poissonTiling = 4;
        rocks.minimumHeight = MinimumHeight;
        rocks.maximumHeight = MaximumHeight;
        rocks.maximumSteepness = MaximumSteepness;
        rocks.maskBias = new Vector2(1, 1);
        rocks.scaleRange = new Vector2(0.5f, 1.5f);
        // Grass uses Mesh mode: copies of a small generated plane are merged into children whose
        // names start with groupName, which Placed("Grass") finds.
        var grass = ScriptableObject.CreateInstance<PlaceableObject>();
        grass.groupName = "Grass";
        grass.mode = PlaceableObject.ObjectMode.Mesh;
        grass.mesh = PlaneGenerator.GeneratePlane(2, 2);
        grass.amountToMerge = GrassPerMesh;
        grass.density = 2;
        grass.poissonTiling = 4;
        generator.placeables = new[] { rocks, grass };

        // The island's attributes and the generator take the same seed, so every part of the
        // snapshot, spawn included, depends on it.
        island.RandomizeAttributes(seed);
        generator.SetSeed(seed);
        bool done = false;
        // The engine is stepped by EngineHost.RunUntil until Run sets done; a false return means
        // generation did not finish within the given limit.
        generator.StartCoroutine(Run(() => done = true));
        Assert.True(EngineHost.RunUntil(() => done, 30));
    }

    /// <summary>
    /// Waits for GenerateIsland as a nested coroutine, so finished runs only once the whole island
    /// is built.
    /// </summary>
    IEnumerator Run(System.Action finished)
    {
        yield return generator.StartCoroutine(generator.GenerateIsland());
        finished();
    }

    /// <summary>
    /// Only direct children of the generator whose names start with the given text, such as rock
    /// copies and merged grass meshes; deeper descendants are not searched.
    /// </summary>
    Transform[] Placed(string name) => Enumerable.Range(0, generator.transform.childCount).Select(generator.transform.GetChild).Where(child => child.name.StartsWith(name)).ToArray();

    /// <summary>Terrain, river, rock placements and grass meshes, as plain values.</summary>
    object[] Snapshot()
    {
        // xUnit compares these arrays element by element, so any moved vertex, rock or spawn makes
        // two snapshots unequal.
        return new object[]
        {
            generator.terrain.mesh.vertices,
            generator.river.transform.Find("River").GetComponent<MeshFilter>().mesh.vertices,
            Placed("Rock").Select(rock => (rock.position, rock.rotation, rock.localScale)).ToArray(),
            Placed("Grass").SelectMany(mesh => mesh.GetComponent<MeshFilter>().mesh.vertices).ToArray(),
            generator.spawnPos,
        };
    }

    /// <summary>Height of the terrain under a world point, found through its collider.</summary>
    static float Ground(Vector3 point)
    {
        // Casts straight down from 100 units up with no distance given; the assert fails the test
        // if the point is off every collider.
        Assert.True(Physics.Raycast(new Vector3(point.x, 100, point.z), Vector3.down, out RaycastHit hit));
        return hit.point.y;
    }

    [Fact]
    public void SameSeedGivesSameIsland_OtherSeedAnother()
    {
        Generate(7);
        object[] first = Snapshot();
        Generate(7);
        object[] again = Snapshot();
        Generate(8);
        object[] other = Snapshot();

        // Every part must repeat for seed 7 and change for seed 8, so a part that ignored the seed
        // would fail the NotEqual.
        for (int part = 0; part < first.Length; part++)
        {
            Assert.Equal(first[part], again[part]);
            Assert.NotEqual(first[part], other[part]);
        }

        // Drawn again on the same island, the seed keeps its height.
        float height = island.Height;
        island.RandomizeAttributes(8);
        Assert.Equal(height, island.Height);
    }

    [Fact]
    public void RiverWalksDownhillToTheSea()
    {
        EngineHost.Reset();
        var islandObject = new GameObject("Island");
        var slope = islandObject.AddComponent<Island>();
        slope.worldDimensions = new Vector3(20, 10, 20);
        var river = islandObject.AddComponent<RiverGenerator>();
        river.riverPrefab = new GameObject("River prefab", typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider));
        river.width = 1;
        river.searchRadius = 1;
        // The land falls toward +x and meets the sea (0.2 of the height) at the edge, x = 20.
        var heights = new float[21, 21];
        // Heights are 1 - x/24 in every row: 1 at x = 0 and about 0.167 at x = 20. They first drop
        // below the 0.2 sea level past x = 19.2, so only the last column is sea.
        for (int x = 0; x <= 20; x++)
            for (int y = 0; y <= 20; y++)
                heights[x, y] = 1 - x / 24f;

        // The fixed Random(1) makes the river's path repeatable; the test reads the result as
        // erosion, negative where the river lowered the land.
        float[,] erosion = river.GenerateRiverObject(heights, new System.Random(1), slope);
        // Passes if any sample in the sea column x = 20 was lowered, showing the river reached the
        // sea.
        Assert.Contains(Enumerable.Range(0, 21), y => erosion[20, y] < 0);
    }

    [Fact]
    public void PlacementsKeepTheirLimits()
    {
        Generate(3);
        // Takes world positions back into island space, where y divided by Height gives the 0..1
        // height the limits use.
        Matrix4x4 toIsland = island.GetTranslationMatrix().inverse;
        Transform[] rocks = Placed("Rock");
        Assert.NotEmpty(rocks);
        foreach (Transform rock in rocks)
        {
            // For example, a rock 6 units up on an island whose Height is 12 gives 0.5, inside
            // 0.2..0.8.
            float height = toIsland.MultiplyPoint3x4(rock.position).y / island.Height;
            Assert.InRange(height, MinimumHeight, MaximumHeight);
            Assert.True(height >= island.GetNormalizedSealevel());
            Vector3 p = rock.position;
            // Central differences one unit either side on x and z, halved to a rise per unit:
            // ground 0.4 higher at +x than at -x gives 0.2 on that axis.
            Vector2 slope = new Vector2(Ground(p + Vector3.right) - Ground(p - Vector3.right), Ground(p + Vector3.forward) - Ground(p - Vector3.forward)) / 2;
            // The collider's triangles bend a little differently from the height map's samples.
            Assert.True(slope.magnitude < MaximumSteepness + 0.3f, $"slope {slope.magnitude}");
        }

        Transform[] grass = Placed("Grass");
        Assert.NotEmpty(grass);
        // Each merged grass mesh holds between one and GrassPerMesh planes of four vertices, so 4
        // to 40 vertices.
        Assert.All(grass, mesh => Assert.InRange(mesh.GetComponent<MeshFilter>().mesh.vertices.Length, 4, 4 * GrassPerMesh));
    }

    [Fact]
    public void SpawnIsOnTheShore()
    {
        foreach (int seed in new[] { 3, 11 })
        {
            Generate(seed);
            // ExplorationManager's spawn: z from the island's centre, turned by the island matrix.
            Vector3 spawn = island.GetTranslationMatrix() * new Vector3(0, island.GetNormalizedSealevel() + 0.5f, generator.spawnPos.y - island.worldDimensions.z / 2f);
            // World y 0 is taken as the sea: ground at or above it under the spawn, and below it
            // one unit toward -z.
            Assert.True(Ground(spawn) >= 0, "land at the spawn is above the sea");
            Assert.True(Ground(spawn - Vector3.forward) < 0, "the sea is one step nearer the edge");
        }
    }
}
