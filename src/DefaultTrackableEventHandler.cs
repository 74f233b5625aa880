using System;
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// The project's copy of Vuforia's sample handler: shows the renderers and colliders under the
    /// target while it is found, hides them when it is lost, and raises TrackingFound/TrackingLost.
    /// In a colouring-book play scene it also hands the target to PSceneManager.
    /// </summary>
    public class DefaultTrackableEventHandler : MonoBehaviour,
                                                ITrackableEventHandler
    {
        public event Action TrackingFound;
        public event Action TrackingLost;

        protected TrackableBehaviour mTrackableBehaviour;

        /// <summary>
        /// Registration needs a TrackableBehaviour on the same object.
        /// </summary>
        protected void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }
        }

        void OnDestroy()
        {
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.UnregisterTrackableEventHandler(this);
                mTrackableBehaviour = null;
            }
        }

        /// <summary>
        /// DETECTED, TRACKED and EXTENDED_TRACKED count as found; every other status as lost.
        /// </summary>
        public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus)
        {
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
                OnTrackingFound();
            }
            else
            {
                OnTrackingLost();
            }
        }

        protected void OnTrackingFound()
        {
            SetChildrenEnabled(true);

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");

            PSceneManager psceneManager = PSceneManager.GetInstance();
            if (psceneManager != null)
            {
                psceneManager.TrackFound(mTrackableBehaviour.TrackableName);
            }

            if (TrackingFound != null)
            {
                TrackingFound();
            }
        }

        /// <summary>
        /// PSceneManager is told first, so the character it takes out from under the target for
        /// free viewing is not hidden with the target's renderers.
        /// </summary>
        protected void OnTrackingLost()
        {
            PSceneManager psceneManager = PSceneManager.GetInstance();
            if (psceneManager != null)
            {
                psceneManager.TrackLost();
            }

            SetChildrenEnabled(false);

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");

            if (TrackingLost != null)
            {
                TrackingLost();
            }
        }

        void SetChildrenEnabled(bool visible)
        {
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            foreach (Renderer component in rendererComponents)
            {
                component.enabled = visible;
            }

            foreach (Collider component in colliderComponents)
            {
                component.enabled = visible;
            }
        }
    }
}
