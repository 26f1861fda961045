/*
 * Holds a placement footprint radius and a min-max band of greeble distances, and draws them as
 * circles when selected.
 */
using UnityEngine;
using NorvaLio.Extensions;

[SelectionBase]
public class GenerationObject : MonoBehaviour
{

    [SerializeField] private float m_ObjectSize = 3.5f;
    /// <summary>
    /// The setter multiplies by localScale.x but the getter returns the stored value unscaled, so
    /// setting 2 on an object scaled 3 reads back 6.
    /// </summary>
    public float ObjectSize { get { return m_ObjectSize; } set { m_ObjectSize = value * transform.localScale.x; } }
    [SerializeField] private Vector2 m_GreebleSpace = new Vector2(4, 5); // (min, max)
    public Vector2 GreebleSpace { get { return m_GreebleSpace; } set { m_GreebleSpace = value * transform.localScale.x; } }

    private void OnValidate()
    {
        // Keeps the band ordered: (5, 4) becomes (5, 5).
        if (m_GreebleSpace.x >= m_GreebleSpace.y)
        {
            m_GreebleSpace.y = m_GreebleSpace.x;
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.white;
        GizmoExtensions.DrawCircle(transform.position, ObjectSize, transform.up, 32);

        Gizmos.color = new Color(0.4f, 1f, 0.6f);
        GizmoExtensions.DrawCircle(transform.position, GreebleSpace.x, transform.up, 32);

        // Radial tick along local forward marking the band from the inner to the outer greeble
        // circle.
        Gizmos.DrawLine(transform.position + transform.forward * GreebleSpace.x, 
                        transform.position + transform.forward * GreebleSpace.y);

        Gizmos.color = new Color(0.4f, 1f, 0.8f);
        GizmoExtensions.DrawCircle(transform.position, GreebleSpace.y, transform.up, 32);
    }
}
