/*
 * Stack-based UI screens sharing one static stack: showing a screen deactivates the current top,
 * pushes itself, fades in and takes focus; hiding works only for the top screen, fades it out,
 * pops it and reactivates the screen beneath. A screen already on the stack ignores Show, and
 * every screen starts deactivated in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class UIScreen : MonoBehaviour
{
    private static Stack<UIScreen> stack = new();

    public UIScreen topScreen => stack.Count > 0 ? stack.Peek() : null;

    public bool isActive => m_Active;
    
    [SerializeField] protected CanvasGroup m_CanvasGroup;
    [SerializeField] protected Selectable m_FirstSelected;

    private bool m_Active;

    [ContextMenu("Show")]
    public virtual void Show()
    {
        ShowInternal();
    }
    
    [ContextMenu("Hide")]
    public virtual void Hide()
    {
        HideInternal();
    }
    
    protected virtual void Awake()
    {
        Deactivate();
    }

    protected void Clear()
    {
        stack = new Stack<UIScreen>();
    }

    private void ShowInternal()
    {
        if (stack.Contains(this))
        {
            return;
        }

        topScreen?.Deactivate();
        stack.Push(this);
        TweenIn();
        Activate();
    }
    
    private void HideInternal()
    {
        if (topScreen != this)
        {
            return;
        }

        // Without a canvas group the screen is only popped, and the one beneath is not
        // reactivated.
        if (m_CanvasGroup == null)
        {
            stack.Pop();
            return;
        }

        // Interaction is cut before the fade so the fading screen takes no input.
        m_CanvasGroup.interactable = false;
        TweenOut();
        stack.Pop();
        topScreen?.Activate();
    }

    protected virtual void TweenIn()
    {
        // Fades in from 0, since Activate has already set alpha to 1; the completion handler pins
        // alpha at exactly 1 after the fade.
        LeanTween.alphaCanvas(m_CanvasGroup, 1.0f, 0.15f).setFrom(0f).setOnComplete(_ => m_CanvasGroup.alpha = 1.0f);
    }

    protected virtual void TweenOut()
    {
        LeanTween.alphaCanvas(m_CanvasGroup, 0.0f, 0.15f).setOnComplete(_ => m_CanvasGroup.alpha = 0);
    }

    private void Activate()
    {
        // Moving to last sibling draws the screen above its siblings under the same parent.
        transform.SetAsLastSibling();

        m_CanvasGroup.alpha = 1.0f;
        m_CanvasGroup.interactable = true;
        
        m_FirstSelected.Select();
    }

    private void Deactivate()
    {
        m_CanvasGroup.alpha = 0.0f;
        m_CanvasGroup.interactable = false;
    }

    protected virtual void OnValidate()
    {
        // In the editor, fills the canvas group from this object when none is assigned;
        // RequireComponent ensures one exists.
        if (m_CanvasGroup != null)
        {
            return;
        }

        m_CanvasGroup = GetComponent<CanvasGroup>();
    }
}
