using UnityEngine;

public class DestroyMeshOnDisable : MonoBehaviour
{
    /// <summary>
    /// Serialized references; when left empty, OnValidate fills them from components on the same
    /// GameObject.
    /// </summary>
    [SerializeField] private MeshFilter m_MeshFilter;
    [SerializeField] private MeshCollider m_MeshCollider;

    /// <summary>
    /// When this component is destroyed, it destroys the meshes held by the filter and collider,
    /// checking each reference for null first.
    /// </summary>
    void OnDestroy()
    {
        if (m_MeshFilter != null && m_MeshFilter.sharedMesh != null)
        {
            Destroy(m_MeshFilter.sharedMesh);
        }

        if (m_MeshFilter != null && m_MeshFilter.mesh != null)
        {
            Destroy(m_MeshFilter.mesh);
        }

        // The collider's mesh is checked and destroyed separately from the filter's meshes.
        if (m_MeshCollider != null && m_MeshCollider.sharedMesh != null)
        {
            Destroy(m_MeshCollider.sharedMesh);
        }
    }

    // Called in the editor when the script is loaded or a value is changed in the Inspector
    private void OnValidate()
    {
        // Only empty references are filled, so references set in the Inspector are kept.
        if (m_MeshFilter == null)
        {
            m_MeshFilter = GetComponent<MeshFilter>();
        }
        if (m_MeshCollider == null)
        {
            m_MeshCollider = GetComponent<MeshCollider>();
        }
    }
}
