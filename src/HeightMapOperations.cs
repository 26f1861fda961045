/*
 * Stateless helpers for grids of heights indexed [x, y]: sampling between cells, combining grids
 * cell by cell, thresholding, terracing, normalizing, resampling, Gaussian blurring, and
 * conversion to a texture. The cell-wise operations take their output size from the first grid and
 * return a new array, leaving inputs untouched; only Normalize rewrites its argument. Scale
 * depends on Sample, and both SmoothMap overloads and the samplers rely on IsInBounds for edges.
 */
using NorvaLio.Mathematics;
using UnityEngine;

public class HeightMapOperations
{
    public enum SamplingMode
    {
        Linear,
        Cubic
    }

    /// <summary>
    /// Any mode value outside the enum falls through to linear sampling.
    /// </summary>
    public static float Sample(float[,] heightMap, float x, float y, SamplingMode mode = SamplingMode.Linear)
    {
        switch (mode)
        {
            case SamplingMode.Linear:
                return SampleLinear(heightMap, x, y);
            case SamplingMode.Cubic:
                return SampleCubic(heightMap, x, y);
        }
        return SampleLinear(heightMap, x, y);
    }

    private static float SampleCubic(float[,] heightMap, float x, float y)
    {
        float fracX = Mathf.Repeat(x, 1);
        float fracY = Mathf.Repeat(y, 1);
        int intX = Mathf.Clamp(Mathf.FloorToInt(x), 0, heightMap.GetLength(0) - 1);
        int intY = Mathf.Clamp(Mathf.FloorToInt(y), 0, heightMap.GetLength(1) - 1);

        bool xPlusIn = IsInBounds(intX + 1, heightMap.GetLength(0));
        bool yPlusIn = IsInBounds(intY + 1, heightMap.GetLength(1));

        float xYHeight = heightMap[intX, intY];
        float x1YHeight = xPlusIn ? heightMap[intX + 1, intY]                           : xYHeight;
        float xY1Height = yPlusIn ? heightMap[intX, intY + 1]                           : xYHeight;
        float x1Y1Height = xPlusIn & yPlusIn ? heightMap[intX + 1, intY + 1]    : xYHeight;

        float xLerp = Mathf.Lerp(xYHeight, x1YHeight, fracX);
        float xYLerp = Mathf.Lerp(xY1Height, x1Y1Height, fracX);

        return Mathf.Lerp(xLerp, xYLerp, fracY);
    }

    private static float SampleLinear(float[,] heightMap, float x, float y)
    {
        // Fraction and cell index are taken separately, so beyond the last column the clamped
        // index meets an unclamped fraction; at x = 7.25 on width 5 the index clamps to 4 while
        // the fraction stays 0.25.
        float fracX = Mathf.Repeat(x, 1);
        float fracY = Mathf.Repeat(y, 1);
        int intX = Mathf.Clamp(Mathf.FloorToInt(x), 0, heightMap.GetLength(0) - 1);
        int intY = Mathf.Clamp(Mathf.FloorToInt(y), 0, heightMap.GetLength(1) - 1);

        // A missing neighbour past the far edge is replaced by the base cell, so edge samples
        // blend toward themselves and flatten rather than read out of range.
        bool xPlusIn = IsInBounds(intX + 1, heightMap.GetLength(0));
        bool yPlusIn = IsInBounds(intY + 1, heightMap.GetLength(1));

        float xYHeight = heightMap[intX, intY];
        float x1YHeight = xPlusIn ? heightMap[intX + 1, intY] : xYHeight;
        float xY1Height = yPlusIn ? heightMap[intX, intY + 1] : xYHeight;
        // The diagonal cell needs both neighbours present; with only one missing it still falls
        // back to the base cell, not to the neighbour that exists.
        float x1Y1Height = xPlusIn & yPlusIn ? heightMap[intX + 1, intY + 1] : xYHeight;

        // Bilinear blend: lerp along x on both rows, then along y between them; at (2.25, 0.5) the
        // x weights are 0.75 and 0.25 and the rows mix evenly.
        float xLerp = Mathf.Lerp(xYHeight, x1YHeight, fracX);
        float xYLerp = Mathf.Lerp(xY1Height, x1Y1Height, fracX);

        return Mathf.Lerp(xLerp, xYLerp, fracY);
    }
    
    /// <summary>
    /// b must be at least as large as a on both axes, since its size is never checked.
    /// </summary>
    public static float[,] AddHeightMaps(float[,] a, float[,] b)
    {
        float[,] newMap = new float[a.GetLength(0), a.GetLength(1)];

        for (int x = 0; x < newMap.GetLength(0); x++)
        {
            for (int y = 0; y < newMap.GetLength(1); y++)
            {
                newMap[x, y] = a[x, y] + b[x, y];
            }
        }
        return newMap;
    }

    public static float[,] TerraceHeightMap(float[,] map, float steps)
    {
        float[,] newMap = new float[map.GetLength(0), map.GetLength(1)];

        for (int x = 0; x < newMap.GetLength(0); x++)
        {
            for (int y = 0; y < newMap.GetLength(1); y++)
            {
                // Snaps each value to the nearest multiple of 1/steps; with steps 4, 0.3 becomes
                // round(1.2) / 4 = 0.25.
                newMap[x, y] = Mathf.Round(map[x, y] * steps) / steps;
            }
        }
        return newMap;
    }
    public static float[,] MultiplyHeightMaps(float[,] a, float[,] b)
    {
        float[,] newMap = new float[a.GetLength(0), a.GetLength(1)];

        for (int x = 0; x < newMap.GetLength(0); x++)
        {
            for (int y = 0; y < newMap.GetLength(1); y++)
            {
                newMap[x, y] = a[x, y] * b[x, y];
            }
        }
        return newMap;
    }

    public static float[,] StepHeightMap(float[,] map, float step)
    {
        float[,] newMap = new float[map.GetLength(0), map.GetLength(1)];

        for (int x = 0; x < newMap.GetLength(0); x++)
        {
            for (int y = 0; y < newMap.GetLength(1); y++)
            {
                // Binary mask: values at or above the threshold become 1, everything else 0.
                newMap[x, y] = map[x, y] >= step ? 1 : 0;
            }
        }
        return newMap;
    }

    /// <summary>
    /// Applies an arbitrary per-cell function; the overloads below pair up cells at the same index
    /// from two or three grids.
    /// </summary>
    public static float[,] Lambda(float[,] map, System.Func<float, float> function)
    {
        float[,] newMap = new float[map.GetLength(0), map.GetLength(1)];

        for (int x = 0; x < newMap.GetLength(0); x++)
        {
            for (int y = 0; y < newMap.GetLength(1); y++)
            {
                newMap[x, y] = function(map[x, y]);
            }
        }
        return newMap;
    }

    public static float[,] Lambda(float[,] mapA, float[,] mapB, System.Func<float, float, float> function)
    {
        float[,] newMap = new float[mapA.GetLength(0), mapA.GetLength(1)];

        for (int x = 0; x < newMap.GetLength(0); x++)
        {
            for (int y = 0; y < newMap.GetLength(1); y++)
            {
                newMap[x, y] = function(mapA[x, y], mapB[x, y]);
            }
        }
        return newMap;
    }

    public static float[,] Lambda(float[,] mapA, float[,] mapB, float[,] mapC, System.Func<float, float, float, float> function)
    {
        float[,] newMap = new float[mapA.GetLength(0), mapA.GetLength(1)];

        for (int x = 0; x < newMap.GetLength(0); x++)
        {
            for (int y = 0; y < newMap.GetLength(1); y++)
            {
                newMap[x, y] = function(mapA[x, y], mapB[x, y], mapC[x, y]);
            }
        }
        return newMap;
    }

    /// <summary>
    /// Two passes: find the extremes, then remap every cell into 0..1 in place; when all cells are
    /// equal InverseLerp yields 0 everywhere.
    /// </summary>
    public static void Normalize(ref float[,] heightMap)
    {
        float maxHeight = float.MinValue;
        float minHeight = float.MaxValue;

        for (int y = 0; y < heightMap.GetLength(1); y++)
        {
            float currentValue;
            for (int x = 0; x < heightMap.GetLength(0); x++)
            {
                currentValue = heightMap[x, y];
                if (currentValue > maxHeight)
                {
                    maxHeight = currentValue;
                }
                if (currentValue < minHeight)
                {
                    minHeight = currentValue;
                }
            }
        }
        for (int y = 0; y < heightMap.GetLength(1); y++)
        {
            for (int x = 0; x < heightMap.GetLength(0); x++)
            {
                heightMap[x, y] = Mathf.InverseLerp(minHeight, maxHeight, heightMap[x, y]);
            }
        }

    }

    /// <summary>
    /// Grows each axis by the factor and reads the source at fractional coordinates; a factor of 2
    /// turns 3x3 into 6x6, with cell (3, 1) sampled at (1.5, 0.5).
    /// </summary>
    public static float[,] Scale(float[,] heightMap, int meshSuperSampling)
    {
        float[,] scaledMap = new float[heightMap.GetLength(0) * meshSuperSampling, heightMap.GetLength(1) * meshSuperSampling];
        for (int x = 0; x < scaledMap.GetLength(0); x++)
        {
            for (int y = 0; y < scaledMap.GetLength(1); y++)
            {
                scaledMap[x, y] = Sample(heightMap, (float)x / meshSuperSampling, (float)y / meshSuperSampling, SamplingMode.Linear);
            }
        }
        return scaledMap;
    }

    /// <summary>
    /// Convolves each cell with a square Gaussian kernel, writing into a separate grid so already
    /// blurred cells never feed later ones.
    /// </summary>
    public static float[,] SmoothMap(float[,] heightMap, int blurSize = 3)
    {
        float[,] smoothHeightMap = new float[heightMap.GetLength(0), heightMap.GetLength(1)];
        // An even size has no centre cell, so it is bumped to the next odd one: 4 becomes 5,
        // giving offsets -2..2.
        if (blurSize % 2 == 0)
            blurSize++;

        float[,] kernel = Gaussian.Create2DKernel(blurSize);
        for (int x = 0; x < heightMap.GetLength(0); x++)
        {
            for (int y = 0; y < heightMap.GetLength(1); y++)
            {
                float convolutedPixel = 0;
                for (int i = -blurSize / 2; i <= blurSize / 2; i++)
                {
                    for (int j = -blurSize / 2; j <= blurSize / 2; j++)
                    {
                        int currentX = x + i;
                        int currentY = y + j;

                        // Neighbours outside the grid are replaced by the cell being blurred,
                        // which keeps edge cells from reading out of range.
                        float currentHeight = IsInBounds(currentX, heightMap.GetLength(0)) && IsInBounds(currentY, heightMap.GetLength(1)) ? heightMap[currentX, currentY] : heightMap[x, y];

                        convolutedPixel += currentHeight * kernel[i + blurSize / 2, j + blurSize / 2];

                    }
                }

                smoothHeightMap[x, y] = convolutedPixel;
            }
        }

        return smoothHeightMap;
    }
    public static Texture2D SmoothMap(Texture2D heightMap, int blurSize = 3)
    {
        Texture2D smoothHeightMap = new Texture2D(heightMap.width, heightMap.height);
        if (blurSize % 2 == 0)
            blurSize++;

        float[,] kernel = Gaussian.Create2DKernel(blurSize);
        for (int x = 0; x < smoothHeightMap.width; x++)
        {
            for (int y = 0; y < smoothHeightMap.height; y++)
            {
                Color convolutedPixel = Color.clear;
                for (int i = -blurSize / 2; i <= blurSize / 2; i++)
                {
                    for (int j = -blurSize / 2; j <= blurSize / 2; j++)
                    {
                        int currentX = x + i;
                        int currentY = y + j;

                        // Unlike the array overload there is no bounds check; out-of-range
                        // coordinates are resolved by the source texture's wrap mode.
                        Color currentHeight = heightMap.GetPixel(currentX, currentY);

                        convolutedPixel += currentHeight * kernel[i + blurSize / 2, j + blurSize / 2];
                    }
                }

                smoothHeightMap.SetPixel(x, y, convolutedPixel);
            }
        }
        // Pixels set via SetPixel only reach the GPU after Apply.
        smoothHeightMap.Apply();
        return smoothHeightMap;
    }

    public static bool IsInBounds(int x, int size)
    {
        return x >= 0 && x < size;
    }

    /// <summary>
    /// Returns the heightmap as a Texture2D, where R, G, B and A have the same value.
    /// </summary>

    public static Texture2D ToTexture(float[,] heightmap)
    {
        Texture2D texture = new Texture2D(heightmap.GetLength(0), heightmap.GetLength(1));
        // Clamp stops bilinear filtering at one border from blending in texels of the opposite
        // border.
        texture.wrapMode = TextureWrapMode.Clamp;
        texture.filterMode = FilterMode.Bilinear;
        for (int x = 0; x < heightmap.GetLength(0); x++)
        {
            for (int y = 0; y < heightmap.GetLength(1); y++)
            {
                texture.SetPixel(x, y, new Color(heightmap[x, y], heightmap[x, y], heightmap[x, y], heightmap[x, y]));
            }
        }
        texture.Apply();
        return texture;
    }
}
