/*
 * Checks the pure math helpers that island generation leans on: seed-to-coordinate text,
 * height-map sampling and reshaping, Perlin height maps, heightmap meshes, easing curves and array
 * extensions. Each test builds small inputs by hand so the expected outputs can be traced by eye,
 * and the tests share no state.
 */
using System.Linq;
using NorvaLio.Extensions;
using NorvaLio.Tweenie;
using ShutterStroll.Management;
using UnityEngine;
using Xunit;

public class MathRuleTests
{
    [Fact]
    public void SeedsReadAsCoordinates()
    {
        // The expected text reads the seed as eight digits with leading zeros, so 445 becomes
        // 00000445, split into pairs for the degrees and minutes of latitude and then longitude.
        // The second case shows that a minute pair above 59, such as 78, is printed as it stands.
        Assert.Equal("00°00'N 04°45'E", Seed.SeedToCoordinates(445));
        Assert.Equal("12°34'N 56°78'E", Seed.SeedToCoordinates(12345678));
    }

    [Fact]
    public void HeightMapOperationsSampleCombineAndReshape()
    {
        var map = new float[,] { { 0f, 1f }, { 2f, 3f } };

        // Bilinear between the four cells; past the edge the edge value holds.
        Assert.Equal(1.5f, HeightMapOperations.Sample(map, 0.5f, 0.5f), 4);
        // At 0.5, 0.5 the four cells 0, 1, 2 and 3 weigh equally and average to 1.5. At 5, 5 both
        // coordinates clamp to the last cell, giving 3.
        Assert.Equal(3f, HeightMapOperations.Sample(map, 5f, 5f), 4);

        var sum = HeightMapOperations.AddHeightMaps(map, map);
        // Adding the map to itself doubles each cell, so the corner 3 becomes 6.
        Assert.Equal(6f, sum[1, 1]);
        // A step of 2 sends the cells 0 and 1 to 0 and the cells 2 and 3 to 1.
        Assert.Equal(new float[,] { { 0f, 0f }, { 1f, 1f } }, HeightMapOperations.StepHeightMap(map, 2f));
        // Terracing 0.3 into 4 levels expects 0.25, the level just below it.
        Assert.Equal(0.25f, HeightMapOperations.TerraceHeightMap(new float[,] { { 0.3f } }, 4)[0, 0]);
        // Scaling by 2 doubles each side of the 2 by 2 map to 4.
        Assert.Equal(4, HeightMapOperations.Scale(map, 2).GetLength(0));

        // Normalize rewrites the map in place through ref, stretching its minimum 0 and maximum 3
        // onto 0 and 1.
        HeightMapOperations.Normalize(ref map);
        Assert.Equal(0f, map[0, 0]);
        Assert.Equal(1f, map[1, 1]);

        // The blur kernel sums to one, so a flat map stays flat, edges included.
        var flat = HeightMapOperations.Lambda(new float[5, 5], _ => 0.4f);
        Assert.All(HeightMapOperations.SmoothMap(flat, 4).Cast<float>(), v => Assert.Equal(0.4f, v, 4));
    }

    [Fact]
    public void PerlinHeightMapIsNormalisedAndFollowsTheSeed()
    {
        // All parameters are fixed so that only the seed passed to System.Random differs between
        // calls.
        float[,] Make(int seed) => PerlinNoise.GenerateHeightMap(24, 16, new System.Random(seed), 8f, 3, 0.5f, 2f, Vector2.zero);

        var map = Make(1);
        Assert.Equal(0f, map.Cast<float>().Min());
        Assert.Equal(1f, map.Cast<float>().Max());
        // The same seed must give element-wise equal arrays, while another seed must change at
        // least one cell.
        Assert.Equal(map, Make(1));
        Assert.NotEqual(map, Make(2));
    }

    [Fact]
    public void HeightmapMeshSpansTheScaleAndLiftsByHeight()
    {
        var heights = new float[3, 2];
        heights[2, 1] = 0.5f;
        Mesh mesh = PlaneGenerator.HeightmapToMesh(heights, new Vector3(10, 4, 20));

        // A 3 by 2 height array yields one vertex per cell, so 6 vertices.
        Assert.Equal(6, mesh.vertices.Length);
        // The last vertex is the far corner: x and z reach the full scale of 10 and 20, and y is
        // the height 0.5 times the y scale of 4, which is 2.
        Vector3 last = mesh.vertices[5];
        Assert.Equal(10f, last.x, 4);
        Assert.Equal(2f, last.y, 4);
        Assert.Equal(20f, last.z, 4);
    }

    [Fact]
    public void TweenieCurvesRunFromZeroToOneAndClamp()
    {
        foreach (TweenieCurve curve in System.Enum.GetValues(typeof(TweenieCurve)))
        {
            // ReverseLinear runs from 1 down to 0, so its expected ends are swapped.
            float start = curve == TweenieCurve.ReverseLinear ? 1 : 0;
            // The inputs -1 and 2 lie outside 0 to 1 and must clamp to the curve's ends.
            Assert.Equal(start, Tweenie.Evaluate(-1f, curve), 4);
            Assert.Equal(1 - start, Tweenie.Evaluate(2f, curve), 4);
        }
        Assert.Equal(0.5f, Tweenie.Evaluate(0.5f, TweenieCurve.EaseInOutCubic), 4);
    }

    [Fact]
    public void ArrayShuffleAndRangeKeepTheirElements()
    {
        int[] numbers = { 1, 2, 3, 4, 5, 6 };
        var shuffled = numbers.Shuffle(new System.Random(3));
        // Sorting the shuffle must restore the input, so no element is lost or duplicated. A
        // Random with the same seed must repeat the same order.
        Assert.Equal(numbers, shuffled.OrderBy(n => n));
        Assert.Equal(shuffled, numbers.Shuffle(new System.Random(3)));

        // The expected results show that a start of -4 with a count of 1 still yields the first
        // two elements. A count past the end is cut at the end, and a start at or past the length,
        // or an empty array, gives nothing.
        Assert.Equal(new[] { 2, 3 }, numbers.GetRange(1, 2));
        Assert.Equal(new[] { 1, 2 }, numbers.GetRange(-4, 1));
        Assert.Equal(new[] { 5, 6 }, numbers.GetRange(4, 99));
        Assert.Empty(numbers.GetRange(6, 9));
        Assert.Empty(new int[0].GetRange(0, 3));
    }
}
