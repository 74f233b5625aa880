/*
 * Picks one of two hard-coded layouts for seven UI groups from the screen's width-to-height ratio
 * when the component starts; any other ratio leaves the groups as they were placed in the scene.
 */
using UnityEngine;

/// <summary>
/// 根据窗口分辨率动态调整UI
/// </summary>
public class HelpFitUIPosHandle : MonoBehaviour
{
    //为了全屏设置的UI调整
    public GameObject[] UIScaleGrp;

    /// <summary>
    /// 根据分辨率设置UI的图片缩放
    /// </summary>
    void Start()
    {
        //自动获取系统分辨率
        float W = Screen.width;
        float H = Screen.height;
        // W and H are floats, so the division keeps its fraction. 1920x1080 gives about 1.78 and
        // selects layout 1, while 1024x768 gives about 1.33 and selects layout 2.
        float aspectRatio = W / H;

        if (aspectRatio > 1.7f && aspectRatio < 1.8f)
        {
            SetUIPos(1);
        }
        else if(aspectRatio > 1.3f && aspectRatio < 1.4f)
        {
            SetUIPos(2);
        }
    }

    /// <summary>
    /// 设置UI位置
    /// 根据不同的分辨率设置底部-----注意：各组UI位置关系
    /// </summary>
    /// <param name="UIPosNum">UI位置样式</param>
    private void SetUIPos(int UIPosNum)
    {
        // UIScaleGrp needs at least seven entries, indexed 0 to 6. Groups 3, 5 and 6 are only
        // moved, so their scale stays as set in the scene.
        switch (UIPosNum)
        {
            case 1:
                UIScaleGrp[0].transform.localPosition = new Vector3(0f, 450f, 0f);
                UIScaleGrp[0].transform.localScale = Vector3.one;

                UIScaleGrp[1].transform.localPosition = new Vector3(0f, 465f, 0f);
                UIScaleGrp[1].transform.localScale = Vector3.one;

                UIScaleGrp[2].transform.localPosition = new Vector3(0f, -450f, 0f);
                UIScaleGrp[2].transform.localScale = Vector3.one;

                UIScaleGrp[3].transform.localPosition = new Vector3(720f, 500f, 0f);

                UIScaleGrp[4].transform.localPosition = new Vector3(-860f, 450f, 0f);
                UIScaleGrp[4].transform.localScale = Vector3.one;

                UIScaleGrp[5].transform.localPosition = new Vector3(-900f, 0f, 0f);

                UIScaleGrp[6].transform.localPosition = new Vector3(900f, 0f, 0f);

                break;
            // Layout 2 narrows groups 0 and 2 horizontally to 0.76, shrinks groups 1 and 4, and
            // pulls groups 3 to 6 toward the centre; for example, the side groups move from ±900
            // to ±666.
            case 2:
                UIScaleGrp[0].transform.localPosition = new Vector3(0f, 450f, 0f);
                UIScaleGrp[0].transform.localScale = new Vector3(0.76f, 1f, 1f);

                UIScaleGrp[1].transform.localPosition = new Vector3(0f, 465f, 0f);
                UIScaleGrp[1].transform.localScale = new Vector3(0.88f, 0.88f, 0.88f);

                UIScaleGrp[2].transform.localPosition = new Vector3(0f, -450f, 0f);
                UIScaleGrp[2].transform.localScale = new Vector3(0.76f, 1f, 1f);

                UIScaleGrp[3].transform.localPosition = new Vector3(500f, 500f, 0f);

                UIScaleGrp[4].transform.localPosition = new Vector3(-640f, 450f, 0f);
                UIScaleGrp[4].transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

                UIScaleGrp[5].transform.localPosition = new Vector3(-666f, 0f, 0f);

                UIScaleGrp[6].transform.localPosition = new Vector3(666f, 0f, 0f);

                break;
        }
    }
}
