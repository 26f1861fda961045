/*
 * Keeps the child audio source following the target horizontally, writing the target's world
 * position with y zeroed as the source's local position, and starts the FadeIn extension coroutine
 * with 2 seconds at start.
 */
using UnityEngine;
using NorvaLio.Extensions;

public class WindSoundPlacement : MonoBehaviour
{
    private AudioSource _audioSource;
    public Transform target;

    void Awake()
    {
        _audioSource = GetComponentInChildren<AudioSource>();
    }

    void Start()
    {
        StartCoroutine(_audioSource.FadeIn(2f));
    }

    void Update()
    {
        var targetPos = target.position;
        targetPos.y = 0;
        _audioSource.transform.localPosition = targetPos;
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.cyan;
        if (!target || !_audioSource)
        {
            return;
        }

        Gizmos.DrawLine(target.position, _audioSource.transform.position);
    }
}
