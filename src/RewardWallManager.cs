/*
 * Holds the 32 key names for the reward pictures and a scene singleton found on demand. The
 * strings equal the literals NRWUIManager reads with PlayerPrefs.GetInt: four groups (SW, AC, LA,
 * TT) of eight. Saving 1 under one of these keys shows that picture as unlocked on the wall. Awake
 * calls UIInitialize, which has no statements.
 */
using UnityEngine;

public class RewardWallManager : MonoBehaviour
{
    #region 介入RewardWallManager
    private static RewardWallManager instance;
    /// <summary>
    /// The first call searches the scene with FindObjectOfType and caches the result. A destroyed
    /// Unity object tests false, so the search runs again after the cached one is gone; returns
    /// null when no RewardWallManager exists.
    /// </summary>
    public static RewardWallManager GetInstance()
    {
        if (!instance)
        {
            instance = (RewardWallManager)FindObjectOfType(typeof(RewardWallManager));

            if (!instance)
            {
            }
        }
        return instance;
    }
    #endregion

    /// <summary>
    /// NRWUIManager relies on this order: SW1–8 are slots 0–7, AC slots 8–15, LA slots 16–23 and TT
    /// slots 24–31.
    /// </summary>
    internal const string TC_btnSWPic1_RECORD = "btnSWPic1";
    internal const string TC_btnSWPic2_RECORD = "btnSWPic2";
    internal const string TC_btnSWPic3_RECORD = "btnSWPic3";
    internal const string TC_btnSWPic4_RECORD = "btnSWPic4";
    internal const string TC_btnSWPic5_RECORD = "btnSWPic5";
    internal const string TC_btnSWPic6_RECORD = "btnSWPic6";
    internal const string TC_btnSWPic7_RECORD = "btnSWPic7";
    internal const string TC_btnSWPic8_RECORD = "btnSWPic8";
    internal const string TC_btnACPic1_RECORD = "btnACPic1";
    internal const string TC_btnACPic2_RECORD = "btnACPic2";
    internal const string TC_btnACPic3_RECORD = "btnACPic3";
    internal const string TC_btnACPic4_RECORD = "btnACPic4";
    internal const string TC_btnACPic5_RECORD = "btnACPic5";
    internal const string TC_btnACPic6_RECORD = "btnACPic6";
    internal const string TC_btnACPic7_RECORD = "btnACPic7";
    internal const string TC_btnACPic8_RECORD = "btnACPic8";
    internal const string TC_btnLAPic1_RECORD = "btnLAPic1";
    internal const string TC_btnLAPic2_RECORD = "btnLAPic2";
    internal const string TC_btnLAPic3_RECORD = "btnLAPic3";
    internal const string TC_btnLAPic4_RECORD = "btnLAPic4";
    internal const string TC_btnLAPic5_RECORD = "btnLAPic5";
    internal const string TC_btnLAPic6_RECORD = "btnLAPic6";
    internal const string TC_btnLAPic7_RECORD = "btnLAPic7";
    internal const string TC_btnLAPic8_RECORD = "btnLAPic8";
    internal const string TC_btnTTPic1_RECORD = "btnTTPic1";
    internal const string TC_btnTTPic2_RECORD = "btnTTPic2";
    internal const string TC_btnTTPic3_RECORD = "btnTTPic3";
    internal const string TC_btnTTPic4_RECORD = "btnTTPic4";
    internal const string TC_btnTTPic5_RECORD = "btnTTPic5";
    internal const string TC_btnTTPic6_RECORD = "btnTTPic6";
    internal const string TC_btnTTPic7_RECORD = "btnTTPic7";
    internal const string TC_btnTTPic8_RECORD = "btnTTPic8";

    void Awake()
    {
        UIInitialize();
    }

    void UIInitialize()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }
}
