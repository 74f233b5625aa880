/*
 * Uses the Vuforia camera device to hold continuous autofocus. A tap, or a call to
 * TriggerCameraFocus, runs a one-shot autofocus and switches back to continuous mode a second
 * later. Start registers OnStarted with the Vuforia behaviour found in the scene, and OnDestroy
 * unregisters it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using Vuforia;

public class CameraAutofocus : MonoBehaviour
{
    public bool autoFocusEnabled = true;

    private void Update()
    {
        if (autoFocusEnabled && Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                EventSystem eventSystem = EventSystem.current;
                if (eventSystem != null)
                {
                    // A tap that ends while a UI element is selected is left to the UI; with no
                    // event system, every tap triggers focus.
                    if (eventSystem.currentSelectedGameObject == null)
                    {
                        StartCoroutine(TriggerAutoFocusAndEnableContinuousFocusIfSet());
                    }
                }
                else
                {
                    StartCoroutine(TriggerAutoFocusAndEnableContinuousFocusIfSet());
                }
            }
        }
    }

    public void TriggerCameraFocus()
    {
        StartCoroutine(TriggerAutoFocusAndEnableContinuousFocusIfSet());
    }

    private IEnumerator TriggerAutoFocusAndEnableContinuousFocusIfSet()
    {
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
        // Gives the single autofocus a second to settle before switching back; WaitForSeconds
        // counts scaled time.
        yield return new WaitForSeconds(1);
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
    }

    private void Start()
    {
        VuforiaBehaviour vb = (VuforiaBehaviour)FindObjectOfType(typeof(VuforiaBehaviour));
        if (vb)
        {
            vb.RegisterVuforiaStartedCallback(OnStarted);
        }
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
    }

    public void OnStarted()
    {
    }

    private void OnDestroy()
    {
        VuforiaBehaviour vb = (VuforiaBehaviour)FindObjectOfType(typeof(VuforiaBehaviour));
        if (vb)
        {
            vb.UnregisterVuforiaStartedCallback(OnStarted);
        }
    }
}
