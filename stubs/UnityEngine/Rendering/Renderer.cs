// Stand-in for the engine's UnityEngine.Renderer and MeshRenderer.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];
        private MaterialPropertyBlock m_PropertyBlock = new MaterialPropertyBlock();

        public Material[] materials { get => (Material[])m_Materials.Clone(); set => m_Materials = (Material[])value.Clone(); }

        /// <summary>Keeps a copy of the block's values for this renderer only.</summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            m_PropertyBlock = properties.Copy();
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
