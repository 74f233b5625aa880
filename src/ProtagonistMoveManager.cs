/*
 * Moves the character across the floor in response to taps. OnFingerDown either starts animation 1
 * for a tap on a body object or schedules ReSetMoveMessage 0.2 s later for any other object. That
 * method turns ProtagonistMRObj toward the tapped object and sets an aim point. Update then steps
 * toward the aim while both isPMRMove and isTrackingCard hold. The flags set in CharState keep
 * taps from interrupting animations, and PSceneManager hears when a walk starts and ends through
 * StartAnSetBool and ProtagonistAnChange.
 */
using System.Linq.Expressions;
using UnityEngine;
using System.Collections.Generic;


public class ProtagonistMoveManager : MonoBehaviour {
    
    public GameObject ProtagonistMRObj;

    public GameObject rotaObj;
    
    private bool isTrackingCard;
    private bool isPMRMove;    
    /// <summary>
    /// Must be true for a scheduled move to start walking; it is set from outside.
    /// </summary>
    public bool isFirstAnFinish;
    /// <summary>
    /// Set by CancelInvokeToMove; when true, the next ReSetMoveMessage only turns the character and
    /// then clears the flag.
    /// </summary>
    public bool isClickBtn;


    /// <summary>
    /// Names of objects counted as the character's body; keys equal values and only ContainsValue
    /// is read.
    /// </summary>
    private Dictionary<string, string> PNameDic = new Dictionary<string, string>();

    private float PMRRy;
    private Vector3 PMR_aimPos;
    /// <summary>
    /// Factor from the tapped object's local position to the walker's local position.
    /// </summary>
    private float FloorPointGrpScaleRate;
    private Transform eSelectionTransform;
    private Vector3 eSelectionLocalPosition;

    /// <summary>
    /// While true, taps on the body don't start animation 1.
    /// </summary>
    public bool isPSShare;
    private float runSpeed = 1;
    private bool isAnStartPlay;
    private bool isAn1Play;
    
    //单例
    private static ProtagonistMoveManager instance;
    public static ProtagonistMoveManager GetInstance()
    {
        if (!instance)
        {
            instance = (ProtagonistMoveManager)FindObjectOfType(typeof(ProtagonistMoveManager));

            if (!instance)
            {
            }
        }
        
        return instance;
    }

	// Use this for initialization
	void Awake () {
	    Initialize();
        PMRInitialize();
	}
	private void Initialize()
	{
        isPSShare = false;
        FloorPointGrpScaleRate = 10f;
        isClickBtn = false;
        isTrackingCard = false;
        isPMRMove = false;
        isAnStartPlay = false;
        isAn1Play = false;
        PNameDic.Add("sharkbody","sharkbody");
        PNameDic.Add("seaturtlebody","seaturtlebody");
        PNameDic.Add("clownfishbody","clownfishbody");
        PNameDic.Add("dolphinbody","dolphinbody");
        PNameDic.Add("hippocampusbody","hippocampusbody");
        PNameDic.Add("mantaraysbody","mantaraysbody");
        PNameDic.Add("octopusbody","octopusbody");
        PNameDic.Add("whalebody","whalebody");


        PNameDic.Add("elephantbody","elephantbody");
        PNameDic.Add("catbody","catbody");
        PNameDic.Add("cowbody","cowbody");
        PNameDic.Add("roosterbody","roosterbody");
        PNameDic.Add("dogbody", "dogbody");
        PNameDic.Add("tigerbody","tigerbody");
        PNameDic.Add("camelbody","camelbody");
        PNameDic.Add("lionbody","lionbody");

        PNameDic.Add("tyrannosaurusbody","tyrannosaurusbody");
        PNameDic.Add("triceratopsbody","triceratopsbody");
        PNameDic.Add("stegosaurusbody","stegosaurusbody");
        PNameDic.Add("ankylosaurbody","ankylosaurbody");
        PNameDic.Add("hadrosaursbody","hadrosaursbody");
        PNameDic.Add("spinosaurusbody","spinosaurusbody");
        PNameDic.Add("pterosaurbody","pterosaurbody");
        PNameDic.Add("brontosaurusbody","brontosaurusbody");

        PNameDic.Add("policecarbody","policecarbody");
        PNameDic.Add("ambulancebody","ambulancebody");
        PNameDic.Add("firetruckbody","firetruckbody");
        PNameDic.Add("airplanebody","airplanebody");
        PNameDic.Add("tankbody" ,"tankbody");
        PNameDic.Add("trainbody"   ,"trainbody");
        PNameDic.Add("hotairballoonbody", "hotairballoonbody");
        PNameDic.Add("shipbody", "shipbody");
    }

    public void PMRInitialize()
    {
        if (ProtagonistMRObj!= null)
        {
            ProtagonistMRObj.transform.localPosition = Vector3.zero;
            ProtagonistMRObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
    
    }

    /// <summary>
    /// Losing the card stops any walk and snaps the walker back to its zero local pose.
    /// </summary>
    public void TrackCardSetBool(bool boo)
    {
        isTrackingCard = boo;
        if ( !isTrackingCard )
        {
            isPMRMove = false;
            PMRInitialize();
        }
    }

    public void  UpateRunSpeed(float runspeed)
    {
        runSpeed = runspeed;
    }

    /// <summary>
    /// State 0 clears every flag, ends any walk and reports the animation as finished. States 1 and
    /// 3 mark the two animations that block taps, and state 2 clears both.
    /// </summary>
    public void CharState(int num)
    {
        switch ( num )
        {
            case 0:
                isAnStartPlay = false;
                isAn1Play = false;
                isPMRMove = false;
                PSceneManager.GetInstance().StartAnSetBool(true);
                PSUIManager.GetInstance().isPMove = false;
                break;
            case 1:
                isAnStartPlay = false;
                isAn1Play = true;
                break;

            case 2:
                isAnStartPlay = false;
                isAn1Play = false;
                break;
            case 3:
                isAnStartPlay = true;
                isAn1Play = false;
                break;
            default:
                break;
        }
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if ( isPMRMove && isTrackingCard)
        {
            Vector3 oldPos = ProtagonistMRObj.transform.localPosition;
            // The move only runs while a card is tracked; the last step ends on the aim.
            ProtagonistMRObj.transform.localPosition = Vector3.MoveTowards(oldPos, PMR_aimPos, 0.05f * runSpeed / 2.5f);
            
            // Each frame moves at most 0.05 × runSpeed / 2.5 units, which is 0.02 at runSpeed 1,
            // so a 2-unit walk takes 100 frames; within 0.01 of the aim the walk ends with
            // animation 0.
            float dist1 = Vector3.Distance(ProtagonistMRObj.transform.localPosition, PMR_aimPos);
            if ( dist1 < 0.01f )
            {
                PSceneManager.GetInstance().StartAnSetBool(true);
                PSceneManager.GetInstance().ProtagonistAnChange(0);
                PSUIManager.GetInstance().isPMove = false;
                isPMRMove = false;
            }
        }

      

    }

    /// <summary>
    /// A body tap starts animation 1 only when no animation, share or walk is active. A tap on
    /// anything else while a card is tracked records the target and schedules ReSetMoveMessage 0.2
    /// s later, which CancelInvokeToMove can still stop.
    /// </summary>
    private void OnFingerDown( FingerDownEvent e )
    {
        if ( e.Selection != null)
        {
            bool isBody = PNameDic.ContainsValue(e.Selection.name);
            if ( isBody  && !isAnStartPlay && !isAn1Play && !isPSShare && !isPMRMove)
            {
                PSceneManager.GetInstance().ProtagonistAnChange(1);
            }
            else if ( !isBody && !isAnStartPlay && !isAn1Play && isTrackingCard)
            {
                eSelectionLocalPosition = e.Selection.transform.localPosition;
                eSelectionTransform = e.Selection.transform;
                Invoke("ReSetMoveMessage", 0.2f);
            }
        }
    }

    private void ReSetMoveMessage()
    {
        // State 2 and animation 2 are set before the heading is worked out.
        CharState(2);
        PSceneManager.GetInstance().ProtagonistAnChange(2);
        GameObject rotaCopy = (GameObject)GameObject.Instantiate(rotaObj);        
        rotaCopy.SetActive(true);
        rotaCopy.transform.parent = rotaObj.transform.parent;
        rotaCopy.transform.localPosition = ProtagonistMRObj.transform.localPosition;
        rotaCopy.transform.localRotation = Quaternion.Euler(Vector3.zero);
        rotaCopy.transform.localScale = Vector3.one;
        rotaCopy.transform.LookAt(eSelectionTransform);
        // The copy of rotaObj only works out the heading; +90 matches the model's forward axis.
        PMRRy = rotaCopy.transform.localRotation.eulerAngles.y+90;
        Destroy(rotaCopy);
        // The aim ignores height: a target at local (0.3, y, -0.2) gives (3, 0, -2).
        PMR_aimPos = new Vector3(FloorPointGrpScaleRate*eSelectionLocalPosition.x, 0, FloorPointGrpScaleRate*eSelectionLocalPosition.z);
        ProtagonistMRObj.transform.localRotation = Quaternion.Euler(new Vector3(0,PMRRy,0));
        
        
        // The character only turns without walking when a button click was flagged or the first
        // animation hasn't finished.
        if (!isClickBtn && isFirstAnFinish)
        {
            PSceneManager.GetInstance().StartAnSetBool(false);
            isPMRMove = true;
            PSUIManager.GetInstance().isPMove = true;
        }
        else
        {
            isClickBtn = false;
        }
        
        
    }
  
    public void CancelInvokeToMove()
    {
        // A walk still pending is cancelled here; the flag stops one that a later finger-down starts.
        isClickBtn = !IsInvoking("ReSetMoveMessage");
        CancelInvoke();
    }
    private void OnFingerUp( FingerUpEvent e)
    {
        if (e.Selection != null)
        {
          
        }
    }
}
