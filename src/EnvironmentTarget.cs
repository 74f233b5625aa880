/*
 * Forwards Vuforia tracking changes of this target to the EnvironmentController on its parent,
 * passing its own transform as the attach point.
 */
using UnityEngine;

public class EnvironmentTarget : MonoBehaviour, Vuforia.ITrackableEventHandler
{
	private EnvironmentController environmentController;

	private Vuforia.TrackableBehaviour trackableBehaviour;
	private Vuforia.VuforiaBehaviour vuforiaBehaviour;

	private void Awake()
	{
		trackableBehaviour = GetComponent<Vuforia.TrackableBehaviour>();
		trackableBehaviour.RegisterTrackableEventHandler(this);
	}

	#region --- Interface: ITrackableEventHandler ---

	public void OnTrackableStateChanged(
		Vuforia.TrackableBehaviour.Status previousStatus,
		Vuforia.TrackableBehaviour.Status newStatus)
	{
		// Looked up on the first state change; the parent must carry an EnvironmentController.
		if(environmentController == null){
			environmentController = transform.parent.GetComponent<EnvironmentController>();
		}

		if (newStatus == Vuforia.TrackableBehaviour.Status.DETECTED ||
			newStatus == Vuforia.TrackableBehaviour.Status.TRACKED ||
			newStatus == Vuforia.TrackableBehaviour.Status.EXTENDED_TRACKED)
		{
			environmentController.OnTrackingFound(transform);
		}
		else
		{
			// Every other status, including not found, counts as lost; OnTrackingLost ignores it
			// while nothing is shown.
			environmentController.OnTrackingLost(transform);
		}
	}

	#endregion
}
