/*
 * Moves the first UIScaleGrp element once at startup to suit 16:9 or 4:3 screens; other aspect
 * ratios keep the scene layout.
 */
using UnityEngine;

// Class: LSFitUIPosHandle

public class LSFitUIPosHandle : MonoBehaviour
{

    public GameObject[] UIScaleGrp;

    // Use this for initialization
    void Start()
    {
        float Width = Screen.width;
        float Height = Screen.height;
        // The sizes are floats, so the division is not integer division. 1920x1080 gives 1.78
        // (case 1), 1024x768 gives 1.33 (case 2), and 16:10 gives 1.6, which matches neither.
        float aspectRatio = Width / Height;
        if (aspectRatio > 1.7f && aspectRatio < 1.8f)
        {
            SetUIPos(1);
        }
        else if (aspectRatio > 1.3f && aspectRatio < 1.4f)
        {
            SetUIPos(2);
        }

    }
    void SetUIPos(int UIPosNum)
    {
        switch (UIPosNum)
        {
            case 1:
                UIScaleGrp[0].transform.localPosition = new Vector3(650, 450,0);
                break;
            case 2:
                UIScaleGrp[0].transform.localPosition = new Vector3(400, 450,0);
                break;
            default:
                break;
        }
    }
}
