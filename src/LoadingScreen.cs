/*
 * Fades a loading screen in or out through an animator bool. Each coroutine clears a shared flag,
 * then yields every frame until AnimationFinished sets it, so a caller can yield on a fade until
 * it completes.
 */
using System.Collections;
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    public Animator animator;
    private bool finished;

    public IEnumerator FadeToLoadingScreen()
    {
        finished = false;
        animator.SetBool("Visible", true);

        while (!finished)
        {
            yield return null;
        }
    }

    public IEnumerator FadeFromLoadingScreen()
    {
        finished = false;
        animator.SetBool("Visible", false);

        while (!finished)
        {
            yield return null;
        }
    }

    public void AnimationFinished()
    {
        finished = true;
    }
}
