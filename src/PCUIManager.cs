/*
 * Runs a parents' center screen from one MonoBehaviour. OnButtonClick takes button names and
 * routes them to page slides, baby-info editors, rest-interval settings, a call confirmation and
 * feedback submission. ImageMove only sets CurImageObj and flags; Update then slides the old page
 * left and the new page in from the right. When both slides stop, Update clears isUIUnable, and
 * only then are clicks accepted again. Baby name, birthday, gender and the rest choice live in
 * PlayerPrefs: they are read in Awake and Start and written when a choice is confirmed. Several
 * arrays are used by index, so they must be filled in the Inspector in the order their field
 * comments give.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PCUIManager : MonoBehaviour
{
    public InputField content;      //反馈内容
    public InputField contact;      //联系方式

    public GameObject ShowMessageText;
    public GameObject ShowTimeText;
    public GameObject ShowAddTimeText;
    public GameObject ResetTimeText;

    /// <summary>
    /// Panel 0 is shown and panels 1 to 3 are hidden at startup. UIPanelShow and UIPanelHide index
    /// this array directly, so any number outside its length throws.
    /// </summary>
    public GameObject[] UIPanelGrp;             //UIPanel的数量    0：最外面大的Panel   1：解锁界面  2：小面板  3：打电话确认
    /// <summary>
    /// Page 0 starts at the origin and every other page is parked at pageOffScreenPos. ImageMove
    /// takes one of these pages to start a slide.
    /// </summary>
    public GameObject[] UIGrp;                  //存放不同界面    0：家长中心主界面  1:宝宝信息  2：设置休息时间  3：关于  4：反馈
    /// <summary>
    /// Element 0 is the bar that Update slides up and down. Elements 1 to 3 are the editors that
    /// BabyMenuChose picks, and BabyMenuConfirm matches their GameObject names.
    /// </summary>
    public GameObject[] UIBabyMenuGrp;             //宝宝信息的按钮群
    /// <summary>
    /// Indices 0 to 2 display name, birthday and gender. Index 3 is the text that saveBabyName
    /// reads as the typed name.
    /// </summary>
    public GameObject[] UITextObjGrp;               //宝宝信息生日性别按钮

    public GameObject[] UIConfirmGrp;              // 0：msg     1：callConfim

    /// <summary>
    /// Read in pairs: 0 and 1 for the boy button, where 1 marks it chosen, and 2 and 3 for the girl
    /// button, where 3 marks it chosen.
    /// </summary>
    public Sprite[] GenderSpritGrp;                //性别小王子小公主
    public GameObject[] UIGenderGrp;                //性别按钮组

    /// <summary>
    /// Button k uses sprite 2k for its plain look and 2k+1 for its chosen look. So 15 minutes uses
    /// 0/1, 30 minutes uses 2/3 and 60 minutes uses 4/5.
    /// </summary>
    public Sprite[] RestSpritGrp;                 //休息时间按钮图标
    /// <summary>
    /// Index 3 sits under the chosen button at x -460, 0 or 460, and is parked at x 6000 when
    /// nothing is chosen. Index 4 sits at y -300 when an interval is set and at y -5000 otherwise.
    /// </summary>
    public GameObject[] UIRestGrp;                // 0:15min    1:30min     2:60min     3:打钩      4：显示时间

    public DateSelector dateSelector;    //生日调择器

    
    private GameObject CurImageObj;             //当前界面的图体
    private GameObject OldImageObj;             //之前界面的图体
    private GameObject BabyMenuObj;            //宝宝信息菜单
    private bool isBabyMenuUp;                  //宝宝信息下方菜单出现
    private bool isBabyMenuDown;            //宝宝信息下方菜单隐藏
    /// <summary>
    /// ImageMove sets this and Update clears it when both slides finish. While it is true,
    /// OnButtonClick returns before doing anything, including the sound.
    /// </summary>
    private bool isUIUnable;                //当前界面上所有UI不可用
    private bool isCIMove;                      //当前图体Image是否在移动
    private bool isOIMove;                      //之前图体Image是否在移动
    /// <summary>
    /// Units per second. Page slides use the full speed and the bottom bar uses half, so a
    /// 2000-unit page slide takes 0.25 s and the 850-unit bar trip takes about 0.21 s.
    /// </summary>
    private float moveSpeed;              //界面移动速度

    /// <summary>
    /// Only the boy and girl buttons set this, in memory; saveBabyGender is what writes it to
    /// PlayerPrefs. It starts as deafultSet, so confirming without picking stores that text.
    /// </summary>
    private string babyGender;
    private string deafultSet = "未设置";
    /// <summary>
    /// Bottom menu rests at y -350 when shown and y -1200 when hidden; Update compares against
    /// their y.
    /// </summary>
    private Vector3 menuShownPos = new Vector3(0, -350, 0);
    private Vector3 menuHiddenPos = new Vector3(0, -1200, 0);
    /// <summary>
    /// Parking spot to the right of the view. A page slides from here to the origin, and a page
    /// that has slid past x -2000 is put back here so it can enter again.
    /// </summary>
    private Vector3 pageOffScreenPos = new Vector3(2000, 0, 0);
    private string phoneNum = "4000-0000-00";


    private static PCUIManager instance = null;

    public static PCUIManager GetInstance()
    {
        // Unity's overloaded bool test treats a destroyed component as false, so a destroyed
        // instance triggers a fresh scene search. The result stays null if no PCUIManager exists.
        if (!instance)
        {
            instance = (PCUIManager)FindObjectOfType(typeof(PCUIManager));
        }
        return instance;
    }


 

    void Awake()
    {
        // Layout and stored baby info are set here first; this class's Start then applies the rest
        // setting on top of them.
        UIInitialize();
    }


    /// <summary>
    /// UI界面的初始化操作           前2个界面不动
    /// </summary>
    void UIInitialize()
     {
     
        // Only panel 0 starts visible; panel 1 appears through SetUnlock.
        UIPanelShow(0);
        UIPanelHide(1);
        UIPanelHide(2);
        UIPanelHide(3);

         
        babyGender = deafultSet;
        isBabyMenuUp = false;
        isBabyMenuDown = false;
        isUIUnable = false;
        isOIMove = false;
        isCIMove = false;
        moveSpeed = 8000.0f;

        // Gives BabyMenuObj a value before the first BabyMenuChose, so BabyMenuConfirm and the
        // hide step in Update have an object to use.
        BabyMenuObj = UIBabyMenuGrp[1];
        CurImageObj = UIGrp[0];
        // Both references start on the same page, which keeps Update's slide block idle until
        // ImageMove picks another page.
        OldImageObj = UIGrp[0];
         UIGrp[0].transform.localPosition = Vector3.zero;
         for (int i = 1; i < UIGrp.Length; i++)
         {
             UIGrp[i].transform.localPosition = pageOffScreenPos;
         }
         
         // Every menu element, the bar included, starts at the hidden y of -1200.
         for (int i = 0; i < UIBabyMenuGrp.Length; i++)
         {
             UIBabyMenuGrp[i].transform.localPosition = menuHiddenPos;
         }

         for (int i = 0; i < UIConfirmGrp.Length; i++)
         {
             UIConfirmGrp[i].transform.localPosition = menuHiddenPos;
         }
      
         // The message line starts blank; FeedbackSubmit fills it and HideMessageText clears it.
         ShowMessageText.GetComponent<Text>().text = string.Empty;
        SetBabyInfo();

        // Parks the check mark far to the right. Start runs after Awake and moves it again for
        // stored values 0 to 3.
        UIRestGrp[3].transform.localPosition = new Vector3(0 + 6000.0f, -228.0f, 0.0f);
    }
    void SetBabyInfo()
     {
         // For missing keys, PlayerPrefs.GetInt returns 0 and GetString returns an empty string;
         // the checks below treat those values as not set.
         int year = PlayerPrefs.GetInt("Year");   //year
         int month = PlayerPrefs.GetInt("Month");  //month
         int day = PlayerPrefs.GetInt("Day");   //day
         string name = PlayerPrefs.GetString("Name");
         // The parts are joined without zero padding, so month 3 shows as 3, not 03.
         string birthday = year + "-" + month + "-" + day;
         string gender = PlayerPrefs.GetString("Gender");


         if(name == string.Empty)
         {
            GetInstance().UITextObjGrp[0].GetComponent<Text>().text = deafultSet;
         }
         else
         {
             UITextObjGrp[0].GetComponent<Text>().text = PlayerPrefs.GetString("Name");
         }

         // The birthday counts as unset only when all three parts are 0; if any part is non-zero
         // it is shown as stored.
         if (year == 0 && month == 0 && day == 0)
         {
             GetInstance().UITextObjGrp[1].GetComponent<Text>().text = deafultSet;
         }
         else
         {
           
             UITextObjGrp[1].GetComponent<Text>().text = birthday;
         }

         if (gender == string.Empty)
         {
             GetInstance().UITextObjGrp[2].GetComponent<Text>().text = deafultSet;

         }
         else
         {
             UITextObjGrp[2].GetComponent<Text>().text = PlayerPrefs.GetString("Gender");
         }
    }

     /// <summary>
     /// 初始化设置休息时间的提示
     /// </summary>
    void Start()
    {

        int isRest = PlayerPrefs.GetInt("IsRest");
        // IsRest holds 0 for none and 1, 2 or 3 for 15, 30 or 60 minutes, as OnButtonClick writes
        // it. Any other value only moves the time display and leaves text, sprites and check mark
        // unchanged.
        if (isRest == 0)
        {
            ResetTimeText.GetComponent<Text>().text = "未设置休息时间";
            UIRestGrp[0].GetComponent<Image>().sprite = RestSpritGrp[0];
            UIRestGrp[1].GetComponent<Image>().sprite = RestSpritGrp[2];
            UIRestGrp[2].GetComponent<Image>().sprite = RestSpritGrp[4];

            // Moves the check mark to x 6000 and the time display to y -5000, far outside the
            // layout.
            UIRestGrp[3].transform.localPosition = new Vector3(0 + 6000.0f, -127.0f, 0.0f);
            UIRestGrp[4].transform.localPosition = new Vector3(480.0f, 0 - 5000.0f, 0.0f);
        }
        else
        {
            // Any non-zero value shows the time display at y -300 before the branches below mark
            // the chosen button.
            UIRestGrp[4].transform.localPosition = new Vector3(480.0f, 0 - 300.0f, 0.0f);

            if (isRest == 1)
            {
                ResetTimeText.GetComponent<Text>().text = "每隔15分钟休息一次";
                UIRestGrp[0].GetComponent<Image>().sprite = RestSpritGrp[1];
                UIRestGrp[1].GetComponent<Image>().sprite = RestSpritGrp[2];
                UIRestGrp[2].GetComponent<Image>().sprite = RestSpritGrp[4];

                UIRestGrp[3].transform.localPosition = new Vector3(-460.0f, -127.0f, 0.0f);
            }
            else if (isRest == 2)
            {
                ResetTimeText.GetComponent<Text>().text = "每隔30分钟休息一次";
                UIRestGrp[0].GetComponent<Image>().sprite = RestSpritGrp[0];
                UIRestGrp[1].GetComponent<Image>().sprite = RestSpritGrp[3];
                UIRestGrp[2].GetComponent<Image>().sprite = RestSpritGrp[4];

                UIRestGrp[3].transform.localPosition = new Vector3(0.0f, -127.0f, 0.0f);
            }
            else if (isRest == 3)
            {
                ResetTimeText.GetComponent<Text>().text = "每隔60分钟休息一次";
                UIRestGrp[0].GetComponent<Image>().sprite = RestSpritGrp[0];
                UIRestGrp[1].GetComponent<Image>().sprite = RestSpritGrp[2];
                UIRestGrp[2].GetComponent<Image>().sprite = RestSpritGrp[5];

                UIRestGrp[3].transform.localPosition = new Vector3(460.0f, -127.0f, 0.0f);
            }
        }
    }

    /// <summary>
    /// 用于实现界面间平滑移动，以及下方菜单的飘入飘出
    /// </summary>
    void Update()
    {
        // The slide runs only while the two references differ. ImageMove changes CurImageObj, and
        // the end of this block makes OldImageObj equal to it again.
        if (CurImageObj != OldImageObj)
        {
            if (isOIMove)       //老界面
            {
                // The old page moves left from wherever it is until it reaches x -2000. It ends
                // back at pageOffScreenPos, not at -2000.
                if (OldImageObj.transform.localPosition.x > -2000.0f)
                {
                    float temp = OldImageObj.transform.localPosition.x;
                    // Snaps when the distance left to -2000 is within one frame's step. Example:
                    // at x -1950 with a 0.0167 s frame, the step is about 133, so the page
                    // finishes instead of overshooting.
                    if (temp + 2000.0f <= Time.deltaTime * moveSpeed)
                    {
                        OldImageObj.transform.localPosition = pageOffScreenPos;
                        isOIMove = false;
                    }
                    else
                    {
                        OldImageObj.transform.localPosition = new Vector3(temp - Time.deltaTime * moveSpeed, 0.0f, 0.0f);
                    }
                }
                else if (OldImageObj.transform.localPosition.x <= -2000.0f)
                {
                    isOIMove = false;
                    OldImageObj.transform.localPosition = pageOffScreenPos;
                }
            }
            if (isCIMove)       //当前界面
            {
                // The new page enters from x 2000 and stops at 0. Snapping when x is within one
                // step keeps it from passing the origin.
                if (CurImageObj.transform.localPosition.x > 0.0f)
                {
                    float temp = CurImageObj.transform.localPosition.x;
                    if (temp <= Time.deltaTime * moveSpeed)
                    {
                        CurImageObj.transform.localPosition = Vector3.zero;
                        isCIMove = false;
                    }
                    else
                    {
                        CurImageObj.transform.localPosition = new Vector3(temp - Time.deltaTime * moveSpeed, 0.0f, 0.0f);
                    }
                }
                else if (CurImageObj.transform.localPosition.x <= 0.0f)
                {
                    isCIMove = false;
                    CurImageObj.transform.localPosition = Vector3.zero;
                }
            }
            // Both flags cleared means both pages have arrived. The new page becomes the old one
            // and clicks are accepted again.
            if (isOIMove == false && isCIMove == false)
            {
                OldImageObj = CurImageObj;
                isUIUnable = false;
            }
        }

        // The bar rises at half page speed until its y reaches menuShownPos.y, then snaps there
        // and stops.
        if (isBabyMenuUp)
        {
            if (UIBabyMenuGrp[0].transform.localPosition.y < menuShownPos.y)
            {
                float temp = UIBabyMenuGrp[0].transform.localPosition.y;
                UIBabyMenuGrp[0].transform.localPosition = new Vector3(0.0f, temp + Time.deltaTime * moveSpeed * 0.5f, 0.0f);
            }
            else
            {
                UIBabyMenuGrp[0].transform.localPosition = menuShownPos;
                isBabyMenuUp = false;
            }
        }
         /*隐藏*/
        if (isBabyMenuDown)
        {
            // Once the bar reaches -1200 it snaps there. Panel 2 is then turned off and the chosen
            // editor is moved to the same hidden position.
            if (UIBabyMenuGrp[0].transform.localPosition.y > menuHiddenPos.y)
            {
                float temp = UIBabyMenuGrp[0].transform.localPosition.y;
                UIBabyMenuGrp[0].transform.localPosition = new Vector3(0.0f, temp - Time.deltaTime * moveSpeed * 0.5f, 0.0f);
            }
            else
            {
                UIPanelHide(2);
                UIBabyMenuGrp[0].transform.localPosition = menuHiddenPos;
                BabyMenuObj.transform.localPosition = UIBabyMenuGrp[0].transform.localPosition;
                isBabyMenuDown = false;
            }
        }

       // GetKeyDown is true on the press frame only, so holding Escape requests the load once.
       if(Input.GetKeyDown(KeyCode.Escape))
	   {
		   MainAppManager.GetInstanse().LoadSceneAssetBundle("tuse_MainMenuScene_v002");

       }
    }

    /// <summary>
    /// Only starts a transition; Update does the motion. Choosing the page already shown leaves all
    /// flags unchanged, so clicks are not blocked.
    /// </summary>
    void ImageMove(GameObject curObj)
    {
        CurImageObj = curObj;

        if (OldImageObj != curObj)
        {
            isUIUnable = true;
            isOIMove = true;
            isCIMove = true;
        }
    }

    void UIPanelHide(int PanelNumber)
    {
        UIPanelGrp[PanelNumber].SetActive(false);
    }

    void UIPanelShow(int PanelNumber)
    {
        UIPanelGrp[PanelNumber].SetActive(true);
    }



    /// <summary>
    /// Shows panel 2, puts the chosen editor at the origin and starts the bar rising in Update.
    /// BabyMenuConfirm and the hide step later act on the editor stored here.
    /// </summary>
    void BabyMenuChose(GameObject obj)
    {
        UIPanelShow(2);
        BabyMenuObj = obj;
        BabyMenuObj.transform.localPosition = Vector3.zero;
        isBabyMenuUp = true;
    }

    /// <summary>
    /// Removes every carriage return, newline, tab and space, inner ones included, so " A B\n" is
    /// saved as "AB". A name left empty becomes deafultSet, and that text is itself stored.
    /// </summary>
    void saveBabyName()   //修改名字div
    {
        string babyName = UITextObjGrp[3].GetComponent<Text>().text;
        babyName = babyName.Replace("\r", string.Empty);
        babyName = babyName.Replace("\n", string.Empty);
        babyName = babyName.Replace("\t", string.Empty);
        babyName = babyName.Replace(" ", string.Empty);
        if (babyName == string.Empty)
        {
            babyName = deafultSet;
        }

        UITextObjGrp[0].GetComponent<Text>().text = babyName;
        PlayerPrefs.SetString("Name", babyName);
    }
    void saveBabyBirthday()      //修改生日div
    {

        // The three GetCurr values are stored as separate ints, which SetBabyInfo joins again on
        // the next load.
        int year = dateSelector.yearScroll.GetCurr();   //year
        int month = dateSelector.monthScroll.GetCurr();  //month
        int day = dateSelector.dayScroll.GetCurr();   //day
        string babyBirthday = year + "-" + month + "-" + day;

        UITextObjGrp[1].GetComponent<Text>().text = babyBirthday;
        PlayerPrefs.SetInt("Year", year);
        PlayerPrefs.SetInt("Month", month);
        PlayerPrefs.SetInt("Day", day);
    }
    void saveBabyGender()     //修改性别div
    {
        UITextObjGrp[2].GetComponent<Text>().text = babyGender;
        PlayerPrefs.SetString("Gender", babyGender);
    }
    /// <summary>
    /// Always starts the bar hiding, then saves according to the chosen editor's GameObject name. A
    /// name that matches none of the three cases saves nothing.
    /// </summary>
    void BabyMenuConfirm()   //下方菜单的确认按钮操作
    {
        isBabyMenuUp = false;
        isBabyMenuDown = true;
        switch (BabyMenuObj.name)
        {
            case "BabyName":
                {
                    saveBabyName(); //修改名字
                }
                break;
            case "BabyBirthday":
                {
                    saveBabyBirthday();  //修改生日
                }
                break;
            case "BabyGender":
                {
                    saveBabyGender();     //修改性别
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Hides panel 3 and moves the dialog back down for both answers. Only "YES" opens the dialer,
    /// using the tel: scheme and phoneNum.
    /// </summary>
    void CallConfirm(string st)    //打电话确认框div
    {
        UIPanelHide(3);
        UIConfirmGrp[0].transform.localPosition = menuHiddenPos;
        if (st == "YES")
        {
            Application.OpenURL("tel://" + phoneNum);
        }
    }

    /// <summary>
    /// CallConfirm undoes both of these steps.
    /// </summary>
    void ShowCallConfirm()
    {
        UIPanelShow(3);
        UIConfirmGrp[0].transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// tim counts 15-minute units: 1 gives 900 s and text reading 15, 2 gives 1800 s and 30, and 4
    /// gives 3600 s and 60. 0 stores 0 s and shows the not-set text.
    /// </summary>
    void SetRestTime(int tim)   //设置休息时间div
    {
        // The current time, formatted by the current culture, is stored next to the interval each
        // time the setting changes.
        string tempRest = System.DateTime.Now.ToString();

        int restSeconds = 900 * tim;       //900为15分种的秒数

        if (restSeconds != 0)
        {
            // Dividing by 60.0f gives a float, which prints with no decimal part for whole minutes
            // such as 15.
            ResetTimeText.GetComponent<Text>().text = "每隔" + (restSeconds / 60.0f) + "分钟休息一次";
        }
        else
        {
            ResetTimeText.GetComponent<Text>().text = "未设置休息时间";
        }

        PlayerPrefs.SetString("DateTime", tempRest);
        PlayerPrefs.SetInt("DateTimeAdd", restSeconds);   

    }

    /// <summary>
    /// Checks run in order: empty content first, then the network. Each outcome sets
    /// ShowMessageText and schedules HideMessageText 1.2 s later.
    /// </summary>
    void FeedbackSubmit()
    {
        if (string.IsNullOrEmpty(content.text))
        {
            ShowMessageText.GetComponent<Text>().text = "未填写任何信息！";
            Invoke("HideMessageText",1.2f);
            return;
        }
        if (!BTool.IsNetWorkOK)
        {
            ShowMessageText.GetComponent<Text>().text = "网络不可用，无法提交！";
            Invoke("HideMessageText", 1.2f);
            return;
        }
        // The form keys are content and mobile; the contact field goes under mobile even when it
        // is empty.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("content", content.text);
        dic.Add("mobile", contact.text);
        Http.Post("http://www.website.example/Api/feedback", dic);
        ShowMessageText.GetComponent<Text>().text = "提交成功，感谢您的反馈！";
        Invoke("HideMessageText", 1.2f);
    }
    void HideMessageText()
    {
        ShowMessageText.GetComponent<Text>().text = string.Empty;
    }



    /// <summary>
    /// Sets the unlock flag on ParentsCenterManager to false and swaps panel 0 for panel 1.
    /// btnUnlock sets the same flag to true.
    /// </summary>
    public void SetUnlock()
    {
        ParentsCenterManager.GetInstance().isInUnlockArea = false;
        UIPanelShow(1);
        UIPanelHide(0);
    }
     /// <summary>
     /// 按钮功能的实现操作
     /// </summary>
     /// <param name="ButtonName"></param>
     public void OnButtonClick(string ButtonName)
     {
         // isUIUnable is true during a page slide, so any click in that time is dropped, button
         // sound included.
         if (isUIUnable)   //当界面正在切换时不允许点击
         {
             return;
         }
         switch (ButtonName)
         {
             case "btnUnlockBack":
             {
                 MainAppManager.GetInstanse().LoadSceneAssetBundle("tuse_MainMenuScene_v002");
             }
                 break;
             case "btnUnlock":
                 {
                     ParentsCenterManager.GetInstance().isInUnlockArea = true;
                 }
                 break;

             case "btnPCBack":    //家长中心--返回按钮
                 {
                     // Cancels pending Invoke calls on this component, such as a scheduled
                     // HideMessageText, before the scene load starts.
                     CancelInvoke();
					 MainAppManager.GetInstanse().LoadSceneAssetBundle("tuse_MainMenuScene_v002");
                 }
                 break;
             case "btnBabyMessage":        //宝宝信息
                 {
                     ImageMove(UIGrp[1]);
                 }
                 break;
             case "btnSetRest":        //设置休息时间
                 {
                     ImageMove(UIGrp[2]);
                 }
                 break;
             case "btnAbout":      //关于
                 {
                     ImageMove(UIGrp[3]);
                 }
                 break;
             case "btnFeedback":      //反馈
                 {
                     ImageMove(UIGrp[4]);
                 }
                 break;


             case "btnBabyName":         //修改名字
                 {
                     BabyMenuChose(UIBabyMenuGrp[1]);
                 }
                 break;
             case "btnBabyBirthday":        //修改生日
                 {
                     BabyMenuChose(UIBabyMenuGrp[2]);
                 }
                 break;
             case "btnBabyGender":      //修改性别
                 {
                     BabyMenuChose(UIBabyMenuGrp[3]);
                 }
                 break;

             case "btnBIBack":       //宝宝信息界面返回家长中心界面
                 {
                     ImageMove(UIGrp[0]);
                 }
                 break;

             case "btnBICancel":        //宝宝信息菜单点击取消
                 {
                     isBabyMenuUp = false;
                     isBabyMenuDown = true;
                 }
                 break;
             case "btnBIConfirm"://宝宝信息菜单点击确定
                 {
                     BabyMenuConfirm();
                 }
                 break;
                 //-------------------保存性别----------------
             case "btnBoy":
                 {
                     // Only the in-memory choice and the button sprites change here. Nothing is
                     // saved until btnBIConfirm runs BabyMenuConfirm with the gender editor
                     // chosen.
                     babyGender = "小王子";
                    UIGenderGrp[0].GetComponent<Image>().sprite = GenderSpritGrp[1];
                    UIGenderGrp[1].GetComponent<Image>().sprite = GenderSpritGrp[2];
                 }
                 break;
             case "btnGirl":
                 {
                     babyGender = "小公主";
                    UIGenderGrp[0].GetComponent<Image>().sprite = GenderSpritGrp[0];
                    UIGenderGrp[1].GetComponent<Image>().sprite = GenderSpritGrp[3];
                 }
                 break;

             case "btnSRBack":        //设置休息时间界面返回家长中心界面
                 {
                     ImageMove(UIGrp[0]);
                 }
                 break;

             case "btnCancelRest":        //设置休息时间确认按钮和取消按钮     frequency 0--取消       1--15min      2--30min     3--60min
                 {
                     // Each rest case mirrors one branch of Start: the sprites, check mark and
                     // time display set here are what Start rebuilds from IsRest on the next load.
                     SetRestTime(0);
                     PlayerPrefs.SetInt("IsRest", 0);
                     UIRestGrp[0].GetComponent<Image>().sprite = RestSpritGrp[0];
                     UIRestGrp[1].GetComponent<Image>().sprite = RestSpritGrp[2];
                     UIRestGrp[2].GetComponent<Image>().sprite = RestSpritGrp[4];

                     UIRestGrp[3].transform.localPosition = new Vector3(0 + 6000.0f, -127.0f, 0.0f);
                     UIRestGrp[4].transform.localPosition = new Vector3(480.0f, 0 - 5000.0f, 0.0f);
                 }
                 break;
             case "btnSetTime1":
                 {
                     SetRestTime(1);
                     PlayerPrefs.SetInt("IsRest", 1);
                     UIRestGrp[0].GetComponent<Image>().sprite = RestSpritGrp[1];
                     UIRestGrp[1].GetComponent<Image>().sprite = RestSpritGrp[2];
                     UIRestGrp[2].GetComponent<Image>().sprite = RestSpritGrp[4];

                     UIRestGrp[3].transform.localPosition = new Vector3(-460.0f, -127.0f, 0.0f);
                     UIRestGrp[4].transform.localPosition = new Vector3(480.0f, 0 - 300.0f, 0.0f);
                 }
                 break;
             case "btnSetTime2":
                 {
                     SetRestTime(2);
                     PlayerPrefs.SetInt("IsRest", 2);
                     UIRestGrp[0].GetComponent<Image>().sprite = RestSpritGrp[0];
                     UIRestGrp[1].GetComponent<Image>().sprite = RestSpritGrp[3];
                     UIRestGrp[2].GetComponent<Image>().sprite = RestSpritGrp[4];

                     UIRestGrp[3].transform.localPosition = new Vector3(0.0f, -127.0f, 0.0f);
                     UIRestGrp[4].transform.localPosition = new Vector3(480.0f, 0 - 300.0f, 0.0f);
                 }
                 break;
             case "btnSetTime3":
                 {
                     // SetRestTime takes 15-minute units, so 4 gives 3600 s for 60 minutes. IsRest
                     // stores the option number 3, which is what Start reads.
                     SetRestTime(4);
                     PlayerPrefs.SetInt("IsRest",3 );
                     UIRestGrp[0].GetComponent<Image>().sprite = RestSpritGrp[0];
                     UIRestGrp[1].GetComponent<Image>().sprite = RestSpritGrp[2];
                     UIRestGrp[2].GetComponent<Image>().sprite = RestSpritGrp[5];

                     UIRestGrp[3].transform.localPosition = new Vector3(460.0f, -127.0f, 0.0f);
                     UIRestGrp[4].transform.localPosition = new Vector3(480.0f, 0 - 300.0f, 0.0f);
                 }
                 break;

             case "btnAUBack":     //关于界面返回家长中心界面
                 {
                     ImageMove(UIGrp[0]);
                 }
                 break;
             case "btnCall":          //关于界面中拨打页面
                 {

                     ShowCallConfirm();
                 }
                 break;
             case "btnYes":
                 {
                     CallConfirm("YES");
                 }
                 break;
             case "btnNo":
                 {
                     CallConfirm("NO");
                 }
                 break;

             case "btnFBBack":     //反馈界面返回家长中心界面
                 {
                     // Both fields are cleared on leaving, so the form is empty the next time the
                     // page slides in.
                     content.text = string.Empty;
                     contact.text = string.Empty;
                     ImageMove(UIGrp[0]);
                 }
                 break;
             case "btnSubmit":      //反馈界面 提交按钮
                 {
                     FeedbackSubmit();
                 }
                 break;
         }
         // Reached after every case, unknown button names included, so those clicks still play the
         // sound.
         SoundManager.GetInstance().Play("button", false);
     }
  }
