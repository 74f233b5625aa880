/*
 * Plays an array of clips one after another through a single AudioSource and reports the end of
 * the sequence through a delegate. Play resets the index and starts a coroutine. The coroutine
 * plays the current clip, waits its length, advances the index and starts itself again. Once the
 * index runs off the array, InternalStop clears the flag, stops the source and fires the callback.
 */
using UnityEngine;
using System.Collections;

public class AudioClipListPlayer : MonoBehaviour
{
    public delegate void PlayerDidStop(AudioClipListPlayer player);
    public AudioClip[] clips;
    public AudioSource audioSource;
    public PlayerDidStop playerDidStopDelegate;


    private bool playing;

    private int currentIndex;

    public void Play()
    {
        if (IsValid() && !playing)
        {
            currentIndex = 0;
            playing = true;

            StartCoroutine("PlayClipsInOrder");
        }
    }

    public void Stop()
    {
        if (playing)
        {
            StopAllCoroutines();
            InternalStop();
        }
    }

    public bool IsPlaying()
    {
        return playing;
    }

    private bool IsValid()
    {
        // With a null or empty array, Play does nothing, so the callback never fires for it.
        return clips != null && clips.Length > 0;
    }

    private AudioClip GetCurrentClip()
    {
        if (currentIndex < clips.Length)
        {
            return clips[currentIndex];
        }

        return null;
    }


    private void InternalStop()
    {
        playing = false;

        audioSource.Stop();

        if (playerDidStopDelegate != null)
        {
            playerDidStopDelegate(this);
        }
    }

    IEnumerator PlayClipsInOrder()
    {
        var currentClip = GetCurrentClip();

        if (currentClip)
        {
            audioSource.clip = currentClip;
            audioSource.Play();

            yield return new WaitForSeconds(currentClip.length);

            currentIndex += 1;
            StartCoroutine("PlayClipsInOrder");
        }
        else
        {
            InternalStop();
        }
    }
}
