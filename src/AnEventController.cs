/*
 * Drives a character's animation side effects: audio clips, two prop groups with legacy Animation
 * clips, a return to idle, and three streams of particle copies. Start derives the object name by
 * removing "_AN" and builds the Animator integer parameter name from it, so Start must run before
 * CharAnSetIdle or CheckIsTrackCard. AnFXPlay and AnFXStop switch each stream, and while a stream
 * is on, Update clones its templates every few frames under FXCopyGrp; AnFXOnceCreate clones one
 * template once. The idle handling writes shared state in PSceneManager and
 * ProtagonistMoveManager.
 */
using UnityEngine;

public class AnEventController : MonoBehaviour
{
    string An1PropsAnName="PropsAn1";
    string PropsAnName = "PropsAnStart";
    public GameObject PropsGrp;
    public GameObject An1PropsGrp;
    public GameObject FXCopyGrp;
    bool isTrackCard;
    bool isFirstAnFinish;
    string ObjName;
    Animator anim;
    string AnInt;
    public GameObject[] AnFX1Grp;
    public int CreateSpeed1=3;
    int AnFX1FrameCount;
    bool isAnFX1Play;
    public GameObject[] AnFX2Grp;
    public int CreateSpeed2=2;
    int AnFX2FrameCount;
    bool isAnFX2Play;
    public GameObject[] AnFX3Grp;
    public int CreateSpeed3 = 2;
    int AnFX3FrameCount;
    bool isAnFX3Play;
    public GameObject[] OnePlayFXGrp;
    public AudioSource[] AudioSourceGrp;
	// Use this for initialization
	void Start ()
    {
        anim = gameObject.GetComponent<Animator>();
        // For a GameObject named "shark_AN" this gives "shark", so the parameter is "sharkAnInt"
        // and the idle state is "sharkIdle".
        ObjName = gameObject.name.Replace("_AN",string.Empty);
        AnInt = ObjName + "AnInt";

	}

    public void AnAudioSourcePlay(int num)//动画播放声音
    {
        // Sound is skipped while PSUIManager reports share state; num must be a valid index into
        // AudioSourceGrp.
        if (!PSUIManager.GetInstance().isShareState)
        {
            AudioSourceGrp[num].Play();
        }
    }
    public void An1PropsShow()
    {
        An1PropsGrp.SetActive(true);
        An1PropsGrp.animation.Play(An1PropsAnName);
    }
    public void An1PropsHide()
    {
        An1PropsGrp.animation.Stop(An1PropsAnName);
        An1PropsGrp.SetActive(false);
    }
    public void PropsShow()
    {
        PropsGrp.SetActive(true);
        // ReadSecondName runs after the group is activated and before its clip starts.
        PSUIManager.GetInstance().ReadSecondName();
        PropsGrp.animation.Play(PropsAnName);
    }
    public void PropsHide()
    {
        // PSceneManager is told through StartAnSetBool(true) before the props are hidden, and the
        // character is then returned to idle.
        PSceneManager.GetInstance().StartAnSetBool(true);
        PropsGrp.animation.Stop(PropsAnName);
        PropsGrp.SetActive(false);
        CharAnSetIdle();
        
    }
    /// <summary>
    /// Resets the Animator integer to 0 and marks the first animation finished, which is one of the
    /// two conditions CheckIsTrackCard tests; 0.75 is the same scale value CharController.AnChange
    /// passes.
    /// </summary>
    public void CharAnSetIdle()
    {
        PSceneManager.GetInstance().ScalePObjOffsetObj(0.75f);
        anim.SetInteger(AnInt, 0);
		ProtagonistMoveManager.GetInstance().isFirstAnFinish=true;
        ProtagonistMoveManager.GetInstance().CharState(0);
    }
    public void CheckIsTrackCard()
    {
        isTrackCard = PSceneManager.GetInstance().isTrackCard;
		isFirstAnFinish = ProtagonistMoveManager.GetInstance ().isFirstAnFinish;
        // Jumps straight to the "<name>Idle" state only when no track card is reported and the
        // first animation is finished; otherwise the Animator is left as it is.
        if (!isTrackCard && isFirstAnFinish)
        {
            anim.Play(ObjName + "Idle");
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	    //特效随动画播放的
        if (isAnFX1Play)
        {
            AnFX1FrameCount++;
            // With CreateSpeed1 = 3 the count matches on 1, 4, 7, and so on, so copies spawn every
            // third frame starting on the first; AnFXStop does not reset the count, so a restarted
            // stream keeps its old phase.
            if (AnFX1FrameCount % CreateSpeed1 == 1)
            {
               for (int i = 0; i < AnFX1Grp.Length;i++ )
               {
                   // Each template is cloned, activated, given the template's world position and
                   // rotation, and parented under FXCopyGrp; the copies are not removed here.
                   GameObject FX=Instantiate(AnFX1Grp[i]) as GameObject;
                   FX.SetActive(true);
                   FX.transform.position=AnFX1Grp[i].transform.position;
                   FX.transform.rotation = AnFX1Grp[i].transform.rotation;
                   FX.transform.parent = FXCopyGrp.transform;
               }
            }
        }
        if (isAnFX2Play)
        {
            AnFX2FrameCount++; 
            // With CreateSpeed2 = 2 this matches on odd counts, so copies spawn every other frame.
            if (AnFX2FrameCount % CreateSpeed2 == 1)
            {
                for (int i = 0; i < AnFX2Grp.Length; i++)
                {
                    GameObject FX = Instantiate(AnFX2Grp[i]) as GameObject;
                    FX.SetActive(true);
                    FX.transform.position = AnFX2Grp[i].transform.position;
                    FX.transform.rotation = AnFX2Grp[i].transform.rotation;
                    FX.transform.parent = FXCopyGrp.transform;
                }
            }
        }
        if (isAnFX3Play)
        {
            AnFX3FrameCount++;
            if (AnFX3FrameCount % CreateSpeed3 == 1)
            {
                for (int i = 0; i < AnFX3Grp.Length; i++)
                {
                    GameObject FX = Instantiate(AnFX3Grp[i]) as GameObject;
                    FX.SetActive(true);
                    FX.transform.position = AnFX3Grp[i].transform.position;
                    FX.transform.rotation = AnFX3Grp[i].transform.rotation;
                    FX.transform.parent = FXCopyGrp.transform;
                }
            }
        }
	}
    public void AnFXOnceCreate(int num)//一次性播放特效
    {
        // OnePlayFXGrp[num] is cloned once in the same way as the stream copies; num must be a
        // valid index.
        GameObject FX = Instantiate(OnePlayFXGrp[num]) as GameObject;
        FX.SetActive(true);
        FX.transform.position = OnePlayFXGrp[num].transform.position;
        FX.transform.rotation = OnePlayFXGrp[num].transform.rotation;
        FX.transform.parent = FXCopyGrp.transform;
    }
    public void AnFXPlay(int num)
    {
        // Numbers other than 1, 2 or 3 are ignored; only stream 1 plays the "PSFX" sound, once per
        // call rather than once per spawn.
        if (num == 1)
        {
            isAnFX1Play = true;
            SoundManager.GetInstance().Play("PSFX", false);//这里调用特效声音
        }
        else if (num == 2)
        {
            isAnFX2Play = true;
        }
        else if (num == 3)
        {
            isAnFX3Play = true;
        }
    }
    public void AnFXStop(int num)
    {
        if (num == 1)
        {
            isAnFX1Play = false;
        }
        else if (num == 2)
        {
            isAnFX2Play = false;
        }
        else if (num == 3)
        {
            isAnFX3Play = false;
        }
    }
}
