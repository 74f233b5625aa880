/*
 * Shows or hides this object whenever an OnShowPaoPao event arrives, using the event's first
 * argument as the flag.
 */
using UnityEngine;

public class Bubble : MonoBehaviour
{
    void Start()
    {
        EventManager.AddEventListener(CustomEventType.OnShowPaoPao, OnShowPaoPao);
        // Registered first, so the listener still hears events after the object is hidden.
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        EventManager.RemoveEventListener(CustomEventType.OnShowPaoPao, OnShowPaoPao);
    }

    private void OnShowPaoPao(params object[] objs)
    {
        bool isShow = (bool)objs[0];
        gameObject.SetActive(isShow);
    }
}
