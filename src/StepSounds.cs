/*
 * Plays this object's AudioSource at a random pitch between 0.9 and 1.1, skipping the call while a
 * sound still plays.
 */
using NorvaLio.Extensions;
using UnityEngine;

public class StepSounds : MonoBehaviour
{
    private AudioSource _audioSource;

    private void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    public void PlaySound()
    {
        if (_audioSource.isPlaying)
        {
            return;
        }
        _audioSource.PlayRandomPitch(0.9f, 1.1f);
    }
}
