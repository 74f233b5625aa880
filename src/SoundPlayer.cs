using UnityEngine;

/// <summary>
/// Plays one-shot sound effects through one AudioSource on an object kept across scenes, so a
/// sound started just before a scene change plays to its end.
/// </summary>
public static class SoundPlayer
{
    static AudioSource source;

    public static void Play(AudioClip clip)
    {
        if (!source)
        {
            GameObject go = new GameObject("SoundPlayer");
            Object.DontDestroyOnLoad(go);
            source = go.AddComponent<AudioSource>();
        }
        source.PlayOneShot(clip);
    }
}
