/*
 * Has an empty Start and a static flag set to true.
 */
using UnityEngine;

public class CleanPauseControl : MonoBehaviour {

    public CleanPauseControl() { }


    private void Start()
    {
    }
    static bool loadUnityViewFirstTime = true;
}
