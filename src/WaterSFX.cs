/*
 * Plays the child audio source at the player's position whenever the player enters the trigger,
 * through the PlayRandomPitch extension with bounds 0.8 and 1.2.
 */
using UnityEngine;
using NorvaLio.Extensions;

public class WaterSFX : MonoBehaviour
{
    private AudioSource _audioSource;

    private void Awake()
    {
        _audioSource = GetComponentInChildren<AudioSource>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
        {
            return;
        }

        _audioSource.transform.position = other.transform.position;
        _audioSource.PlayRandomPitch(0.8f, 1.2f);
    }
}
