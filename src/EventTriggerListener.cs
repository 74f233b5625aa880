using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns a pointer click on its object into a call of onClick with that object.
/// </summary>
public class EventTriggerListener : EventTrigger {
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	/// <summary>
	/// Returns the object's listener, adding one the first time.
	/// </summary>
	public static EventTriggerListener Get(GameObject go) {
		EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
		if (listener == null) {
			listener = go.AddComponent<EventTriggerListener>();
		}
		return listener;
	}

	public override void OnPointerClick(PointerEventData eventData) {
		if (onClick != null) {
			onClick(gameObject);
		}
	}
}
