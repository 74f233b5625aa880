using UnityEngine;

// Class : LanguageSelectionController

public class LanguageSelectionController : MonoBehaviour
{

    public GameObject[] LGSelectUIGrp;

    private int lg_num;

    // Use this for initialization
    void Start()
    {
        // A missing key reads as 0; any value other than 2 or 3 resets to 1 and saves it.
        lg_num = PlayerPrefs.GetInt("LG_Num");//lg_num = 1:"中文", 2:"英文", 3:"日文";
        Debug.Log("-----------" + lg_num);
        if (lg_num != 2 && lg_num != 3)
        {
            LGButtonClick(1);//中文:1 , 英文:2 , 日文:3
        }
        else
        {
            SetLGSignPos();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void LGButtonClick(int num)
    {
        lg_num = num;
        PlayerPrefs.SetInt("LG_Num", lg_num);
        SetLGSignPos();
    }
    void SetLGSignPos()
    {
        // Element 0 is the marker; elements 1–3 are the language buttons, so the array needs at
        // least 4 entries.
        LGSelectUIGrp[0].transform.localPosition = LGSelectUIGrp[lg_num].transform.localPosition;
    }
    public void ShowSelectFrme()
    {
    }
}//End--Class LanguageSelectionController...
