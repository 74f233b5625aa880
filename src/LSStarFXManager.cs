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
    private int spriteIndex;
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
        spriteIndex = 0;
    }

    // Update is called once per frame
    void Update()
    {

        SFXCreateSpeed++;

        //-----------------------------------------
        if(SFXCreateSpeed%36==35)
        {
        LSSFXID++;

        // starY is both the start height and the wander anchor; starScale is both the scale and the
        // speed factor, so bigger stars move faster.
        float starY =Random.Range(-380f,380f);
        float starScale =Random.Range(0.5f, 1.5f);
        GameObject LSstar = Instantiate(LSStarFX) as GameObject;
        LSstar.SetActive(true);
        LSstar.name = "LSStarFX" + LSSFXID; 


        // Values 5, 10 and 15 match no branch and keep the previous spriteIndex, so sprite odds are
        // not equal; spriteIndex stays within 0..3, so StarSprite needs at least 4 entries.
        int spriteRoll =(int) Random.Range(0f, 20f);
        if(spriteRoll<5)
        {
        spriteIndex=0;
        }else if (spriteRoll>5 && spriteRoll<10)
        {
        spriteIndex=1;
        }else if (spriteRoll>10 && spriteRoll<15)
        {
        spriteIndex=2;
        }else if (spriteRoll>15 && spriteRoll<20)
        {
        spriteIndex=3;
        }

        LSstar.GetComponent<Image>().sprite=StarSprite[spriteIndex];

        LSstar.transform.parent = DelegateObj.transform;
        // Starts at x -1000, the same left edge LSFXSetStart uses.
        LSstar.transform.localPosition = new Vector3(-1000, starY, 0);
        LSstar.transform.localScale = new Vector3(starScale, starScale, starScale);



             LSstar.GetComponent<LSStarFXController>().LSFXSetStart(starY,starScale,LSStarFXii);//將發光點位置data傳送到Child

        }

}


}
