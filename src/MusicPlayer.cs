/*
 * Keeps one background-music player alive across scene loads. GetInstanc loads the "MusicPlayer"
 * prefab from Resources when no instance exists yet. Awake keeps the first instance and destroys
 * every later copy.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
	[SerializeField]
	private AudioClip menuMusic;
	[SerializeField]
	private AudioClip runningBunnyMusic;
	[SerializeField]
	private AudioSource source;
	
	private static MusicPlayer instance;
	
	public static MusicPlayer GetInstanc()
	{
		if(instance==null)
		{
			GameObject go=Instantiate(Resources.Load("MusicPlayer")) as GameObject;
			instance=go.GetComponent<MusicPlayer>();
			DontDestroyOnLoad(go);
		}
		return instance;
	}
	
	// Use this for initialization
	protected virtual void Awake ()
	{
		// A copy found later is destroyed and returns early, so its Start never plays music.
		if(instance == null){
			instance = this;
			DontDestroyOnLoad(this);
		}else{
			DestorySelf();
			return;		
		}
	}

	protected virtual void Start ()
	{
		PlayMenuMusic();
	}
	
	/// <summary>
	/// Always acts on the static instance's source, whichever object it is called on. Menu music
	/// plays at volume 0.2, while the running music below plays at full volume.
	/// </summary>
	public void PlayMenuMusic()
	{
		if(instance!=null){
			if(instance.source!=null){
				instance.source.Stop();
				instance.source.clip=instance.menuMusic;
				instance.source.volume=0.2f;
				instance.source.Play();			
			}
		}else{
			Debug.Log("从MainMenu场景启动才有背景音乐");
		}
	}
	
	public void PlayRunningBunnyMusic()
	{
		if(instance!=null){
			if(instance.source!=null){
				instance.source.Stop();
				instance.source.clip=instance.runningBunnyMusic;
				instance.source.volume=1;
				instance.source.Play();			
			}
		}else{
			Debug.Log("从MainMenu场景启动才有背景音乐");
		}
	}
	
	
	public void Stop()
	{
		if(instance!=null){
			if(instance.source!=null){
				instance.source.Stop();			
			}
		}else{
			Debug.Log("从MainMenu场景启动才有背景音乐");
		}
	}
	
	
	public void DestorySelf()
	{
		Destroy(gameObject);
	}
}
