/*
 * Plays the explosion clip as a one-shot on its assigned AudioSource.
 */
using UnityEngine;

public class soundManager : MonoBehaviour
{
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip explosionSE;

    public void PlayExplosionSE()
    {
        audioSource.PlayOneShot(explosionSE);
    }
}
