/*
 * Holds key-name constants and a swipe check for the parents' centre. OnFingerDown stores where a
 * touch began, and OnFingerUp compares the x where it ends. A move of more than 60 units to the
 * right, while isInUnlockArea is true, calls PCUIManager's SetUnlock.
 */
using UnityEngine;


public class ParentsCenterManager : MonoBehaviour
{
    internal const string SAVE_ISREST = "IsRest"; // 保存儿童游戏状态
    internal const string SAVE_NAME = "Name";
    internal const string SAVE_BIRTHDAY_YEAR = "Year";
    internal const string SAVE_BIRTHDAY_MONTH = "Month";
    internal const string SAVE_BIRTHDAY_DAY = "Day";
    internal const string SAVE_GENDER = "Gender";
    internal const string SAVE_DATETIME = "DateTime";
    internal const string SAVE_DATETIMEADD = "DateTimeAdd";
    Vector3 curPos;
    /// <summary>
    /// Awake resets this to false and nothing in this class sets it to true, so outside code must
    /// set it before a swipe can unlock.
    /// </summary>
    public bool isInUnlockArea;

    private static ParentsCenterManager instance;
    public static ParentsCenterManager GetInstance()
    {
        if (!instance)
        {
            instance = (ParentsCenterManager)FindObjectOfType(typeof(ParentsCenterManager));

            if (!instance)
            {
            }
        }
        return instance;
    }
    #region 系统自带函数
    void Awake()
    {
        UIInitialize();
    }

    void UIInitialize()
    {
        isInUnlockArea = false;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    #endregion

    void OnFingerDown(FingerDownEvent e)
    {
        curPos = e.Finger.Position;
    }

    void OnFingerUp(FingerUpEvent e)
    {
        // Only horizontal distance counts: a release 80 units to the right unlocks, one 40 units
        // to the right does nothing, and a left move of more than 60 takes no action.
        if (e.Finger.Position.x - curPos.x < -60)
        {
            //left
        }
        else if (e.Finger.Position.x - curPos.x > 60)
        {
            //right
            if(isInUnlockArea)
                PCUIManager.GetInstance().SetUnlock();
        }
    }
}
