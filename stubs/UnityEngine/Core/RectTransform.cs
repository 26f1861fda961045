// Stand-in for the engine's UnityEngine.RectTransform.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// A plain stored value with no anchors behind it, unlike Unity's.
        /// </summary>
        public Vector2 sizeDelta { get; set; }

        internal override void CopyLocal(Transform source)
        {
            base.CopyLocal(source);
            if (source is RectTransform rect)
                sizeDelta = rect.sizeDelta;
        }

        /// <summary>AddComponent&lt;RectTransform&gt;() on an object with a plain Transform: the RectTransform takes its place.</summary>
        internal static RectTransform Replace(Transform old)
        {
            var go = old.gameObject;
            var rect = (RectTransform)go.CreateComponent(typeof(RectTransform));
            rect.CopyLocal(old);
            rect.m_Parent = old.m_Parent;
            if (old.m_Parent != null)
                old.m_Parent.children[old.m_Parent.children.IndexOf(old)] = rect;
            foreach (var child in old.children)
            {
                child.m_Parent = rect;
                rect.children.Add(child);
            }
            go.components.Remove(rect);
            go.components[0] = rect;
            go.m_Transform = rect;
            old.destroyed = true;
            return rect;
        }
    }
}
