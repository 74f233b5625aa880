/*
 * Turns a horizontal finger swipe into a page move. The down position is stored, and on release a
 * change in x of more than 60 either way calls LeftMove or RightMove on HelpUIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpManager : MonoBehaviour {

    //userGuide翻转用到的方法-----只滑动一次
    Vector3 curPos;//全局的Finger获取的位置

    [SerializeField]
    private Text versionText;



    void Start()
    {

    }

    void OnFingerHover(FingerHoverEvent e)
    {
    }

    void OnFingerDown(FingerDownEvent e)
    {
        curPos = e.Finger.Position;
    }

    void OnFingerUp(FingerUpEvent e)
    {
        if ((e.Finger.Position.x - curPos.x) < -60)
        {
            HelpUIManager.GetInstance().LeftMove();
        }
        else if ((e.Finger.Position.x - curPos.x) > 60)
        {
            HelpUIManager.GetInstance().RightMove();
        }
    }//end OnFingerUp

}//end HelpManager class
