/*
 * Sets the shared scene flag that ChildTimeLock checks while this scene exists, plays a clip after
 * half a second, and opens the parents' center on a button press.
 */
using UnityEngine;

public class LockScene : MonoBehaviour {
	
	public AudioClip audioClip;
	
	
	// Use this for initialization
	void Awake () {
	
		ChildTimeLock.currSceneIsParentscenterOrLock = true;

		Invoke ("PlaySound", 0.5f);
	}
	
	void PlaySound() {

		SoundPlayer.Play (audioClip);
	}
	
	void OnDestroy() {
		ChildTimeLock.currSceneIsParentscenterOrLock = false;
	}
	
	public void OnBtnParentsCenterCli() {

		MainAppManager.GetInstanse().LoadSceneAssetBundle("baike_ParentsCenter");
	}
	
}
