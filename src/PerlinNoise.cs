/*
 * Builds a fractal height grid by summing several octaves of Unity's Perlin noise, each with its
 * own random offset drawn from the supplied generator, then rescales the result into 0..1. Sharing
 * one seeded generator makes the map reproducible, and the offset argument shifts the whole
 * pattern.
 */
using NorvaLio.Extensions;
using UnityEngine;

public class PerlinNoise
{
    

    public static float[,] GenerateHeightMap(int mapWidth, int mapHeight, System.Random generator, float scale, int octaves, float persistence, float lacunarity, Vector2 offset)
    {
        float[,] map = new float[mapWidth, mapHeight];

        // Octave offsets are drawn before any sampling, so the generator's state on entry fully
        // fixes them.
        Vector2[] octaveOffsets = new Vector2[octaves];

        for (int i = 0; i < octaves; i++)
        {
            float offsetX = generator.NextFloat();
            float offsetY = generator.NextFloat();
            octaveOffsets[i] = new Vector2(offsetX, offsetY);
        }

        //if scale is below 0, clamp it to 0.01 to avoid dividing by 0
        if (scale <= 0)
        {
            scale = 0.01f;
        }

        //here for normalizing purposes
        float maxNoiseHeight = float.MinValue;
        float minNoiseHeight = float.MaxValue;

        //loop over the map

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float amplitude = 1;
                float frequency = 1;
                float noiseHeight = 1;
                for (int i = 0; i < octaves; i++)
                {
                    // Higher octaves sample at finer frequency; with lacunarity 2 frequencies run
                    // 1, 2, 4 and with persistence 0.5 amplitudes run 1, 0.5, 0.25.
                    float sampleX = x / scale * frequency + octaveOffsets[i].x + offset.x;
                    float sampleY = y / scale * frequency + octaveOffsets[i].y + offset.y;
                    //we multiply by 2 and subtract 1 so we get more range between - 1 and 1.
                    float perlinValue = Mathf.PerlinNoise(sampleX, sampleY) * 2 - 1;
                    noiseHeight += perlinValue * amplitude;
                    amplitude *= persistence;
                    frequency *= lacunarity;
                }
                if (noiseHeight > maxNoiseHeight)
                {
                    maxNoiseHeight = noiseHeight;
                }
                if (noiseHeight < minNoiseHeight)
                {
                    minNoiseHeight = noiseHeight;
                }
                map[x, y] = noiseHeight;
            }
        }

        //normalize loop

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                // Rescales using the extremes found above, so the lowest cell becomes 0 and the
                // highest 1.
                map[x, y] = Mathf.InverseLerp(minNoiseHeight, maxNoiseHeight, map[x, y]);
            }
        }

        return map;
    }

}
