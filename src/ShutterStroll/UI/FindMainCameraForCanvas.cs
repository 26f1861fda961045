/*
 * Points the canvas at the interface camera singleton at Start; OnValidate fills in the canvas
 * reference from the same object in the editor.
 */
using UnityEngine;

namespace ShutterStroll.UI
{
    [RequireComponent(typeof(Canvas))]
    public class FindMainCameraForCanvas : MonoBehaviour
    {
        [SerializeField]
        private Canvas m_Canvas;


        void Start()
        {
            m_Canvas.worldCamera = UICamera.Instance.Camera;
        }

        void OnValidate()
        {
            if (m_Canvas == null)
            {
                m_Canvas = GetComponent<Canvas>();
            }
        }
    }
}
