// Stand-in for the Region_Capture add-on for Vuforia (namespace RegionCapture), which renders the
// camera image inside an image target's region. It only remembers its target and renders nothing.
using UnityEngine;

namespace RegionCapture
{
    public class Region_Capture : MonoBehaviour
    {
        private GameObject imageTarget;

        public void SetImageTargetObject(GameObject target)
        {
            imageTarget = target;
        }
    }
}
