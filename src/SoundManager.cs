/*
 * Plays audioSource's clip for button presses; Play restarts a clip that is already playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource audioSource;

    public void PlayButtonAudio()
    {
        audioSource.Play();
    }
}
