/*
 * While isLightFXPlay is set, turns its object about Z at 80 degrees per second, whatever the
 * frame rate.
 */
using UnityEngine;

public class LightFXController : MonoBehaviour
{
    public bool isLightFXPlay;
    void Update()
    {
        if (isLightFXPlay)
        {
            Vector3 rot = this.gameObject.transform.localRotation.eulerAngles + new Vector3(0, 0, Time.deltaTime * 80);
            this.gameObject.transform.localRotation = Quaternion.Euler(rot);
        }
    }
}
