/*
 * Keeps objTransform hidden while the animator's base layer is in the state named animDefaultName,
 * and shows it during any other state; the check runs every frame.
 */
using UnityEngine;

public class BatControl : MonoBehaviour
{
    public GameObject objTransform;

    public Animator anim;
    public string animDefaultName;

    void Update()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName(animDefaultName))
        {
            if (objTransform.activeSelf)
            {
                objTransform.SetActive(false);
            }
        }
        else
        {
            if (!objTransform.activeSelf)
            {
                objTransform.SetActive(true);
            }
        }
    }
}
