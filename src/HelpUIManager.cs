/*
 * Drives a paged help screen: swipes or buttons set a target x for UIGrp[1] in steps of 1600,
 * Update slides it toward that target each frame, and signSet highlights the indicator that
 * matches the target. Escape or the back button loads the main menu scene. GetInstance finds the
 * scene's instance lazily so HelpManager can reach it.
 */
using UnityEngine;
using UnityEngine.UI;


public class HelpUIManager : MonoBehaviour
{
    public GameObject[] UIGrp;//UI总组
    public GameObject[] UIsignGrp;//标识点
    public GameObject[] UIBtnGrp;
    public Sprite[] signSpriteGrp;//样式数组

    private bool isStarIPlay;

    //userGuide翻转
    private float MoveTx;
    private bool isLeftMove;
    private bool isRightMove;
    private float moveSpeed;
    private int curSignNum;//当前标识点-----显示查看了几张

    private static HelpUIManager instance;
    /// <summary>
    /// Finds the instance with FindObjectOfType on first use and caches it; returns null when the
    /// scene has no HelpUIManager.
    /// </summary>
    public static HelpUIManager GetInstance()
    {
        if (!instance)
        {
            instance = (HelpUIManager)FindObjectOfType(typeof(HelpUIManager));

            if (!instance)
            {

            }
        }
        return instance;
    }


    /// <summary>
    /// Initialisation runs in Awake, so the page position and buttons are reset before any Start
    /// method runs.
    /// </summary>
    void Awake()
    {
        UIInitialize();
    }

    //UI初始化
    private void UIInitialize()
    {
        curSignNum = 0;

        MoveTx = 0;
        isStarIPlay = false;

        isLeftMove = false;
        isRightMove = false;
        moveSpeed = 5000f;

        UIGrp[1].transform.localPosition = new Vector3(0, 0, 0);//innoGuide初始值
        UIBtnGrp[0].SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        Invoke("SetStarIPlay", 2f);
    }


    //-----------小精灵出现延时-------------
    void SetStarIPlay()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //说明界面上滑下滑的移动
        if (isLeftMove)
        {
            // The page moves at moveSpeed units per second and snaps to MoveTx once it passes, so
            // it never overshoots; the flag stays set, so the snap repeats every frame.
            if (UIGrp[1].transform.localPosition.x > MoveTx)
            {
                float curX = UIGrp[1].transform.localPosition.x;
                UIGrp[1].transform.localPosition = new Vector3(curX - Time.deltaTime * moveSpeed, 0, 0);
            }
            else
            {
                UIGrp[1].transform.localPosition = new Vector3(MoveTx, 0, 0);
            }
        }
        if (isRightMove)
        {
            if (UIGrp[1].transform.localPosition.x < MoveTx)
            {
                float curX = UIGrp[1].transform.localPosition.x;
                UIGrp[1].transform.localPosition = new Vector3(curX + Time.deltaTime * moveSpeed, 0, 0);
            }
            else
            {
                UIGrp[1].transform.localPosition = new Vector3(MoveTx, 0, 0);
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MainAppManager.GetInstanse().LoadSceneAssetBundle("tuse_MainMenuScene_v002");//退回到主界面
        }


    }//end Update

    //左移动
    public void LeftMove()
    {
        // Moves only while MoveTx is above -1600, so from 0 the target goes to -1600 and further
        // calls leave it there; the visible button group is swapped each time it moves.
        if (MoveTx > -1600)
        {
            MoveTx -= 1600;
            isLeftMove = true;
            isRightMove = false;

            UIBtnGrp[1].SetActive(false);
            UIBtnGrp[0].SetActive(true);

        }
        signSet();
    }

    //右移动
    public void RightMove()
    {
        // Moves back only while MoveTx is below 0, so the target never goes past the first page.
        if (MoveTx < 0)
        {
            MoveTx += 1600;
            isLeftMove = false;
            isRightMove = true;

            UIBtnGrp[0].SetActive(false);
            UIBtnGrp[1].SetActive(true);

        }
        signSet();
    }

    /// <summary>
    /// InnoGuide中UI显示图标样式设置
    /// </summary>
    private void signSet()
    {
        // MoveTx only holds multiples of 1600, which a float represents exactly, so == matches;
        // any other value keeps the previous curSignNum.
        if (MoveTx == 0)
        {
            curSignNum = 0;
        }
        else if (MoveTx == -1600)
        {
            curSignNum = 1;
        }
        else if (MoveTx == -3200)
        {
            curSignNum = 2;
        }
        else if (MoveTx == -4800)
        {
            curSignNum = 3;
        }
        else if (MoveTx == -6400)
        {
            curSignNum = 4;
        }

        // signSpriteGrp[1] marks the current indicator and signSpriteGrp[0] every other one, so
        // the array needs at least two sprites.
        for (int i = 0; i < UIsignGrp.Length; i++)
        {
            if (i == curSignNum)
            {
                UIsignGrp[i].GetComponent<Image>().sprite = signSpriteGrp[1];
            }
            else
            {
                UIsignGrp[i].GetComponent<Image>().sprite = signSpriteGrp[0];
            }
        }
    }//end signSet

    /// <summary>
    /// UI界面的按钮响应回调处理：HelpUI界面
    /// </summary>
    /// <param name="ButtonName"></param>
    public void OnButtonClick(string ButtonName)
    {
        switch (ButtonName)
        {
            case "btnHelpBack":
                SoundManager.GetInstance().Play("button", false);
                CancelInvoke();//停止Start的所有延时调用方法
                MainAppManager.GetInstanse().LoadSceneAssetBundle("tuse_MainMenuScene_v002");//退回到主界面
                break;
            // btnLeft shows the previous page by moving the content right, and btnRight shows the
            // next page by moving it left.
            case "btnLeft":
                RightMove();
                break;
            case "btnRight":
                LeftMove();
                break;
        }
    }

}
