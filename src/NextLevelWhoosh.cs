/*
 * Plays the shared swish sound through AudioManager when called.
 */
using UnityEngine;

public class NextLevelWhoosh : MonoBehaviour
{
    public void PlayWoohs() => AudioManager.instance.PlaySound(AudioManager.SoundType.swish);
}
