/*
 * Acts as the scene root of the parents' centre. Awake publishes itself as instance, records
 * screenW, and sets a ChildTimeLock flag that stays on until OnDestroy clears it. Start brings in
 * the main menu and unlock panels and sends the others out. ExitParentsCenter picks the next scene
 * bundle from ChildTimeLock.timeIsUp.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneParentsCenter : MonoBehaviour {
    internal const string SAVE_NAME = "name";
    internal const string SAVE_BIRTHDAY_YEAR = "year";
    internal const string SAVE_BIRTHDAY_MONTH = "month";
    internal const string SAVE_BIRTHDAY_DAY = "day";
    internal const string SAVE_SEX = "sex";

    public PanelMainMenu panelMainMenu;
    public PanelLogin panelLogin;
    public PanelBabyInfo panelBabyInfo;
    public PanelSetRest panelSetRest;
    public PanelHelp panelHelp;
    public PanelAbout panelAbout;
    public PanelUnlock panelUnlock;
    public PanelFeedback panelFeedback;

    public AudioClip btnSound;


    internal static SceneParentsCenter instance;
    internal static float screenW;
    private void Awake()
    {
        instance = this;
        var canvasScaler = FindObjectOfType<CanvasScaler>();
        // Gives the canvas width matching the reference height. A reference height of 750 on a
        // 1920x1080 screen gives 750 * 1920 / 1080 ≈ 1333. The float is multiplied first, so there
        // is no integer division. A CanvasScaler must exist in the scene, and PanelSetRest starts
        // its slide at this x.
        screenW = canvasScaler.referenceResolution.y * Screen.width / Screen.height;
        ChildTimeLock.currSceneIsParentscenterOrLock = true;
    }
    private void OnDestroy()
    {
        ChildTimeLock.currSceneIsParentscenterOrLock = false;
    }
    // Use this for initialization
    void Start () {
        panelMainMenu.In();
        panelLogin.Out();
        panelBabyInfo.Out();
        panelSetRest.Out();
        panelHelp.Out();
        panelAbout.Out();
        panelFeedback.Out();

        panelUnlock.In();
	}

    internal static void ExitParentsCenter()
    {
        if (ChildTimeLock.timeIsUp)
        {
            MainAppManager.GetInstanse().LoadSceneAssetBundle("baike_Lock");
        }
        else
            MainAppManager.GetInstanse().LoadSceneAssetBundle("baike_MainMenu");
    } 
    
}
