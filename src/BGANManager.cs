/*
 * Spawns background clouds while isBGANPlay is true. Update counts frames and, at a random
 * interval, clones cloudObj into UIBGPanel at x=1200 with a random height, scale and facing. It
 * then calls the clone's SetInitialize, so the clone moves and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;


//Class: BGANManager

public class BGANManager : MonoBehaviour
{

    public bool isBGANPlay;
    public GameObject UIBGPanel;
    public GameObject cloudObj;

    private int CreateSpeedNum;
    private int CreateSpeedRnd=200;

    // Class 01:cloud GameObject Singleton 實例建構
    private static BGANManager instance;
    public static BGANManager GetInstance()
    {
        if (!instance)
        {
            instance = (BGANManager)FindObjectOfType(typeof(BGANManager));
            if (!instance)
            {
                Debug.LogError("Need one active Class script on a GameObject", instance);
            }
        }
        return instance;
    }


    void Start()
    {
        isBGANPlay = true;//背景動畫切換旗標
    }

    void Update()
    {
        if (isBGANPlay == true)//當背景動畫準備...
        {
            CreateSpeedNum++;


            // Timing is counted in frames, not seconds. CreateSpeedNum resets to 0 at each spawn,
            // so this fires when the counter reaches CreateSpeedRnd-1: first on frame 199, then
            // every 159 to 298 frames, because int Range(160, 300) excludes 300.
            if(CreateSpeedNum%CreateSpeedRnd==(CreateSpeedRnd-1))
            {
            CreateSpeedNum=0;
            CreateSpeedRnd=UnityEngine.Random.Range(160, 300);

            GameObject cloud_i = (GameObject)Instantiate(cloudObj);
            cloud_i.SetActive(true);

            cloud_i.transform.parent=UIBGPanel.transform;
            cloud_i.transform.localPosition=new Vector3(1200,UnityEngine.Random.Range(130f, 450f),0);

            float sScale= UnityEngine.Random.Range(0.5f, 1.0f);
            float sRandom= UnityEngine.Random.Range(0f, 2f);
            // About half the clouds get a negative X scale, which mirrors them horizontally.
            if(sRandom>1)
            {
              cloud_i.transform.localScale=new Vector3(sScale,sScale, sScale);
            }else
            {
              cloud_i.transform.localScale=new Vector3(-1*sScale,sScale, sScale);
            }

        cloud_i.GetComponent<CloudMoveController>().SetInitialize();
            }

        }
    }

}
