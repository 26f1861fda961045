// Stand-in for the engine's UnityEngine.Mesh and CombineInstance.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    /// <summary>
    /// Arrays are copied in and out (as in the engine) and never changed in place, so a memberwise copy of a
    /// Mesh is an independent mesh.
    /// </summary>
    public class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private Vector3[] m_Normals = new Vector3[0];
        private Vector2[] m_Uv = new Vector2[0];
        private int[][] m_SubMeshes = { new int[0] };

        public Vector3[] vertices { get => (Vector3[])m_Vertices.Clone(); set => m_Vertices = (Vector3[])value.Clone(); }
        public Vector2[] uv { get => (Vector2[])m_Uv.Clone(); set => m_Uv = (Vector2[])value.Clone(); }

        /// <summary>All sub-meshes' triangles; setting them makes one sub-mesh and refits the bounds.</summary>
        public int[] triangles
        {
            get => m_SubMeshes.SelectMany(t => t).ToArray();
            set
            {
                m_SubMeshes = new[] { (int[])value.Clone() };
                RecalculateBounds();
            }
        }

        public int subMeshCount
        {
            get => m_SubMeshes.Length;
            set
            {
                var resized = new int[value][];
                for (int i = 0; i < value; i++)
                {
                    resized[i] = i < m_SubMeshes.Length ? m_SubMeshes[i] : new int[0];
                }
                m_SubMeshes = resized;
            }
        }

        public Bounds bounds { get; private set; }

        internal Vector3[] SharedVertices => m_Vertices;
        internal int[][] SharedSubMeshes => m_SubMeshes;

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            var b = new Bounds(m_Vertices[0], Vector3.zero);
            foreach (var v in m_Vertices)
            {
                b.Encapsulate(v);
            }
            bounds = b;
        }

        /// <summary>Area-weighted face normals summed per vertex; clockwise triangles face the viewer.</summary>
        public void RecalculateNormals()
        {
            var normals = new Vector3[m_Vertices.Length];
            foreach (var tris in m_SubMeshes)
            {
                for (int i = 0; i + 2 < tris.Length; i += 3)
                {
                    Vector3 a = m_Vertices[tris[i]], b = m_Vertices[tris[i + 1]], c = m_Vertices[tris[i + 2]];
                    Vector3 n = Vector3.Cross(b - a, c - a);
                    normals[tris[i]] += n;
                    normals[tris[i + 1]] += n;
                    normals[tris[i + 2]] += n;
                }
            }
            for (int i = 0; i < normals.Length; i++)
            {
                normals[i].Normalize();
            }
            m_Normals = normals;
        }

        /// <summary>Tangents only serve normal-mapped shading, which the stand-in does not draw; none are kept.</summary>
        public void RecalculateTangents()
        {
        }

        /// <summary>Reorders data for the graphics card only; the stand-in keeps the order.</summary>
        public void Optimize()
        {
        }

        /// <summary>
        /// Joins the instances' meshes: with mergeSubMeshes one sub-mesh, otherwise one sub-mesh per instance
        /// (its subMeshIndex); with useMatrices each instance's vertices go through its transform.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            var vertices = new List<Vector3>();
            var normals = new List<Vector3>();
            var uv = new List<Vector2>();
            var subMeshes = new List<List<int>>();
            foreach (var instance in combine)
            {
                Mesh mesh = instance.mesh;
                int offset = vertices.Count;
                for (int i = 0; i < mesh.m_Vertices.Length; i++)
                {
                    Vector3 v = mesh.m_Vertices[i];
                    Vector3 n = i < mesh.m_Normals.Length ? mesh.m_Normals[i] : Vector3.zero;
                    vertices.Add(useMatrices ? instance.transform.MultiplyPoint3x4(v) : v);
                    normals.Add(useMatrices ? instance.transform.MultiplyVector(n).normalized : n);
                    uv.Add(i < mesh.m_Uv.Length ? mesh.m_Uv[i] : Vector2.zero);
                }
                if (!mergeSubMeshes || subMeshes.Count == 0)
                {
                    subMeshes.Add(new List<int>());
                }
                subMeshes[subMeshes.Count - 1].AddRange(mesh.m_SubMeshes[instance.subMeshIndex].Select(index => index + offset));
            }
            m_Vertices = vertices.ToArray();
            m_Normals = normals.ToArray();
            m_Uv = uv.ToArray();
            m_SubMeshes = subMeshes.Count > 0 ? subMeshes.Select(s => s.ToArray()).ToArray() : new[] { new int[0] };
            RecalculateBounds();
        }
    }
}
