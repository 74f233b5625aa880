/*
 * Connects the DynamicLoadingARTrackableEventHandler on the same GameObject to
 * MainPlayController's singleton at Start, routing its should-start, did-start and did-stop
 * tracking delegates; without that component, nothing is wired.
 */
using UnityEngine;

public class MainPlayTrackableEventHelper : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DynamicLoadingARTrackableEventHandler trackable = GetComponent<DynamicLoadingARTrackableEventHandler>();
		if (trackable) {
			trackable.shouldStartTrackingDelegate = MainPlayController.Instance().ShouldRegisterTrackingImageTarget;
			trackable.didStartTrackingDelegate = MainPlayController.Instance().RegisterTrackingImageTarget;
			trackable.didStopTrackingDelegate = MainPlayController.Instance().UnregisterTrackingImageTarget;
		}
	}

}
