/*
 * Plays clips through a growing pool of AudioSource components on this GameObject. Each Play call
 * first returns finished sources to the free queue, adds a new source only when none is free, then
 * plays on a dequeued one, so overlapping clips each get their own source.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

public class AudioSourcePooled : MonoBehaviour
{
    /// <summary>
    /// Sources handed out by Play; they stay here until a later Play call finds them stopped.
    /// </summary>
    private List<AudioSource> inUseSources = new List<AudioSource>();
    
    private Queue<AudioSource> availableSources = new Queue<AudioSource>();
    
    public void Play(AudioClip clip)
    {
        // check for those done playing
        for (int i = inUseSources.Count - 1; i >= 0; i--)
        {
            if (!inUseSources[i].isPlaying)
            {
                availableSources.Enqueue(inUseSources[i]);
                inUseSources.RemoveAt(i);
            }
        }

        // still empty so far?
        // create a new one
        if (availableSources.Count == 0)
        {
            var newSrc = gameObject.AddComponent<AudioSource>();
            // New sources route through GameManager.instance's mixer group, so that instance must
            // exist when the pool grows.
            newSrc.outputAudioMixerGroup = GameManager.instance.soundMixer;
            newSrc.playOnAwake = false;
            availableSources.Enqueue(newSrc);
        }
        
        var src = availableSources.Dequeue();
        inUseSources.Add(src);

        src.clip = clip;
        src.Play();
    }
}
