/*
 * Static state shared across scenes: a pending scene name plus interaction flags. LoadScene
 * records the target and the loading text style, then opens the loading scene, which reads them
 * back through sceneToLoad and Loading.textType.
 */
using UnityEngine;

public class Global : MonoBehaviour
{
    private static string nameToLoad;
    public static bool IsOnModelSlide = false;//动画互动条件  Camera车->slider车
    public static bool BanClick = false;//禁止车点击移动的事件  Camera车->slider车
    public static bool BanCamera = false;//禁止鼠标拖拽事件  Camera车->slider车
    public static bool SetTimeNode = false;//开始计时
    public static string sceneToLoad()
    {
        return nameToLoad;
    }

    public static void LoadScene(string scene)
    {
        LoadScene(scene, Loading.TextType.LoadingCamera);
    }

    public static void LoadScene(string scene, Loading.TextType loadingTextType)
    {
        Loading.textType = loadingTextType;
        nameToLoad = scene;
        MainAppManager.GetInstanse().LoadSceneAssetBundle("baike_Loading");
    }
}
