using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The persistent manager that opens the app's scenes by their bundle names and hands control back
/// to the hosting app. Created on first use and kept across scene loads.
/// </summary>
public class MainAppManager : MonoBehaviour {

	/// <summary>
	/// Raised once per frame while an asynchronous scene load is in progress (the loading screen
	/// turns its spinner on it).
	/// </summary>
	public event Action AsycnLoadSceneAction;

	private static MainAppManager instance;

	public static MainAppManager GetInstanse() {
		// A destroyed manager compares equal to null, so a new one is made after the engine was reset.
		if (instance == null) {
			GameObject go = new GameObject("MainAppManager");
			instance = go.AddComponent<MainAppManager>();
			DontDestroyOnLoad(go);
		}
		return instance;
	}

	public void LoadSceneAssetBundle(string name) {
		Application.LoadLevel(name);
	}

	public void AsyncLoadSceneAssetBundle(string name) {
		StartCoroutine(AsyncLoadScene(name));
	}

	/// <summary>
	/// Runs on this kept object, so it survives the scene change it causes.
	/// </summary>
	IEnumerator AsyncLoadScene(string name) {
		AsyncOperation operation = Application.LoadLevelAsync(name);
		while (operation != null && !operation.isDone) {
			if (AsycnLoadSceneAction != null) {
				AsycnLoadSceneAction();
			}
			yield return null;
		}
	}

	/// <summary>
	/// Hands control back to the app that hosts the player; here that ends the player.
	/// </summary>
	public void CloseARScene() {
		Application.Quit();
	}
}
