using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message box: the prefab is put under parent with the message in its Text and removed
/// after the given seconds.
/// </summary>
public static class DialogAlert
{
    public static void Show(string prefabPath, Transform parent, string message, float seconds)
    {
        GameObject go = Object.Instantiate(Resources.Load<GameObject>(prefabPath)) as GameObject;
        go.transform.SetParent(parent, false);
        go.GetComponentInChildren<Text>().text = message;
        Object.Destroy(go, seconds);
    }
}
