/*
 * Shows or hides up to eight scene models according to flags saved in PlayerPrefs for the current
 * scene, and in scene 4 also starts the car, train and ship managers. GetInstance finds the
 * component in the scene on first use and caches it, returning null if there is none. Awake reads
 * the scene number once from PSceneManager. ReGetMessage then plays the first sound, rebuilds the
 * key-to-flag dictionary from PlayerPrefs and calls showMod to apply it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BigSceneShowModManager : MonoBehaviour
{
    /// <summary>
    /// Maps model numbers 1 to 8 to their saved flags; a flag of exactly 1 means the model is
    /// shown.
    /// </summary>
    private Dictionary<int, int> BigSceneModMessageDic = new Dictionary<int, int>();
    int sceneNum;
    public AudioSource[] BigSceneSoundsGrp;
    public GameObject[] BigSceneModGrp;
    private static BigSceneShowModManager instance;
    public static BigSceneShowModManager GetInstance()
    {
        if (!instance)
        {
            instance = (BigSceneShowModManager)FindObjectOfType(typeof(BigSceneShowModManager));
            if (!instance)
            {
                return null;
            }
        }
        return instance;
    }
    private void Awake()
    {
        // Read only here, so a later change to PSceneManager.sceneNum is not seen by ReGetMessage.
        sceneNum = PSceneManager.GetInstance().sceneNum;
    }

    public void ReGetMessage()
    {
        if (BigSceneSoundsGrp[0] != null)
        {
            BigSceneSoundsGrp[0].Play();
        }
        // Add throws on an existing key, so without this Clear a second ReGetMessage call would
        // fail.
        BigSceneModMessageDic.Clear();
        // Scenes 1 to 4 each read keys with their own prefix followed by 1 to 8;
        // PlayerPrefs.GetInt returns 0 for a key never saved, which hides that model. Any other
        // sceneNum leaves the dictionary empty, and showMod then changes nothing.
        if (sceneNum == 1)
        {
            BigSceneModMessageDic.Add(1, PlayerPrefs.GetInt("btnSWPic1"));
            BigSceneModMessageDic.Add(2, PlayerPrefs.GetInt("btnSWPic2"));
            BigSceneModMessageDic.Add(3, PlayerPrefs.GetInt("btnSWPic3"));
            BigSceneModMessageDic.Add(4, PlayerPrefs.GetInt("btnSWPic4"));
            BigSceneModMessageDic.Add(5, PlayerPrefs.GetInt("btnSWPic5"));
            BigSceneModMessageDic.Add(6, PlayerPrefs.GetInt("btnSWPic6"));
            BigSceneModMessageDic.Add(7, PlayerPrefs.GetInt("btnSWPic7"));
            BigSceneModMessageDic.Add(8, PlayerPrefs.GetInt("btnSWPic8"));

        }
        else if (sceneNum == 2)
        {
            BigSceneModMessageDic.Add(1, PlayerPrefs.GetInt("btnLAPic1"));
            BigSceneModMessageDic.Add(2, PlayerPrefs.GetInt("btnLAPic2"));
            BigSceneModMessageDic.Add(3, PlayerPrefs.GetInt("btnLAPic3"));
            BigSceneModMessageDic.Add(4, PlayerPrefs.GetInt("btnLAPic4"));
            BigSceneModMessageDic.Add(5, PlayerPrefs.GetInt("btnLAPic5"));
            BigSceneModMessageDic.Add(6, PlayerPrefs.GetInt("btnLAPic6"));
            BigSceneModMessageDic.Add(7, PlayerPrefs.GetInt("btnLAPic7"));
            BigSceneModMessageDic.Add(8, PlayerPrefs.GetInt("btnLAPic8"));

        }
        else if (sceneNum == 3)
        {
            BigSceneModMessageDic.Add(1, PlayerPrefs.GetInt("btnACPic1"));
            BigSceneModMessageDic.Add(2, PlayerPrefs.GetInt("btnACPic2"));
            BigSceneModMessageDic.Add(3, PlayerPrefs.GetInt("btnACPic3"));
            BigSceneModMessageDic.Add(4, PlayerPrefs.GetInt("btnACPic4"));
            BigSceneModMessageDic.Add(5, PlayerPrefs.GetInt("btnACPic5"));
            BigSceneModMessageDic.Add(6, PlayerPrefs.GetInt("btnACPic6"));
            BigSceneModMessageDic.Add(7, PlayerPrefs.GetInt("btnACPic7"));
            BigSceneModMessageDic.Add(8, PlayerPrefs.GetInt("btnACPic8"));

        }
        else if (sceneNum == 4)
        {
            BigSceneModMessageDic.Add(1, PlayerPrefs.GetInt("btnTTPic1"));
            BigSceneModMessageDic.Add(2, PlayerPrefs.GetInt("btnTTPic2"));
            BigSceneModMessageDic.Add(3, PlayerPrefs.GetInt("btnTTPic3"));
            BigSceneModMessageDic.Add(4, PlayerPrefs.GetInt("btnTTPic4"));
            BigSceneModMessageDic.Add(5, PlayerPrefs.GetInt("btnTTPic5"));
            BigSceneModMessageDic.Add(6, PlayerPrefs.GetInt("btnTTPic6"));
            BigSceneModMessageDic.Add(7, PlayerPrefs.GetInt("btnTTPic7"));
            BigSceneModMessageDic.Add(8, PlayerPrefs.GetInt("btnTTPic8"));

            // Road cars are added whenever that manager exists, whatever the flags; the train and
            // ship start only when models 6 and 8 are flagged.
            if (RndCreateTTManager.GetInstance() != null)
            {
                RndCreateTTManager.GetInstance().RoadCarAdd();
            }
            if (RndCreatTrainManager.GetInstance() != null&&BigSceneModMessageDic[6]==1)
            {
                RndCreatTrainManager.GetInstance().SetTrainPlay();
            }
            if (RndCteateShipManager.GetInstance() != null&&BigSceneModMessageDic[8]==1)
            {
                RndCteateShipManager.GetInstance().SetShipPlay();
            }
        }
        showMod();

    }
    void showMod()
    {
        // Key k drives BigSceneModGrp[k - 1], so btnTTPic6 = 1 activates element 5; any other
        // value, including 0 or 2, deactivates it.
        foreach (int key in BigSceneModMessageDic.Keys)
        {
            if (BigSceneModMessageDic[key] == 1)
            {
                BigSceneModGrp[key - 1].SetActive(true);
            }
            else
            {
                BigSceneModGrp[key - 1].SetActive(false);
            }
        }
    }
    public void SoundsClose()
    {
        // Stops only the first sound, and only if it is playing.
        if (BigSceneSoundsGrp[0].isPlaying)
        {
            BigSceneSoundsGrp[0].Stop();
        }
    }
    void Update()
    {

    }
}
