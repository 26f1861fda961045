/*
 * Converts a height grid into a greyscale texture, keeps it for inspection and shows it on a
 * renderer through a per-renderer property block.
 */
using UnityEngine;
using NorvaLio.Extensions;

public class MapDisplay : MonoBehaviour
{
    public Renderer textureRenderer;

    [Header("Debug")]
    public Texture2D previewTexture;
    

    public Texture2D DrawHeightmap(float[,] heightMap)
    {
        int width = heightMap.GetLength(0);
        int height = heightMap.GetLength(1);

        Texture2D texture = new Texture2D(width, height);

        Color32[] colourMap = new Color32[width * height];
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                // Row-major index, bottom row first, matching the layout SetPixels32 expects; t is
                // clamped, so heights outside 0..1 saturate to black or white.
                colourMap[y * width + x] = Color32.Lerp(Color.black, Color.white, heightMap[x, y]);
            }
        }

        texture.SetPixels32(colourMap);

        texture.Apply();

        previewTexture = texture;

        // A property block overrides _BaseMap on this renderer only, leaving the shared material
        // unchanged.
        MaterialPropertyBlock block = new MaterialPropertyBlock();

        block.SetTexture("_BaseMap", texture);

        textureRenderer.SetPropertyBlock(block);
        return texture;
    }
}
