// Stand-in for the engine's UnityEngine.RectTransformUtility (UI module).
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>
        /// Screen point into the rect's local space. Nothing is drawn here, so every canvas lies in
        /// screen space (one unit a pixel) and the camera adds no projection.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }
}
