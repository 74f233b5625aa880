/*
 * Adapts the layout once at startup. The 16:9 and 4:3 aspect ratios each pass their own values to
 * NMMUIManager.BookUIInitialize and reposition UIGrp entries 1, 2 and 6; other ratios change
 * nothing.
 */
using UnityEngine;

public class NMMFitUIPosHandle : MonoBehaviour
{
    public GameObject[] UIGrp;


    // Use this for initialization
    void Start()
    {
        float Width = Screen.width;
        float Height = Screen.height;
        float aspectRatio = Width / Height;
        if (aspectRatio > 1.7f && aspectRatio < 1.8f)
        {
          SetUIPos(1);
        }else if(aspectRatio > 1.3f && aspectRatio < 1.4f)
        {
          SetUIPos(2);
        }

    }
    void SetUIPos(int UIPosNum)
    {
        // UIGrp needs at least seven entries. Entries 1 and 2 sit mirrored left and right of
        // centre, with entry 1 flipped by a negative X scale. They sit at ±880 at full size for
        // 16:9, and at ±670 at 0.7 scale for the narrower 4:3.
        switch (UIPosNum)
        {
            case 1:
                NMMUIManager.GetInstance().BookUIInitialize(600, 0.7f);
                UIGrp[1].transform.localPosition = new Vector3(-880, -50, 0);
                UIGrp[1].transform.localScale = new Vector3(-1, 1, 1);
                UIGrp[2].transform.localPosition = new Vector3(880, -50, 0);
                UIGrp[2].transform.localScale = new Vector3(1, 1, 1);
                UIGrp[6].transform.localScale = new Vector3(1, 1, 1);
                break;
            case 2:
                NMMUIManager.GetInstance().BookUIInitialize(440, 0.6f);
                UIGrp[1].transform.localPosition = new Vector3(-670, -50, 0);
                UIGrp[1].transform.localScale = new Vector3(-0.7f, 0.7f, 0.7f);
                UIGrp[2].transform.localPosition = new Vector3(670, -50, 0);
                UIGrp[2].transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                UIGrp[6].transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                break;
            default:
                break;
        }
    }
}
