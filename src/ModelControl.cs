/*
 * Gives a model its voice clips, its tap animation and a halo effect. Three lazily created
 * AudioClipListPlayer components play the clip lists, and all of them share the one AudioSource
 * that Start adds. Starting any list stops the others, and each play request stops the lists
 * first. Stop callbacks from the intro-and-description list and the tap list come back through
 * ListPlayerDidStop, which notifies listeners or allows the next tap animation.
 */
using UnityEngine;
using System.Collections;

public class ModelControl : MonoBehaviour
{
	public AudioClip modelName;
	public AudioClip modelNameEn;
	public AudioClip modelYell;
	public AudioClip modelIntroduction;
	public AudioClip modelDescription;
	
	public GameObject Environment;
	public Animator anim;
	
	public bool noPlaySoundOnStart;
	public bool showCreatEffect;
	
	/// <summary>
	/// Called with this model when its intro-and-description playback ends, or when the model is
	/// destroyed while that playback is still running.
	/// </summary>
	public delegate void BaikeDidStop(ModelControl mc);
	public BaikeDidStop baikeDidStopDelegate;
	
	private AudioSource audioSource;
	private AudioClipListPlayer chineseAndEnglishList;
	private AudioClipListPlayer baikeList;
	private AudioClipListPlayer clickAnimationList;
	
	/// <summary>
	/// Set while the tap animation and its clips run, and cleared only when the tap list reports
	/// that it has stopped, so repeated taps are ignored until then.
	/// </summary>
	private bool playingClickAnimation;
	
	/// <summary>
	/// Created on first use and then reused. The list has no stop callback, so its end is never
	/// reported.
	/// </summary>
	private AudioClipListPlayer GetChineseAndEnglishList()
	{
		if (chineseAndEnglishList == null)
		{
			// Each list is a separate component on this GameObject, but all of them are given the
			// shared audioSource. That field is set only in Start, so a list created before Start
			// gets null.
			chineseAndEnglishList = gameObject.AddComponent<AudioClipListPlayer>();
			if (chineseAndEnglishList)
			{
				chineseAndEnglishList.audioSource = audioSource;
				chineseAndEnglishList.clips = new AudioClip[] {
						modelName,
						modelNameEn
				};
			}
		}
		return chineseAndEnglishList;
	}
	
	private AudioClipListPlayer GetBaikeList()
	{
		if (baikeList == null)
		{
			baikeList = gameObject.AddComponent<AudioClipListPlayer>();
			if (baikeList)
			{
				baikeList.audioSource = audioSource;
				// With no description clip, the list holds only the introduction clip.
				if (modelDescription != null)
				{
					baikeList.clips = new AudioClip[] {
							modelIntroduction,
							modelDescription
					};
				}
				else
				{
					baikeList.clips = new AudioClip[] {
							modelIntroduction
					};
				}
				baikeList.playerDidStopDelegate = new AudioClipListPlayer.PlayerDidStop(ListPlayerDidStop);
			}				
		}
		return baikeList;
	}
	
	private AudioClipListPlayer GetClickAnimationList()
	{
		if (clickAnimationList == null)
		{
			clickAnimationList = gameObject.AddComponent<AudioClipListPlayer>();
			if (clickAnimationList)
			{
				clickAnimationList.audioSource = audioSource;
				// When modelYell is set, the order is yell, Chinese name, English name. Otherwise
				// only the two names play.
				if (modelYell != null)
				{
					clickAnimationList.clips = new AudioClip[] {
							modelYell,
							modelName,
							modelNameEn
					};
				}
				else
				{
					clickAnimationList.clips = new AudioClip[] {
							modelName,
							modelNameEn
					};
				}
				clickAnimationList.playerDidStopDelegate = new AudioClipListPlayer.PlayerDidStop(ListPlayerDidStop);
			}				
		}
		return clickAnimationList;
	}

	// Use this for initialization
	void Start ()
	{
		// Must run before any list getter, because every list copies this source when it is
		// created.
		audioSource = gameObject.AddComponent<AudioSource>();
		if (!noPlaySoundOnStart)
		{
			GetChineseAndEnglishList().Play();
		}
		if (showCreatEffect)
		{
			CreatHalo();
		}
	}
	
	private void CreatHalo()
	{
		// Loads the prefab named "halo" from Resources and places it as a sibling of this object,
		// with zero local position and rotation and unit scale.
		GameObject halo = (GameObject)Instantiate(Resources.Load("halo"));
		if (halo != null)
		{
			halo.transform.parent = gameObject.transform.parent;
			halo.transform.localEulerAngles = Vector3.zero;
			halo.transform.localPosition = Vector3.zero;
			halo.transform.localScale = Vector3.one;
		}else{
			Debug.LogError("找不到预制体halo");
		}
	}
	
	void OnDestroy()
	{
		if (IsPlayingBaike() && baikeDidStopDelegate != null)
		{
			baikeDidStopDelegate(this);
		}
	}
	
	public bool IsPlayingBaike()
	{
		if (baikeList)
		{
			return baikeList.IsPlaying();
		}
		return false;
	}
	
	/// <summary>
	/// Works as a toggle: a second call while the intro is playing stops it. Otherwise the other
	/// lists are stopped first, so only one list uses the shared source.
	/// </summary>
	public void PlayBaike()
	{
		if (GetBaikeList().IsPlaying())
		{
			GetBaikeList().Stop();
		}
		else
		{
			if (chineseAndEnglishList)
			{
				chineseAndEnglishList.Stop();
			}
			if (clickAnimationList)
			{
				clickAnimationList.Stop();
			}
			GetBaikeList().Play();
		}
	}
	
	public void PlayClickAnimation()
	{
		// Stops the name and intro lists so the tap clips start on a free source.
		if (!playingClickAnimation)
		{
			playingClickAnimation = true;
			if (chineseAndEnglishList)
			{
				chineseAndEnglishList.Stop();
			}
			if (baikeList)
			{
				baikeList.Stop();						
			}
			StartCoroutine(ClickAnimationCoroutine());
		}
	}
	
	/// <summary>
	/// Holds the "pose" bool true for one frame, which should be enough for the Animator to take a
	/// transition, and then resets it before the tap clips start.
	/// </summary>
	private IEnumerator ClickAnimationCoroutine()
	{
		anim.SetBool("pose", true);
		yield return new WaitForEndOfFrame();
		anim.SetBool("pose", false);
		GetClickAnimationList().Play();
	}
	
	public void PlayChineseSound()
	{
		PlayClip(modelName);
	}
	
	public void PlayEnglishSound()
	{
		PlayClip(modelNameEn);
	}
	
	private void PlayClip(AudioClip clip)
	{
		PlayClip(clip, true);
	}
	
	/// <summary>
	/// A null clip does nothing. Otherwise all lists are stopped and the clip plays directly on the
	/// shared source.
	/// </summary>
	private void PlayClip(AudioClip clip, bool interruptBaike)
	{
		if (clip)
		{
			StopAllList();
			audioSource.clip = clip;
			audioSource.Play();
		}
	}
	
	private void StopAllList()
	{
		if (chineseAndEnglishList)
		{
			chineseAndEnglishList.Stop();
		}
		if (clickAnimationList)
		{
			clickAnimationList.Stop();
		}
		if (baikeList)
		{
			baikeList.Stop();						
		}
	}
	
	/// <summary>
	/// Tells the lists apart by reference. Stop events from any other player are ignored.
	/// </summary>
	private void ListPlayerDidStop(AudioClipListPlayer player)
	{
		if (player == baikeList)
		{
			if (baikeDidStopDelegate != null)
			{
				baikeDidStopDelegate(this);
			}
		}
		else if (player == clickAnimationList)
		{
			playingClickAnimation = false;
		}
	}
	
	public void SetEnvironmentVisible(bool visible)
	{
		if (Environment != null)
		{
			Environment.SetActive(visible);
		}
	}
	
	/// <summary>
	/// Resets the parent, not this object, so the model must have a parent.
	/// </summary>
	public void PutModelAtCenter()
	{
		transform.parent.localPosition = Vector3.zero;
		transform.parent.localEulerAngles = Vector3.zero;
	}
}
