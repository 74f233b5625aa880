/*
 * Handles animation side effects for a prop object: audio clips, one props group with a legacy
 * Animation clip, a return to idle, and three particle streams at fixed rates, each with its own
 * Play and Stop pair. Start derives the object name and the Animator parameter name by removing
 * "_AN", and must run before CharAnSetIdle or CheckIsTrackCard. While a stream's flag is set,
 * Update clones that stream's template array under FXCopyGrp. ASFXCreate and ASFX2Create clone
 * only the first element of the two start arrays, once per call.
 */
using UnityEngine;

public class AnEventPropsController : MonoBehaviour {
    string PropsAnName = "PropsAnStart";
    public GameObject PropsGrp;
    bool isTrackCard;
    bool isFirstAnFinish;
    string ObjName;
    Animator anim;
    string AnInt;
    public GameObject[] FXGrp;
    public GameObject FXCopyGrp;
    int An1FXFrameCount;
    bool isAn1FXPlay;
    public GameObject[] ASFXGrp;
    int AnStartFXFrameCount;
    bool isAnStartFXPlay;
    public GameObject[] ASFX2Grp;
    int AnStartFX2FrameCount;
    bool isAnStartFX2Play;
    public AudioSource[] AudioSourceGrp;
	// Use this for initialization
	void Start () {
        anim = gameObject.GetComponent<Animator>();
        ObjName = gameObject.name.Replace("_AN", string.Empty);
        AnInt = ObjName + "AnInt";
	}
    public void AnAudioSourcePlay(int num)//动画播放声音
    {
        // Sound is skipped while PSUIManager reports share state; num must index into
        // AudioSourceGrp.
        if (!PSUIManager.GetInstance().isShareState)
        {
            AudioSourceGrp[num].Play();
        }
    }
    public void PropsShow()
    {
        PropsGrp.SetActive(true);
        PSUIManager.GetInstance().ReadSecondName();
        PropsGrp.animation.Play(PropsAnName);
    }
    public void PropsHide()
    {
        // StartAnSetBool(true) is sent before the props are hidden, and the idle reset comes last.
        PSceneManager.GetInstance().StartAnSetBool(true);
        PropsGrp.animation.Stop(PropsAnName);
        PropsGrp.SetActive(false);
        CharAnSetIdle();

    }
    public void CharAnSetIdle()
    {
        PSceneManager.GetInstance().ScalePObjOffsetObj(0.75f);
        anim.SetInteger(AnInt, 0);
        // Setting this flag satisfies one of the two conditions CheckIsTrackCard checks before
        // jumping to the idle state.
        ProtagonistMoveManager.GetInstance().isFirstAnFinish = true;
        ProtagonistMoveManager.GetInstance().CharState(0);
    }
    public void CheckIsTrackCard()
    {
        isTrackCard = PSceneManager.GetInstance().isTrackCard;
        isFirstAnFinish = ProtagonistMoveManager.GetInstance().isFirstAnFinish;
        // The idle state is played only without a track card and after the first animation has
        // finished.
        if (!isTrackCard && isFirstAnFinish)
        {
            anim.Play(ObjName + "Idle");
        }
    }
	
	// Update is called once per frame
	void Update () {
        //特效随动画播放的
        if (isAn1FXPlay)
        {
            An1FXFrameCount++;
            // Matches on counts 1, 4, 7 and so on, so copies spawn every third frame; the counter
            // keeps its value across stop and restart.
            if (An1FXFrameCount % 3 == 1)//调整特效播放速度
            {
                for (int i = 0; i < FXGrp.Length; i++)
                {
                    GameObject FX = Instantiate(FXGrp[i]) as GameObject;
                    FX.SetActive(true);
                    // Only the template position is copied here; rotation is not set, unlike the
                    // ASFX2Grp copies below.
                    FX.transform.position = FXGrp[i].transform.position;
                    FX.transform.parent = FXCopyGrp.transform;
                }
            }
        }
        if (isAnStartFXPlay)
        {
            AnStartFXFrameCount++;
            // Matches on odd counts, so copies spawn every other frame.
            if (AnStartFXFrameCount % 2 == 1)//调整特效播放速度
            {
                for (int i = 0; i < ASFXGrp.Length; i++)
                {
                    GameObject FX = Instantiate(ASFXGrp[i]) as GameObject;
                    FX.SetActive(true);
                    FX.transform.position = ASFXGrp[i].transform.position;
                    FX.transform.parent = FXCopyGrp.transform;
                }
            }
        }
        if (isAnStartFX2Play)
        {
            AnStartFX2FrameCount++;
            if (AnStartFX2FrameCount % 2 == 1)
            {
                for (int i = 0; i < ASFX2Grp.Length; i++)
                {
                    GameObject FX = Instantiate(ASFX2Grp[i]) as GameObject;
                    FX.SetActive(true);
                    FX.transform.position = ASFX2Grp[i].transform.position;
                    FX.transform.rotation = ASFX2Grp[i].transform.rotation;
                    FX.transform.parent = FXCopyGrp.transform;
                }
            }
        }
	}
    //以下是一次性特效
    public void ASFXCreate()
    {
        // Uses element 0 of the same array the continuous start stream clones, this time copying
        // rotation too; the array must not be empty.
        GameObject FX = Instantiate(ASFXGrp[0]) as GameObject;
        FX.SetActive(true);
        FX.transform.position = ASFXGrp[0].transform.position;
        FX.transform.rotation = ASFXGrp[0].transform.rotation;
        FX.transform.parent = FXCopyGrp.transform;
    }
    public void ASFX2Create()
    {
        GameObject FX = Instantiate(ASFX2Grp[0]) as GameObject;
        FX.SetActive(true);
        FX.transform.position = ASFX2Grp[0].transform.position;
        FX.transform.rotation = ASFX2Grp[0].transform.rotation;
        FX.transform.parent = FXCopyGrp.transform;
    }
    //以下控制特效播放
    public void An1FXPlay()
    {
        isAn1FXPlay = true;
        // The sound plays once when the stream starts, not once per spawned copy.
        SoundManager.GetInstance().Play("PSFX", false);//这里调用特效声音
    }
    public void An1FXStop()
    {
        isAn1FXPlay = false;
    }
    public void AnStartFXPlay()
    {
        isAnStartFXPlay = true;
    }
    public void AnStartFXStop()
    {
        isAnStartFXPlay = false;
    }
    public void AnStartFX2Play()
    {
        isAnStartFX2Play = true;
    }
    public void AnStartFX2Stop()
    {
        isAnStartFX2Play = false;
    }
}
