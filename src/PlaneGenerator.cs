/*
 * Builds a flat grid mesh and displaces it by a height grid into terrain. GeneratePlane lays out
 * vertices row by row with UVs matching their positions and stitches each grid cell from two
 * triangles; HeightmapToMesh sets each vertex's height from the grid, stretches the grid to span
 * the requested scale, and recalculates normals, tangents and bounds.
 */
using UnityEngine;

public class PlaneGenerator
{
    public static Mesh GeneratePlane(int xSize, int ySize)
    {
        Mesh map = new Mesh { name = "Procedural Grid" };

        //the actual vertices, where we place them and how the UVs place the texture
        Vector3[] vertices = new Vector3[xSize * ySize];
        Vector2[] UVs = new Vector2[xSize * ySize];
        //Nested loop on how to set each vertex
        int i = 0;
        for (int y = 0; y < ySize; y++)
        {
            for (int x = 0; x < xSize; x++)
            {
                // Positions run 0 to (n-1)/n, not to 1, so the far edge falls short by one cell;
                // HeightmapToMesh compensates for this.
                Vector3 vertexPos = new Vector3((float)x / xSize, 0, (float)y / ySize);
                Vector2 UV_pos = new Vector2((float)x / xSize, (float)y / ySize);
                vertices[i] = vertexPos;
                UVs[i] = UV_pos;
                i++;
            }
        }

        map.vertices = vertices;
        map.uv = UVs;

        int[] triangles = new int[xSize * ySize * 6];

        int triangleIndex = 0;
        //Nested loop on how to connect the vertex to a triangle
        for (int row = 0; row < ySize - 1; row++)
        {
            for (int col = 0; col < xSize - 1; col++)
            {
                // Each cell uses its corner and the vertices one to the right and one row up; with
                // xSize 3 the first cell gives triangles (0, 3, 1) and (1, 3, 4).
                int vertex = (row * xSize) + col;
                triangles[triangleIndex] = vertex;  
                triangles[triangleIndex + 1] = vertex + xSize;
                triangles[triangleIndex + 2] = vertex + 1;
                triangleIndex += 3;  
                triangles[triangleIndex] = vertex + 1; 
                triangles[triangleIndex + 1] = vertex + xSize;
                triangles[triangleIndex + 2] = vertex + 1 + xSize; 
                triangleIndex += 3; 
            }
        }

        map.triangles = triangles;
        
        return map;
    }

    
    
    static void UpdateMeshInformation(Mesh mesh)
    {
        // Normals come before tangents because tangent calculation uses the normals and UVs.
        mesh.RecalculateNormals();
        mesh.RecalculateTangents();
        mesh.RecalculateBounds();
        mesh.Optimize();      
    }

    public static Mesh HeightmapToMesh(float[,] heightMap, Vector3 scale)
    {
        int width = heightMap.GetLength(0);
        int height = heightMap.GetLength(1);

        // Stretches the plane to span exactly 0..1 before scaling; with width 5 the last vertex at
        // 0.8 times 5/4 lands on 1. Each axis needs at least 2 cells.
        Vector3 realScale = new Vector3((float)width / (width - 1), 1, (float)height / (height - 1));

        scale.Scale(realScale);

        Mesh mesh = GeneratePlane(width, height);

        Vector3[] verts = mesh.vertices;

        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                // Height goes into y first, then the component-wise scale multiplies it by scale.y
                // together with x and z.
                verts[x + (y * width)].y = heightMap[x, y];
                verts[x +  (y * width)].Scale(scale);
            }
        }

        mesh.vertices = verts;

        UpdateMeshInformation(mesh);
        return mesh;
    }

    /// <summary>
    /// Flattens a 2D grid row by row, x varying fastest, matching the vertex order GeneratePlane
    /// uses.
    /// </summary>
    static Vector3[] ArrayToVertices(Vector3[,] array)
    {
        int width = array.GetLength(0);
        int height = array.GetLength(1);

        Vector3[] verts = new Vector3[array.GetLength(0) * array.GetLength(1)];

        for (int i = 0; i < verts.GetLength(0); i++)
        {
            int x = i % width;
            int y = i / width;

            verts[i] = array[x, y];
        }

        return verts;
    }
}
