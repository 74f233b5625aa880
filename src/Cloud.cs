/*
 * Shows or hides this object whenever an OnShowCloud event arrives, using the event's first
 * argument as the flag.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    void Start()
    {
        EventManager.AddEventListener(CustomEventType.OnShowCloud, OnShowCloud);
        // Registered first, so the listener still hears events after the object is hidden.
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        EventManager.RemoveEventListener(CustomEventType.OnShowCloud, OnShowCloud);
    }

    private void OnShowCloud(params object[] objs)
    {
        bool isShow = (bool)objs[0];
        gameObject.SetActive(isShow);
    }
}
