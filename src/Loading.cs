/*
 * Runs the loading screen: it picks a random background, chooses the text texture from the static
 * textType, asks the app manager to load the scene named in Global, and spins quan while the load
 * reports progress.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class Loading : MonoBehaviour
{
    public enum TextType
    {
        LoadingCamera = 0,
        Loading = 1
    }

    public RawImage bg;
    public RawImage text;
    public Texture[] randomBgs;

    public Texture loadingCamera;
    public Texture loading;
    public static TextType textType = TextType.LoadingCamera;
    public Transform quan;
    float currentTime;
    float timeStep = 0.02f;
    
    void Start()
    {
        bg.texture = randomBgs[Random.Range(0, randomBgs.Length)];
        text.texture = textType == TextType.LoadingCamera ? loadingCamera : loading;
        MainAppManager.GetInstanse().AsyncLoadSceneAssetBundle(Global.sceneToLoad());
    }

    void OnEnable()
    {
        // Subscribed on enable and removed on disable, so the spinner reacts only while this
        // screen is active and no handler stays on the manager afterwards.
        MainAppManager.GetInstanse().AsycnLoadSceneAction += AsycnLoadSceneAction;
    }

    void OnDisable()
    {
        MainAppManager.GetInstanse().AsycnLoadSceneAction -= AsycnLoadSceneAction;
    }

    private void AsycnLoadSceneAction()
    {
        currentTime += Time.deltaTime;
        // Rotates quan by -10 degrees about z once the summed time passes 0.02 s; e.g. at 60 fps,
        // with one call per frame, that is every second call.
        if (currentTime > timeStep)
        {
            currentTime = 0;
            quan.Rotate(0, 0, -10);
        }
    }
}
