// Stand-in for the engine's UnityEngine.Transform and UnityEngine.Space.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self,
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 m_LocalPosition;
        Quaternion m_LocalRotation = Quaternion.identity;
        Vector3 m_LocalScale = Vector3.one;

        internal Transform root => m_Parent == null ? this : m_Parent.root;

        public Transform parent
        {
            get => m_Parent;
            set => SetParent(value);
        }

        public Vector3 localPosition
        {
            get => m_LocalPosition;
            set => m_LocalPosition = value;
        }

        public Quaternion localRotation
        {
            get => m_LocalRotation;
            set => m_LocalRotation = value;
        }

        public Vector3 localScale
        {
            get => m_LocalScale;
            set => m_LocalScale = value;
        }

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        /// <summary>
        /// Read-only here, unlike Unity, where localEulerAngles can also be set.
        /// </summary>
        public Vector3 localEulerAngles => m_LocalRotation.eulerAngles;

        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Multiply(m_Parent.lossyScale, m_LocalScale);

        /// <summary>
        /// forward, right and up are read-only here, unlike Unity, where setting them turns the
        /// transform.
        /// </summary>
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var local = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
                return m_Parent == null ? local : m_Parent.localToWorldMatrix * local;
            }
        }

        public int childCount => children.Count;

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) => children[index];

        /// <summary>A child by name, or by a path of names separated by '/'.</summary>
        public Transform Find(string n)
        {
            var found = this;
            foreach (var part in n.Split('/'))
            {
                found = found.children.Find(c => c.name == part);
                if (found == null)
                    return null;
            }
            return found;
        }

        public void SetAsLastSibling()
        {
            // A root object keeps its place here, unlike Unity, which moves it to the end of the
            // scene's root list.
            if (m_Parent == null)
                return;
            m_Parent.children.Remove(this);
            m_Parent.children.Add(this);
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (p == m_Parent)
                return;
            bool wasActive = gameObject.activeInHierarchy;
            var pos = position;
            var rot = rotation;
            var scale = lossyScale;
            var scene = root.gameObject.m_Scene;
            m_Parent?.children.Remove(this);
            m_Parent = p;
            p?.children.Add(this);
            gameObject.m_Scene = scene;
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var parentScale = p == null ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(scale.x / parentScale.x, scale.y / parentScale.y, scale.z / parentScale.z);
            }
            if (gameObject.m_Loading || wasActive == gameObject.activeInHierarchy)
                return;
            if (wasActive)
                Engine.DeactivateTree(gameObject);
            else
                Engine.ActivateTree(gameObject);
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            var turn = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self)
                m_LocalRotation = m_LocalRotation * turn;
            else
                rotation = turn * rotation;
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            var local = m_LocalPosition + m_LocalRotation * Multiply(m_LocalScale, point);
            return m_Parent == null ? local : m_Parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            if (m_Parent != null)
                point = m_Parent.InverseTransformPoint(point);
            var local = Quaternion.Inverse(m_LocalRotation) * (point - m_LocalPosition);
            return new Vector3(local.x / m_LocalScale.x, local.y / m_LocalScale.y, local.z / m_LocalScale.z);
        }

        static Vector3 Multiply(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        internal virtual void CopyLocal(Transform source)
        {
            m_LocalPosition = source.m_LocalPosition;
            m_LocalRotation = source.m_LocalRotation;
            m_LocalScale = source.m_LocalScale;
        }
    }
}
