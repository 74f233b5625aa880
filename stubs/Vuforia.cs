// Stand-in for the Vuforia AR SDK (namespace Vuforia): image targets, their event handlers,
// VuforiaBehaviour, the camera device and the object tracker. There is no camera picture: the
// host shows or hides a card with TrackableBehaviour.SetInView (its track and lose commands). A shown
// card is TRACKED while the ObjectTracker runs and the VuforiaBehaviour (if any) is enabled,
// else NOT_FOUND. Camera and tracker calls are logged as "Device: ...".
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status
        {
            NOT_FOUND,
            DETECTED,
            TRACKED,
            EXTENDED_TRACKED
        }

        // Cards the host has put before the camera (destroyed ones are skipped and dropped).
        private static readonly List<TrackableBehaviour> shown = new List<TrackableBehaviour>();

        [SerializeField]
        private string mTrackableName = "";
        private Status mStatus = Status.NOT_FOUND;
        private bool mInView;
        private bool mFindNextFrame;
        private readonly List<ITrackableEventHandler> mHandlers = new List<ITrackableEventHandler>();

        // The target's name in the dataset (set by the scene builder).
        public string TrackableName
        {
            get { return mTrackableName; }
            set { mTrackableName = value; }
        }

        public Status CurrentStatus
        {
            get { return mStatus; }
        }

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            mHandlers.Add(handler);
        }

        public bool UnregisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            return mHandlers.Remove(handler);
        }

        // Host hook: the card comes before the camera (true) or leaves it (false).
        public void SetInView(bool inView)
        {
            mInView = inView;
            if (inView && !shown.Contains(this))
            {
                shown.Add(this);
            }
            else if (!inView)
            {
                shown.Remove(this);
            }
            Refresh();
        }

        private void Refresh(bool mayFind = true)
        {
            bool tracked = mInView
                && TrackerManager.Instance.GetTracker<ObjectTracker>().IsActive
                && VuforiaBehaviour.CameraRunning();
            if (tracked && !mayFind)
            {
                mFindNextFrame = true;
                return;
            }
            Status newStatus = tracked ? Status.TRACKED : Status.NOT_FOUND;
            if (newStatus == mStatus)
            {
                return;
            }
            Status previous = mStatus;
            mStatus = newStatus;
            foreach (ITrackableEventHandler handler in mHandlers.ToArray())
            {
                handler.OnTrackableStateChanged(previous, newStatus);
            }
        }

        // Re-evaluates every shown card after the tracker or the VuforiaBehaviour changed: a loss is
        // reported at once, a card seen again only from the next camera frame (its next Update), as
        // Vuforia reports what it finds in its frame update, after the caller's own code has run.
        internal static void RefreshAll()
        {
            shown.RemoveAll(t => t == null);
            foreach (TrackableBehaviour t in shown.ToArray())
            {
                if (t != null)
                {
                    t.Refresh(false);
                }
            }
        }

        private void Update()
        {
            if (mFindNextFrame)
            {
                mFindNextFrame = false;
                Refresh();
            }
        }
    }

    public class ImageTargetBehaviour : TrackableBehaviour
    {
    }

    public class VuforiaBehaviour : MonoBehaviour
    {
        private static readonly List<VuforiaBehaviour> all = new List<VuforiaBehaviour>();

        private readonly List<System.Action> mStartedCallbacks = new List<System.Action>();
        private bool mStarted;

        // No VuforiaBehaviour, or an enabled one: cards can be seen.
        internal static bool CameraRunning()
        {
            all.RemoveAll(v => v == null);
            if (all.Count == 0)
            {
                return true;
            }
            foreach (VuforiaBehaviour v in all)
            {
                if (v.enabled && v.gameObject.activeInHierarchy)
                {
                    return true;
                }
            }
            return false;
        }

        public void RegisterVuforiaStartedCallback(System.Action callback)
        {
            mStartedCallbacks.Add(callback);
            if (mStarted)
            {
                callback();
            }
        }

        public void UnregisterVuforiaStartedCallback(System.Action callback)
        {
            mStartedCallbacks.Remove(callback);
        }

        private void Awake()
        {
            all.Add(this);
        }

        // Vuforia starts with the scene: camera on in the default direction, object tracker running.
        private void Start()
        {
            CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_DEFAULT);
            CameraDevice.Instance.Start();
            TrackerManager.Instance.GetTracker<ObjectTracker>().Start();
            mStarted = true;
            foreach (System.Action callback in mStartedCallbacks.ToArray())
            {
                callback();
            }
        }

        private void OnEnable()
        {
            TrackableBehaviour.RefreshAll();
        }

        private void OnDisable()
        {
            TrackableBehaviour.RefreshAll();
        }

        private void OnDestroy()
        {
            all.Remove(this);
            if (mStarted)
            {
                CameraDevice.Instance.Stop();
                CameraDevice.Instance.Deinit();
            }
        }
    }

    public class CameraDevice
    {
        public enum CameraDirection
        {
            CAMERA_DEFAULT = 0,
            CAMERA_DIRECTION_DEFAULT = 0,
            CAMERA_FRONT = 2,
            CAMERA_DIRECTION_FRONT = 2
        }

        public enum FocusMode
        {
            FOCUS_MODE_TRIGGERAUTO,
            FOCUS_MODE_CONTINUOUSAUTO
        }

        private static readonly CameraDevice instance = new CameraDevice();
        internal CameraDirection mDirection = CameraDirection.CAMERA_DEFAULT;

        public static CameraDevice Instance
        {
            get { return instance; }
        }

        private static string Name(CameraDirection direction)
        {
            return direction == CameraDirection.CAMERA_FRONT ? "CAMERA_FRONT" : "CAMERA_DEFAULT";
        }

        public bool Init(CameraDirection cameraDirection)
        {
            mDirection = cameraDirection;
            Engine.Log("Device: CameraDevice.Init(" + Name(cameraDirection) + ")");
            return true;
        }

        public bool Deinit()
        {
            Engine.Log("Device: CameraDevice.Deinit()");
            return true;
        }

        public bool Start()
        {
            Engine.Log("Device: CameraDevice.Start()");
            return true;
        }

        public bool Stop()
        {
            Engine.Log("Device: CameraDevice.Stop()");
            return true;
        }

        public CameraDirection GetCameraDirection()
        {
            return mDirection;
        }

        public bool SetFocusMode(FocusMode mode)
        {
            Engine.Log("Device: CameraDevice.SetFocusMode(" + mode + ")");
            return true;
        }
    }

    public abstract class Tracker
    {
        // Vuforia starts its object tracker by itself, so a tracker runs until stopped.
        public bool IsActive { get; internal set; } = true;

        public bool Start()
        {
            IsActive = true;
            Engine.Log("Device: " + GetType().Name + ".Start()");
            TrackableBehaviour.RefreshAll();
            return true;
        }

        public void Stop()
        {
            IsActive = false;
            Engine.Log("Device: " + GetType().Name + ".Stop()");
            TrackableBehaviour.RefreshAll();
        }
    }

    public class ObjectTracker : Tracker
    {
    }

    public class TrackerManager
    {
        private static readonly TrackerManager instance = new TrackerManager();
        private readonly ObjectTracker objectTracker = new ObjectTracker();

        public static TrackerManager Instance
        {
            get { return instance; }
        }

        public T GetTracker<T>() where T : Tracker
        {
            return objectTracker as T;
        }

        // For Engine.Reset: a fresh start with the tracker running and the default camera.
        internal static void Reset()
        {
            instance.objectTracker.IsActive = true;
            CameraDevice.Instance.mDirection = CameraDevice.CameraDirection.CAMERA_DEFAULT;
        }
    }
}
