// Stand-in for the engine's UnityEngine.Material and MaterialPropertyBlock.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
    }

    /// <summary>Per-renderer shader values, keyed by property id.</summary>
    public class MaterialPropertyBlock
    {
        private Dictionary<int, object> m_Values = new Dictionary<int, object>();

        public void SetFloat(string name, float value) => m_Values[Shader.PropertyToID(name)] = value;
        public void SetTexture(string name, Texture value) => m_Values[Shader.PropertyToID(name)] = value;

        internal MaterialPropertyBlock Copy() => new MaterialPropertyBlock { m_Values = new Dictionary<int, object>(m_Values) };
    }
}
