/*
 * Static helpers that start, stop or restart Vuforia's ObjectTracker. Each call does nothing when
 * TrackerManager has no such tracker.
 */
using UnityEngine;
using Vuforia;

public class VuforiaTrackingControl : MonoBehaviour
{
	public static void StartTracking()
	{
		Tracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
		if (tracker != null)
		{
			tracker.Start();
		}
	}
	
	public static void StopTracking()
	{
		Tracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
		if (tracker != null)
		{
			tracker.Stop();
		}
	}
	
	public static void ResetTracking()
	{
		Tracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
		if (tracker != null)
		{
			// A restart is just a stop followed by a start.
			tracker.Stop();
			tracker.Start();
		}
	}
}
