/*
 * Makes an object hop on a short click: it rises along its local up axis for the first half of
 * timeFly, sinks for the rest, then snaps back to its starting pose. A click counts only while the
 * animator is in its default state and no hop is running.
 */
using UnityEngine;

public class InsectFly : MonoBehaviour
{
    private Transform objTransform;
    private Vector3 objPoint;
    private Vector3 objRoutate;
    public float speedFly;
    public float timeFly;
    private float myTime;
    private bool flyControl;
    private bool setPoint;

    public Animator anim;
    public string animDefaultName;

    private float myTimeMouseDown;





    void Start()
    {
        objTransform = transform;
        objPoint = objTransform.localPosition;
        objRoutate = objTransform.localEulerAngles;
    }

    void Update()
    {
        // Times the current press while Global.IsOnModelSlide is set; OnMouseUp treats a press
        // over half a second as a drag, not a click.
        if (Global.IsOnModelSlide)
        {
            myTimeMouseDown += Time.deltaTime;
        }
        if (flyControl)
        {

            if (!setPoint)
            {
                setPoint = true;
                objPoint = objTransform.localPosition;
                objRoutate = objTransform.localEulerAngles;
            }

            myTime += Time.deltaTime;
            if (myTime < timeFly / 2)
            {
                objTransform.Translate(0, speedFly * Time.deltaTime, 0, Space.Self);
            }
            else
            {
                objTransform.Translate(0, -speedFly * Time.deltaTime, 0, Space.Self);
            }

            if (myTime >= timeFly)
            {
                flyControl = false;
                setPoint = false;
                // Snapping back removes drift left by uneven frame times and by the last frame
                // overshooting timeFly.
                objTransform.localPosition = objPoint;
                objTransform.localEulerAngles = objRoutate;
            }
        }
    }

    private void OnMouseUp()
    {
        //当动画播放的时候可以点击
        if (myTimeMouseDown <= 0.5f && !flyControl)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(animDefaultName))
            {
                flyControl = true;
                myTime = 0;
            }
        }
        myTimeMouseDown = 0;
    }
}
