/*
 * Title screen that clears the shared screen stack on wake, shows the main menu at the end of the
 * first frame, and on hiding fades itself out over two seconds while tilting a light from 180 to
 * 165 degrees on x and raising its intensity from 0 to 1, showing the main menu again when the
 * fade ends.
 */
using System.Collections;
using Cinemachine;
using UnityEngine;

public class TitleScreen : UIScreen
{
    private static bool started;

    [SerializeField] private UIScreen m_MainMenu;
    [SerializeField] private Light m_Light;
    [SerializeField] private CinemachineVirtualCamera m_Camera;
    
    protected override void Awake()
    {
        started = true;
        
        base.Awake();
        
        // Resets the static stack shared by all screens, so screens pushed before this one woke
        // are dropped.
        Clear();

        m_Camera.enabled = false;

        if (started)
        {
            return;
        }

        m_Camera.enabled = true;
        
        var rotation = m_Light.transform.localRotation.eulerAngles;
        rotation.x = 180;
        m_Light.transform.localRotation = Quaternion.Euler(rotation);
        m_Light.intensity = 0;
    }

    private void Start()
    {
        StartCoroutine(WaitThenShowMainMenu());
    }

    IEnumerator WaitThenShowMainMenu()
    {
        // The title's own alpha is set to 0 and the main menu pushed on top once this frame has
        // finished.
        yield return new WaitForEndOfFrame();
        
        m_CanvasGroup.alpha = 0;
        m_MainMenu.Show();
    }

    protected override void TweenOut()
    {
        LeanTween.alphaCanvas(m_CanvasGroup, 0.0f, 2f).setOnComplete(m_MainMenu.Show);

        LeanTween.rotateX(m_Light.gameObject, 165f, 2f).setEase(LeanTweenType.easeOutQuad).setFrom(180f);
        LeanTween.value(m_Light.gameObject, v => m_Light.intensity = v, 0, 1, 2f);
    }

    public void StartGame()
    {
        // Hiding runs TweenOut only while this screen is on top of the stack.
        started = true;

        m_Camera.enabled = false;
        
        Hide();
    }
}
