// Stand-in for the engine's UnityEngine.MeshFilter.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        /// <summary>The stand-in keeps one mesh: mesh and sharedMesh are the same.</summary>
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
    }
}
