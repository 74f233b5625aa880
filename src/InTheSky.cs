/*
 * Shows clouds while this object is enabled and hides them when it is disabled, through
 * OnShowCloud events.
 */
using UnityEngine;

public class InTheSky : MonoBehaviour
{
    void OnEnable()
    {
        EventManager.SendEvent(CustomEventType.OnShowCloud, true);
    }

    void OnDisable()
    {
        EventManager.SendEvent(CustomEventType.OnShowCloud, false);
    }
}
