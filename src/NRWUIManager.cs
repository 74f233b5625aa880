/*
 * Drives a reward wall of four element groups, each holding eight pictures whose unlocked flags
 * come from PlayerPrefs. Awake loads the 32 flags and dims locked pictures. Start and the group
 * buttons call ElementPartsChange, which shows one group, shifts its button, switches the slot
 * lights and spawns rising particles. Update then keeps spawning particles on frame counts, adds
 * button particles under the selected button, and loads the main menu scene on Escape. BtnNum
 * (0-based) and EPFXNum (1-based) hold the selected group.
 */
using System.Collections.Generic;
using UnityEngine;

public class NRWUIManager : MonoBehaviour
{
    /// <summary>
    /// When true, OnButtonClick ignores every button name.
    /// </summary>
    public bool isUIUnable;
    /// <summary>
    /// These are frame counters, and Update spawns on their remainders, so the spawn rate follows
    /// the frame rate, not time.
    /// </summary>
    private int EPFXCreatSpeed;
    private int BTFXCreatSpeed;
    private int BtnNum;
    public GameObject BtnSignObj;
    public GameObject EPFX;
    public GameObject BTFX;
    public GameObject FXCopyGrp;
    public GameObject[] LightFXGrp;
    public GameObject[] PicGrp;
    public GameObject[] ElementParts;
    public GameObject[] NameGrp;
    public GameObject[] ElementPartsBtnGrp;
    /// <summary>
    /// Update checks this before spawning element particles; nothing in this class sets it to
    /// false.
    /// </summary>
    private bool isEPFXPlay = true;
    private int EPFXNum = 1;
    /// <summary>
    /// Maps slot index 0–31 to its saved flag, where index = group * 8 + picture, with groups in
    /// the order SW, AC, LA, TT; 1 means unlocked.
    /// </summary>
    Dictionary<int, int> RWIButtonBoolDic = new Dictionary<int, int>();
    /// <summary>
    /// Holds the centre of each picture slot 1–8 in FXCopyGrp space: two rows of four, at y -20 and
    /// y -400.
    /// </summary>
    Dictionary<int, Vector3> FXCenPosDic = new Dictionary<int, Vector3>();


    #region 介入NRWUIManager
    private static NRWUIManager instance;
    /// <summary>
    /// Finds the scene's NRWUIManager on the first call and caches it; returns null if none exists.
    /// </summary>
    public static NRWUIManager GetInstance()
    {
        if (!instance)
        {
            instance = (NRWUIManager)FindObjectOfType(typeof(NRWUIManager));

            if (!instance)
            {
            }
        }
        return instance;
    }
    #endregion
    void Awake()
    {
        UIInitialize();
    }
    void UIInitialize()
    {
        // Both dictionaries are filled with Add, so running UIInitialize a second time would throw
        // on duplicate keys.
        BtnNum = 0;
        EPFXCreatSpeed = 0;
        BTFXCreatSpeed = 0;
        FXCenPosDic.Add(1, new Vector3(-455, -20));
        FXCenPosDic.Add(2, new Vector3(-135, -20));
        FXCenPosDic.Add(3, new Vector3(185, -20));
        FXCenPosDic.Add(4, new Vector3(515, -20));
        FXCenPosDic.Add(5, new Vector3(-455, -400));
        FXCenPosDic.Add(6, new Vector3(-135, -400));
        FXCenPosDic.Add(7, new Vector3(185, -400));
        FXCenPosDic.Add(8, new Vector3(515, -400));
        // PlayerPrefs.GetInt returns 0 for a key that was never saved, so such a picture counts as
        // locked.
        RWIButtonBoolDic.Add(0, PlayerPrefs.GetInt("btnSWPic1"));
        RWIButtonBoolDic.Add(1, PlayerPrefs.GetInt("btnSWPic2"));
        RWIButtonBoolDic.Add(2, PlayerPrefs.GetInt("btnSWPic3"));
        RWIButtonBoolDic.Add(3, PlayerPrefs.GetInt("btnSWPic4"));
        RWIButtonBoolDic.Add(4, PlayerPrefs.GetInt("btnSWPic5"));
        RWIButtonBoolDic.Add(5, PlayerPrefs.GetInt("btnSWPic6"));
        RWIButtonBoolDic.Add(6, PlayerPrefs.GetInt("btnSWPic7"));
        RWIButtonBoolDic.Add(7, PlayerPrefs.GetInt("btnSWPic8"));
        RWIButtonBoolDic.Add(8, PlayerPrefs.GetInt("btnACPic1"));
        RWIButtonBoolDic.Add(9, PlayerPrefs.GetInt("btnACPic2"));
        RWIButtonBoolDic.Add(10, PlayerPrefs.GetInt("btnACPic3"));
        RWIButtonBoolDic.Add(11, PlayerPrefs.GetInt("btnACPic4"));
        RWIButtonBoolDic.Add(12, PlayerPrefs.GetInt("btnACPic5"));
        RWIButtonBoolDic.Add(13, PlayerPrefs.GetInt("btnACPic6"));
        RWIButtonBoolDic.Add(14, PlayerPrefs.GetInt("btnACPic7"));
        RWIButtonBoolDic.Add(15, PlayerPrefs.GetInt("btnACPic8"));
        RWIButtonBoolDic.Add(16, PlayerPrefs.GetInt("btnLAPic1"));
        RWIButtonBoolDic.Add(17, PlayerPrefs.GetInt("btnLAPic2"));
        RWIButtonBoolDic.Add(18, PlayerPrefs.GetInt("btnLAPic3"));
        RWIButtonBoolDic.Add(19, PlayerPrefs.GetInt("btnLAPic4"));
        RWIButtonBoolDic.Add(20, PlayerPrefs.GetInt("btnLAPic5"));
        RWIButtonBoolDic.Add(21, PlayerPrefs.GetInt("btnLAPic6"));
        RWIButtonBoolDic.Add(22, PlayerPrefs.GetInt("btnLAPic7"));
        RWIButtonBoolDic.Add(23, PlayerPrefs.GetInt("btnLAPic8"));
        RWIButtonBoolDic.Add(24, PlayerPrefs.GetInt("btnTTPic1"));
        RWIButtonBoolDic.Add(25, PlayerPrefs.GetInt("btnTTPic2"));
        RWIButtonBoolDic.Add(26, PlayerPrefs.GetInt("btnTTPic3"));
        RWIButtonBoolDic.Add(27, PlayerPrefs.GetInt("btnTTPic4"));
        RWIButtonBoolDic.Add(28, PlayerPrefs.GetInt("btnTTPic5"));
        RWIButtonBoolDic.Add(29, PlayerPrefs.GetInt("btnTTPic6"));
        RWIButtonBoolDic.Add(30, PlayerPrefs.GetInt("btnTTPic7"));
        RWIButtonBoolDic.Add(31, PlayerPrefs.GetInt("btnTTPic8"));
        // PicGrp must hold at least 32 entries. Unlocked pictures keep full colour and the others
        // are tinted 0.2 grey.
        foreach (int i in RWIButtonBoolDic.Keys)
        {
            if (RWIButtonBoolDic[i] == 1)
            {
                PicGrp[i].GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                PicGrp[i].GetComponent<UnityEngine.UI.Image>().color = new Color(0.2f, 0.2f, 0.2f, 1);
            }
        }
    }

    void Start()
    {
        // ElementParts and NameGrp each need at least four entries.
        ElementParts[0].SetActive(true);
        ElementParts[1].SetActive(false);
        ElementParts[2].SetActive(false);
        ElementParts[3].SetActive(false);
        NameGrp[0].SetActive(true);
        NameGrp[1].SetActive(false);
        NameGrp[2].SetActive(false);
        NameGrp[3].SetActive(false);
        ElementPartsChange(1);
    }

    void Update()
    {
        if (isEPFXPlay)
        {
            EPFXCreatSpeed++;
            // Fires when the counter is 15 mod 16, which is every 16th frame; at 60 fps that is
            // about 3.75 bursts per second.
            if (EPFXCreatSpeed % 16 == 15)
            {
                EPFXCreate(EPFXNum);
            }
        }
        BTFXCreatSpeed++;
        // On every 8th frame, one particle starts under the selected button.
        if (BTFXCreatSpeed % 8 == 7)
        {
            BTFXPlay(BtnNum);
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MainAppManager.GetInstanse().LoadSceneAssetBundle("tuse_MainMenuScene_v002");
        }
    }
    /// <summary>
    /// Clones the BTFX template, places it at a random x within ±150 with a random rotation and
    /// scale, and starts it; each clone destroys itself.
    /// </summary>
    void BTFXPlay(int num)
    {
        GameObject BTFXCopy = Instantiate(BTFX) as GameObject;
        BTFXCopy.SetActive(true);
        // Parenting to the button makes the start y of -70 and the end y of 70 relative to that
        // button.
        BTFXCopy.transform.parent = ElementPartsBtnGrp[num].transform;
        float randomXin = Random.Range(-150f, 150f);
        BTFXCopy.transform.localPosition = new Vector3(randomXin, -70, 0);
        float randomRot = Random.Range(0f, 360f);
        BTFXCopy.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, randomRot));
        float randScale = Random.Range(0.8f, 1.3f);
        BTFXCopy.transform.localScale = new Vector3(randScale, randScale, randScale);
        BTFXCopy.GetComponent<BTFXContorller>().BTFXPlay();
    }
    /// <summary>
    /// num must be 1–4. For example, num 2 sets BtnNum 1, shows ElementParts[1] and NameGrp[1], and
    /// reads flags 8–15.
    /// </summary>
    void ElementPartsChange(int num)
    {
        BtnNum = num - 1;
        EPFXNum = num;
        for (int i = 0; i < 4; i++)
        {
            if (i == num - 1)
            {
                ElementParts[i].SetActive(true);
                NameGrp[i].SetActive(true);
            }
            else
            {
                ElementParts[i].SetActive(false);
                NameGrp[i].SetActive(false);
            }
        }
        // Spawns one burst at once, on top of those Update adds every 16th frame.
        EPFXCreate(EPFXNum);
        // LightFXPlay takes the group number counting from 1, hence BtnNum + 1.
        LightFXPlay(BtnNum + 1);
        ButtonPosChange(BtnNum);
    }
    /// <summary>
    /// m is a slot from 1 to 8. The clone appears under FXCopyGrp at that slot's row y, at a random
    /// x within 140 of the slot's centre.
    /// </summary>
    void EPFXPlay(int m)
    {
        GameObject EPFXCopy = Instantiate(EPFX) as GameObject;
        EPFXCopy.SetActive(true);
        EPFXCopy.transform.parent = FXCopyGrp.transform;
        float randomXin = Random.Range(FXCenPosDic[m].x - 140, FXCenPosDic[m].x + 140);
        EPFXCopy.transform.localPosition = new Vector3(randomXin, FXCenPosDic[m].y, 0);
        float randomRot = Random.Range(0f, 360f);
        EPFXCopy.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, randomRot));
        float randScale = Random.Range(0.5f, 1.0f);
        EPFXCopy.transform.localScale = new Vector3(randScale, randScale, randScale);
        EPFXCopy.GetComponent<EPFXController>().FXPlay(FXCenPosDic[m].y);
    }
    void EPFXCreate(int num)
    {
        for (int i = 0; i < 8; i++)
        {
            // For num 4, j runs from 24 to 31, and j % 8 + 1 maps back to slots 1–8, so each
            // unlocked picture emits from its own slot.
            int j = i + 8 * (num - 1);
            if (RWIButtonBoolDic[j] == 1)
            {
                EPFXPlay(j % 8 + 1);
            }
        }
    }
    void LightFXPlay(int num)
    {
        for (int i = 0; i < 8; i++)
        {
            int j = i + 8 * (num - 1);
            if (RWIButtonBoolDic[j] == 1)
            {
                // LightFXGrp holds one light per slot (0–7), shared by all four groups, so each
                // call re-decides every light from the new group's flags.
                LightFXGrp[j % 8].SetActive(true);
                LightFXGrp[j % 8].GetComponent<LightFXController>().isLightFXPlay = true;
            }
            else
            {
                LightFXGrp[j % 8].GetComponent<LightFXController>().isLightFXPlay = false;
                LightFXGrp[j % 8].SetActive(false);
            }
        }
    }
    void ButtonPosChange(int num)
    {
        // The selected button moves to x 65, with the marker at x 270 and 15 units lower; the
        // other buttons go back to x 0. All keep their own y.
        for (int i = 0; i < ElementPartsBtnGrp.Length; i++)
        {
            if (i == num)
            {
                float yinit = ElementPartsBtnGrp[i].transform.localPosition.y;
                ElementPartsBtnGrp[i].transform.localPosition = new Vector3(65, yinit, 0);
                BtnSignObj.transform.localPosition = new Vector3(270, yinit - 15, 0);
            }
            else
            {
                float yinit = ElementPartsBtnGrp[i].transform.localPosition.y;
                ElementPartsBtnGrp[i].transform.localPosition = new Vector3(0, yinit, 0);
            }
        }
    }
    public void OnButtonClick(string ButtonName)
    {
        // The four group names map SW, AC, LA and TT to groups 1–4, matching the key prefixes read
        // in UIInitialize; any other name does nothing.
        if (!isUIUnable)
        {
            switch (ButtonName)
            {
                case "btnBack":
                    SoundManager.GetInstance().Play("button", false);
                    MainAppManager.GetInstanse().LoadSceneAssetBundle("tuse_MainMenuScene_v002");
                    break;
                case "btnSW":
                    SoundManager.GetInstance().Play("button", false);
                    ElementPartsChange(1);
                    break;
                case "btnAC":
                    SoundManager.GetInstance().Play("button", false);
                    ElementPartsChange(2);
                    break;
                case "btnLA":
                    SoundManager.GetInstance().Play("button", false);
                    ElementPartsChange(3);
                    break;
                case "btnTT":
                    SoundManager.GetInstance().Play("button", false);
                    ElementPartsChange(4);
                    break;
                default:
                    break;
            }
        }
    }
}
