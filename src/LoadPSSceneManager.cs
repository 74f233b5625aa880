/*
 * On start, runs a coroutine that asks MainAppManager to load the asset-bundle scene named in
 * GlobleMessage.
 */
using UnityEngine;
using System.Collections;

public class LoadPSSceneManager : MonoBehaviour {

    AsyncOperation async;
	
    private void Start ()
    {
        StartCoroutine(loadScene());
    }
	
    IEnumerator loadScene()
    {
        MainAppManager.GetInstanse().AsyncLoadSceneAssetBundle(GlobleMessage.GetInstance().SceneNam);
        yield return async;
    }
}
