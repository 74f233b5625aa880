/*
 * At Start, reads the screen aspect ratio and moves and rescales two entries of UIScaleGrp for a
 * 16:9 or a 4:3 screen. Any other ratio leaves the layout as set in the scene.
 */
using UnityEngine;

public class NRWFitUIPosHandle : MonoBehaviour {
    public GameObject[] UIScaleGrp;
    // Use this for initialization
    void Start () {
        float screenWidth = Screen.width*1f;
        float screenHeight = Screen.height*1f;
        // A 1920x1080 screen gives 1.777 and takes layout 1; a 1024x768 screen gives 1.333 and
        // takes layout 2.
        float aspectRatio = screenWidth / screenHeight;
        if (aspectRatio > 1.7f && aspectRatio < 1.8f)
        {
            //16:9
            SetUIPos(1);
        }
        else if (aspectRatio > 1.3f && aspectRatio < 1.4f)
        {
            //4:3
            SetUIPos(2);
        }

    }
    void SetUIPos(int UIPosNum)
    {
        // UIScaleGrp needs at least six entries, since indices 3 and 5 are set. Layout 2 scales
        // both to 0.82 and pulls them toward the centre.
        switch (UIPosNum)
        {
            case 1:
                UIScaleGrp[3].transform.localPosition = new Vector3(-750, 0, 0);
                UIScaleGrp[3].transform.localScale = new Vector3(1, 1, 1);
                UIScaleGrp[5].transform.localPosition = new Vector3(200, 35, 0);
                UIScaleGrp[5].transform.localScale = new Vector3(1, 1, 1);
                break;
            case 2:
                UIScaleGrp[3].transform.localPosition = new Vector3(-566, 0, 0);
                UIScaleGrp[3].transform.localScale = new Vector3(0.82f, 0.82f, 1);
                UIScaleGrp[5].transform.localPosition = new Vector3(158, 14, 0);
                UIScaleGrp[5].transform.localScale = new Vector3(0.82f, 0.82f, 1);
                break;
            default:
                break;
        }
    }
}
