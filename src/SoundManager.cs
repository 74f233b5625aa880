/*
 * Plays named sounds from the AudioSources on child objects that carry SoundLable, keyed by each
 * child's GameObject name. GetInstance finds an existing SoundManager in the scene, logs an error
 * and returns null if there is none.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;
	
	/// <summary>
	/// Reset to false in Awake. When true, a play request for "PSFX" stops that sound instead of
	/// playing it.
	/// </summary>
	public bool isShare;

	Dictionary<string, AudioSource> audioDict = new Dictionary<string, AudioSource>();
	Dictionary<string, GameObject> audioGODict = new Dictionary<string, GameObject>();
    public static SoundManager GetInstance()
    {
        if (!instance)
        {
            instance = (SoundManager)FindObjectOfType(typeof(SoundManager));

            if (!instance)
            {
                Debug.LogError("Need one active Class script on a GameObject", instance);
            }
        }

        return instance;
    }

    void Awake()
    {
		isShare=false;
        SoundLable[] audioList = gameObject.GetComponentsInChildren<SoundLable>();
        foreach (SoundLable sound in audioList)
        {
            // Dictionary.Add throws if two labelled children share a name, so every name must be
            // unique.
            audioDict.Add(sound.gameObject.name, sound.gameObject.GetComponent<AudioSource>());
			audioGODict.Add(sound.gameObject.name,sound.gameObject );
        }
    }

    /// <summary>
    /// Unknown names are ignored. The loop setting is applied before the sound plays.
    /// </summary>
    public void Play(string name, bool loop = false)
    {
        if (audioDict.ContainsKey(name))
        {
            audioDict[name].loop = loop;
			if(name!="PSFX")
				{audioDict[name].Play();}
			else if(name=="PSFX"&&!isShare)
				{audioDict[name].Play();}
			else if(name=="PSFX"&&isShare)
				{audioDict[name].Stop();}
        }
    }

    public void Stop(string name)
    {
        if (audioDict.ContainsKey(name))
        {
            if (audioDict[name].isPlaying)
            {
                audioDict[name].Stop();
            }
        }
    }

    public void StopAll()
    {
        foreach (AudioSource audio in audioDict.Values)
        {
            if (audio.isPlaying)
            {
                audio.Stop();
            }
        }
    }

    public bool IsPlaying(string name)
    {
        if (audioDict.ContainsKey(name))
        {
            if (audioDict[name].isPlaying)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns 0 for an unknown name. A known source with no clip would throw here.
    /// </summary>
    public float SoundLength(string name)
    {
        if (audioDict.ContainsKey(name))
        {
            return audioDict[name].clip.length;
        }
        return 0;
    }
	
	
	 /// <summary>
	 /// Mutes every labelled source by setting its volume to 0 rather than stopping it, so playback
	 /// positions are kept.
	 /// </summary>
	 public void SoundClose()
    {
		foreach (GameObject audio in audioGODict.Values)
        {
				audio.GetComponent<AudioSource>().volume=0;
        }
    }
	
	 /// <summary>
	 /// Raises the volume of every labelled source again after SoundClose.
	 /// </summary>
	 public void SoundOpen()
    {
		foreach (GameObject audio in audioGODict.Values)
        {
			if(audio.name==string.Empty)
				audio.GetComponent<AudioSource>().volume=0.4f;
			else
        		audio.GetComponent<AudioSource>().volume=1;
        }
    }
}
