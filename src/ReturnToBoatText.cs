/*
 * While enabled, fades a message in and back out each time the photo-taken event fires; a request
 * arriving during a running fade is ignored.
 */
using NorvaLio;
using UnityEngine;

public class ReturnToBoatText : MonoBehaviour
{
    [SerializeField] private CanvasGroup canvas;
    [SerializeField] private ScriptableEvent onPhotoTaken;

    private LTDescr tween;

    private void Awake()
    {
        canvas.alpha = 0;
    }
    
    private void OnEnable()
    {
        onPhotoTaken.Register(ShowMessage);
    }
    
    private void OnDisable()
    {
        onPhotoTaken.Unregister(ShowMessage);
    }

    private void ShowMessage()
    {
        if (tween != null && LeanTween.isTweening(tween.id))
        {
            return;
        }
        
        // One ping-pong loop fades alpha from 0 up to 1 over 2 s and back down again.
        tween = LeanTween.alphaCanvas(canvas, 1, 2).setLoopPingPong(1);
    }
    
}
