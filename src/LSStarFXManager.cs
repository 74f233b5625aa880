using UnityEngine;
using UnityEngine.UI;

// Class :LSStarFXManager(1:Single)

public class LSStarFXManager : MonoBehaviour {

    public GameObject LSStarFX; 
    public GameObject LSStarFXii; 
    public GameObject DelegateObj;
    public Sprite[]   StarSprite;

    private int SFXCreateSpeed;
    private int LSSFXID;
    private int fsN;
    // Class 01:starFX GameObject Singleton 實例建構
    private static LSStarFXManager instance;
    public static LSStarFXManager GetInstance()
    {
        if (!instance)
        {
            instance = (LSStarFXManager)FindObjectOfType(typeof(LSStarFXManager));
        }
        return instance;
    }


    // Use this for initialization
    void Start()
    {
        SFXCreateSpeed = 0;
        LSSFXID = 0;
        fsN = 0;
    }

    // Update is called once per frame
    void Update()
    {

        SFXCreateSpeed++;

        //-----------------------------------------
        if(SFXCreateSpeed%36==35)
        {
        LSSFXID++;

        // GSy is both the start height and the wander anchor; GSs is both the scale and the speed
        // factor, so bigger stars move faster.
        float GSy =Random.Range(-380f,380f);
        float GSs =Random.Range(0.5f, 1.5f);
        GameObject LSstar = Instantiate(LSStarFX) as GameObject;
        LSstar.SetActive(true);
        LSstar.name = "LSStarFX" + LSSFXID; 


        // Values 5, 10 and 15 match no branch and keep the previous fsN, so sprite odds are not
        // equal; fsN stays within 0..3, so StarSprite needs at least 4 entries.
        int fsNN =(int) Random.Range(0f, 20f);
        if(fsNN<5)
        {
        fsN=0;
        }else if (fsNN>5 && fsNN<10)
        {
        fsN=1;
        }else if (fsNN>10 && fsNN<15)
        {
        fsN=2;
        }else if (fsNN>15 && fsNN<20)
        {
        fsN=3;
        }

        LSstar.GetComponent<Image>().sprite=StarSprite[fsN];

        LSstar.transform.parent = DelegateObj.transform;
        // Starts at x -1000, the same left edge LSFXSetStart uses.
        LSstar.transform.localPosition = new Vector3(-1000, GSy, 0);
        LSstar.transform.localScale = new Vector3(GSs, GSs, GSs);



             LSstar.GetComponent<LSStarFXController>().LSFXSetStart(GSy,GSs,LSStarFXii);//將發光點位置data傳送到Child

        }

}


}
