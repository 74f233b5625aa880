/*
 * Runs an image-card scene. TrackFound and TrackLost are the entry points: a recognized character
 * card picks its character and starts a capture, and a scene card shows SceneAllGrp instead.
 * Update waits until every point in trackPointGrp sits inside a central viewport box, then
 * requests a new texture, which SetProtagonistObjTex paints onto the character before showing it.
 * After a card is lost, Update's one- and two-finger gestures rotate, pan and scale ARPPosObj.
 * PName, oldTrackNam and the flags are shared by all of these methods. Awake fills the
 * dictionaries before Start deactivates every character.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Linq.Expressions;
public class PSceneManager : MonoBehaviour {

    public GameObject FloorGrp;
    public GameObject RegionCaptureObj;
    private RegionCapture.Region_Capture RegionCapture;
    public GameObject haicaoGrp;
    
    /// <summary>
    /// True while Update should test trackPointGrp against the viewport box. It is set at start, on
    /// a first or changed card, and by ReGetTex, and cleared once every point fits.
    /// </summary>
    private bool isCheckFourPoint;   
    /// <summary>
    /// Becomes true once TrackFoundActivationManager or SetProtagonistObjTex has run; TrackLost
    /// only hands the character to touch control when it is true.
    /// </summary>
    private bool isCamModEnable;
    /// <summary>
    /// True when the card name is one of TestCardNameDic's values; such cards set up a character
    /// even when the book isn't activated.
    /// </summary>
    private bool isTestCard;
    
    public bool isTrackCard;
    /// <summary>
    /// Set by each TrackFound from SceneCardNameDic and left as is by TrackLost; while true, Update
    /// keeps the scene's default character hidden every frame.
    /// </summary>
    private bool isBigScene;
    /// <summary>
    /// Marks that the scene group is showing, so the next TrackLost hides it instead of handling a
    /// character.
    /// </summary>
    private bool isSceneAll;
    /// <summary>
    /// Expected to be 1 to 4; it picks the default PName in InitializeFun and the book index in
    /// Awake.
    /// </summary>
    public int sceneNum;

    public GameObject ARPPosObj;
    public GameObject ARPPosOffsetObj;
    public GameObject PObjOffsetObj;

    public GameObject[] PObjGrp;
    public GameObject[] PaintMeshGrp;
    public GameObject SceneAllGrp;

    private GameObject CheckQuadObj;
    private string PName;
    private string oldTrackNam;
    /// <summary>
    /// The value "None" means no character card has been set up yet; a scene card resets it to
    /// "None".
    /// </summary>
    private string curTrackNam;
    /// <summary>
    /// The same red is used at alpha 0.68 to show the check quad and at alpha 0 to hide it once the
    /// points fit.
    /// </summary>
    private Color red = new Color(1, 0, 0, 0.68f);
    private Color redT = new Color(1, 0, 0, 0);
    private GameObject ProtagonistObj;
    public GameObject ProtagonistObjGrp;
    public GameObject ImageTarget_EM;
    /// <summary>
    /// Copied from the current book's isActivated at start; when false, only test cards set up a
    /// character.
    /// </summary>
    private bool ActivationBool;
    /// <summary>
    /// Set by ReGetTex so the next SetProtagonistObjTex treats the texture as a retake and leaves
    /// isStartAnFinish unchanged.
    /// </summary>
    private bool isReGetTex;
    public  bool isStartAnFinish;
    private Dictionary<string,string> TestCardNameDic = new Dictionary<string,string>();
    private Dictionary<string, string> SceneCardNameDic = new Dictionary<string, string>();
    /// <summary>
    /// Keyed by each character object's own name, so lookups by PName need that name to match the
    /// card name.
    /// </summary>
    private Dictionary<string, GameObject> ProtagonistDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// Keyed by mesh name minus its last nine characters.
    /// </summary>
    private Dictionary<string, GameObject> PaintMeshDic = new Dictionary<string, GameObject>();

    /// <summary>
    /// Viewport box for the tracked points: x runs from 0.12 to 0.88 and y from 0.08 to 0.92, so
    /// each point must stay 12% from the left and right edges and 8% from the top and bottom.
    /// </summary>
    private float Xmin = 0.12f; 
    private float Xmax = 0.88f; 
    private float Ymin = 0.08f; 
    private float Ymax = 0.92f; 

    public Transform[] trackPointGrp;

    /// <summary>
    /// Object the touch gestures act on; it is null until the first LostCardTouchEnable sets it to
    /// ARPPosObj.
    /// </summary>
    private GameObject RotaScaleObj;
    /// <summary>
    /// Turns Update's gesture handling on after a card is lost and off when a card is set up again.
    /// </summary>
    private bool	isScale;			

    /// <summary>
    /// Accumulated one-finger drag (x1, y1), per-finger two-finger drag (x21 to y22) and pinch
    /// amount d2; DefaultTargetState zeroes them all.
    /// </summary>
    private float x1;
    private float y1;
    private float x21;
    private float y21;
    private float x22;
    private float y22;
    private float d2;
    
    /// <summary>
    /// Resets the gesture target to scale 1 and yaw -45, the rotation Update produces when x1 = 0
    /// (x = -45 - 0). It also zeroes the accumulators so the next gesture starts from that pose.
    /// </summary>
    public void DefaultTargetState()
    {
        if ( RotaScaleObj != null )
        {
            RotaScaleObj.transform.localScale = Vector3.one;
            RotaScaleObj.transform.localRotation = Quaternion.Euler(0, -45, 0);
        }        
      
        x1 = 0; y1 = 0;

 
        x21 = 0; y21 = 0;
        x22 = 0; y22 = 0;
        d2 = 0;

    }


    //单例
    private static PSceneManager instance;
    /// <summary>
    /// Returns the cached instance, looking it up with FindObjectOfType on first use; the result is
    /// null if the scene has no PSceneManager.
    /// </summary>
    public static PSceneManager GetInstance()
    {
        if (!instance)
        {
            instance = (PSceneManager)FindObjectOfType(typeof(PSceneManager));

            if (!instance)
            {
            }
        }
        
        return instance;
    }

    /// <summary>
    /// Parents the character group to the GameObject named "ImageTarget_" + PName, which must be
    /// active for GameObject.Find to return it. It then takes ProtagonistObj from ProtagonistDic,
    /// which must hold PName as a key.
    /// </summary>
    private void TrackFoundActivationManager()
    {        
        haicaoGrp.SetActive(true);
        PSUIManager.GetInstance().SetReadName(PName);
        ProtagonistObjGrp.transform.parent = GameObject.Find("ImageTarget_"+PName).transform;
        
        isCamModEnable = true;

        ProtagonistObj = ProtagonistDic[PName];

        // First character card since start or since a scene card: show the capture object and
        // start the point check.
        if (oldTrackNam == "None")
        {            
            oldTrackNam = PName;
            curTrackNam = PName;

            RegionCaptureObj.SetActive(true);
            isCheckFourPoint = true;
            CheckQuadObj.renderer.material.color = red;
        }
        else
        {
            curTrackNam = PName;
            // Switching cards resets the UI, parks the old character under PObjOffsetObj with
            // animation 0, hides both characters and starts a fresh capture; the new character
            // stays inactive until SetProtagonistObjTex activates it.
            if (oldTrackNam != curTrackNam)
            {
                PSUIManager.GetInstance().UIInitialize();
                ProtagonistDic[oldTrackNam].transform.parent = PObjOffsetObj.transform;
                ProtagonistDic[oldTrackNam].GetComponent<CharController>().AnChange(0);               
                ProtagonistDic[oldTrackNam].SetActive(false);
                ProtagonistDic[curTrackNam].SetActive(false);
                oldTrackNam = curTrackNam;

                RegionCaptureObj.SetActive(true);
                isCheckFourPoint = true;
                CheckQuadObj.renderer.material.color = red;
            }
            else
            {
                // The same card seen again needs no new capture; only the walker is told a card is
                // tracked.
                ProtagonistMoveManager.GetInstance().TrackCardSetBool(true);
            }            
        }

        // Every path ends with the gestures reset, the character back under PObjOffsetObj at its
        // default local pose, and the card recorded in PlayerPrefs.
        DefaultTargetState();
        TrackCardTouchUnable();

        TCRecord(PName);
    }

    //识别到卡时处理
    public void TrackFound(string trackNam) 
    {
        FloorGrp.SetActive(true);
        // A name in SceneCardNameDic is a whole-scene card; any other name is handled as a
        // character card.
        isBigScene = SceneCardNameDic.ContainsKey(trackNam);
        

        if (!isBigScene)
        {
            isTrackCard = true;

            //若识别到的卡不是大场景卡片
            PName = trackNam.Remove(0, 9);
            RegionCaptureObj.GetComponent<RegionCapture.Region_Capture>().SetImageTargetObject(GameObject.Find("ImageTarget_" + PName));

            isTestCard   = TestCardNameDic.ContainsValue(PName);

            // Activated books set up any character card. Otherwise only test cards are set up, and
            // other cards hide the previous character and show UI panel 4.
            if (ActivationBool)
            {
                TrackFoundActivationManager();
            }     
            else if(isTestCard)
            {
                TrackFoundActivationManager();
            }
            else
            {
                if ( oldTrackNam != "None" )
                {
                    ProtagonistDic[oldTrackNam].SetActive(false);
                    oldTrackNam = PName;
                }
                PSUIManager.GetInstance().ReadDCNStop();
                PSUIManager.GetInstance().UIPanelHide(0);
                PSUIManager.GetInstance().UIPanelShow(4);
            }          
        }
        else 
        {
            //若识别到的卡片是大场景卡片
            SceneAllGrp.SetActive(true);
            PSUIManager.GetInstance().StopSounds();
            BigSceneShowModManager.GetInstance().ReGetMessage();
            SignTextManager.GetInstance().InitializeSignText();
            // Hides the character for the current PName, then clears oldTrackNam so the next
            // character card is handled as the first one.
            ProtagonistDic[PName].SetActive(false);
            oldTrackNam = "None";

            isSceneAll = true;
        }
    }


    //识别别消失后处理
    public void TrackLost() 
    {
        if ( FloorGrp != null )
        {
            FloorGrp.SetActive(false);
        }
        if ( haicaoGrp != null )
        {
            haicaoGrp.SetActive(false);
        }

        if ( !isSceneAll )
        {
           
            isTrackCard = false;
            // Tells the walker that tracking stopped, which also halts any walk and resets the
            // walker's local pose.
            ProtagonistMoveManager.GetInstance().TrackCardSetBool(false);

            // The character moves to touch control only for cards that were set up, and only once
            // isCamModEnable is true.
            if (ActivationBool || isTestCard)
            {
                if (isCamModEnable)
                {

                    LostCardTouchEnable();
                }

            }
            else
            {
            }
        }
        else
        {
            SceneAllGrp.SetActive(false);
            isSceneAll = false;
        }
        
    }

    /// <summary>
    /// Gives control back to the card: gestures are turned off and the character returns to the
    /// identity local pose under PObjOffsetObj. ProtagonistObj must already be set.
    /// </summary>
    private void TrackCardTouchUnable()
    {
        isScale = false;
        ProtagonistObj.transform.parent = PObjOffsetObj.transform;
        ProtagonistObj.transform.localPosition = Vector3.zero;
        ProtagonistObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        ProtagonistObj.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Moves the character off the lost card into ARPPosOffsetObj at local (0, -30, 0) with scale
    /// 100, and places ARPPosObj 135 units along z for Update's gestures to drive.
    /// </summary>
    private void LostCardTouchEnable()
    {
       // On the first call RotaScaleObj is still null, so this only zeroes the accumulators; later
       // calls also reset ARPPosObj's scale and yaw.
       DefaultTargetState();        

       isScale = true;
        
       RotaScaleObj = ARPPosObj;  
      
       RotaScaleObj.transform.localPosition = new Vector3(0, 0, 135);

      if (ProtagonistObj != null)
       {
           ProtagonistObj.transform.parent = ARPPosOffsetObj.transform;
           ProtagonistObj.transform.localPosition = new Vector3(0, -30, 0);
          ProtagonistObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
          ProtagonistObj.transform.localScale = new Vector3(100,100,100);
      }

            
    }


    /// <summary>
    /// Hides by disabling every Renderer in the group, inactive children included, so the objects
    /// keep their active state and their scripts keep running.
    /// </summary>
    public void ProtagonistObjGrpHide()
    {
        Renderer[] rs = ProtagonistObjGrp.GetComponentsInChildren<Renderer>(true);
       
        foreach (Renderer t in rs)
        {
            t.enabled = false;
        }
    }

    public void ProtagonistObjGrpShow()
    {
        Renderer[] rs = ProtagonistObjGrp.GetComponentsInChildren<Renderer>(true);

        foreach (Renderer t in rs)
        {
            t.enabled = true;
        }
    }
    //初始化函数
    private void Awake()
    {
        // With no current book, sceneNum 1 to 4 selects book index 0 to 3 before the dictionaries
        // are built.
        if ( BookStore.Instance.currentBook == null )
        {
            BookStore.Instance.currentBookIndex = sceneNum - 1;
        }
      
        InitializeFun();
    }

    private void InitializeFun()
    {
        // A sceneNum outside 1 to 4 leaves PName null.
        if (sceneNum == 1)
        {
            PName = "dolphin";
        }
        else if (sceneNum == 2)
        {
            PName = "elephant";
        }
        else if (sceneNum == 3)
        {
            PName = "tyrannosaurus";
        }
        else if (sceneNum == 4)
        {
            PName = "policecar";
        }

        FloorGrp.SetActive(true);
        haicaoGrp.SetActive(false);

        isTrackCard = false;
        isTestCard = false;
        isSceneAll = false;
        oldTrackNam = "None";
        curTrackNam = "None";
        isCamModEnable = false;

        isCheckFourPoint = true;
        
        SceneAllGrp.SetActive(false);
        ProtagonistObjGrpHide();
        // Object names become keys, so each entry in PObjGrp needs a distinct name or Add throws
        // ArgumentException.
        for (int i = 0; i < PObjGrp.Length; i++)
        {
            ProtagonistDic.Add(PObjGrp[i].name, PObjGrp[i]);
        }
        for (int i = 0; i < PaintMeshGrp.Length; i++)
        {
            // Drops the last nine characters of each mesh name so the key matches a character
            // name; a name shorter than nine characters throws.
            string keyName = PaintMeshGrp[i].name.Substring(0, PaintMeshGrp[i].name.Length - 9);
            PaintMeshDic.Add(keyName, PaintMeshGrp[i]);
        }

       TestCardNameDicInitialize();
       SceneCardNameDicInitialize();

    }

    private void TestCardNameDicInitialize()
    {
        // Reads currentBook.isActivated, so a current book must be set by this point.
        if ( BookStore.Instance.currentBook.isActivated )
       {
           ActivationBool = true;
       }
       else
       {
           ActivationBool = false;
       }

        // Only the values are read, through ContainsValue in TrackFound.
        TestCardNameDic.Add("dolphin", "dolphin");
        TestCardNameDic.Add("tyrannosaurus", "tyrannosaurus");
        TestCardNameDic.Add("elephant", "elephant");
        TestCardNameDic.Add("policecar", "policecar");
       
       
    }

    private void SceneCardNameDicInitialize()
    {
        // Keys are compared with the full recognized target name, prefix included.
        SceneCardNameDic.Add("painting_SWSceneAll", "painting_SWSceneAll");
        SceneCardNameDic.Add("painting_ACSceneAll", "painting_ACSceneAll");
        SceneCardNameDic.Add("painting_LASceneAll", "painting_LASceneAll");
        SceneCardNameDic.Add("painting_TTSceneAll", "painting_TTSceneAll");

    }

    void Start()
    {
        // Start runs after Awake has filled ProtagonistDic, so every character starts inactive. An
        // object named CheckQuad must exist in the scene.
        RegionCapture = RegionCaptureObj.GetComponent<RegionCapture.Region_Capture>();
        CheckQuadObj = GameObject.Find("CheckQuad");
        CheckQuadObj.renderer.material.color = red;
        foreach ( GameObject p in ProtagonistDic.Values )
        {
            p.SetActive(false);
        }
    }

    void Update()
    {


        if (isScale)
        {
            // One finger rotates. The drag is scaled by 0.8 and clamped so x1 stays in -95..115
            // and y1 in -60..60. That gives yaw x = -45 - x1 in -160..50 and z angle y = -y1; for
            // example, x1 = 115 gives yaw -160.
            if (Input.touchCount == 1)
            {
                Touch touch = Input.GetTouch(0);
                x1 += touch.deltaPosition.x * 0.8f;
                y1 += touch.deltaPosition.y * 0.8f;

                if ( x1 > 115 )
                {
                    x1 = 115;
                }
                else if ( x1 < -95)
                {
                    x1 = -95;
                }

                if ( y1 > 60 )
                {
                    y1 = 60;
                }
                else if ( y1 < -60 )
                {
                    y1 = -60;
                }
                 
                float x = -45 - x1;
                float y = -y1;
                Vector3 v3 = new Vector3(0, x, y);

                if ( x >= -160 && x <= 50 && y >= -60 && y <= 60)
                {
                    RotaScaleObj.transform.localRotation = Quaternion.Euler(v3);
                }             
            }
            else if (Input.touchCount == 2)
            {

                // Two fingers pan and pinch. Each finger's drag adds half its delta, and the
                // position uses a quarter of the sum: both fingers moving 10 pixels right shift x
                // by 0.25 × (5 + 5) = 2.5, while z stays at 135.
                Touch touch1 = Input.GetTouch(0);
                Touch touch2 = Input.GetTouch(1);

                x21 += touch1.deltaPosition.x * 0.5f;
                y21 += touch1.deltaPosition.y * 0.5f;

                x22 += touch2.deltaPosition.x * 0.5f;
                y22 += touch2.deltaPosition.y * 0.5f;

                Vector2 vect1 = touch1.position - touch2.position;
                // Finger separation one frame earlier, from the positions minus their deltas.
                // Spreading the fingers 100 pixels adds 0.2 to d2, giving scale 1 + 2.5 × 0.2 =
                // 1.5.
                Vector2 vect0 = touch1.position - touch1.deltaPosition - (touch2.position - touch2.deltaPosition);
                d2 += (vect1.magnitude - vect0.magnitude) * 0.002f;
                // The clamp keeps the scale 1+2.5·df in 1+2.5·(-0.3)=0.25 .. 1+2.5·3=8.5.
                float df = Mathf.Clamp(d2, -0.3f, 3f);

                RotaScaleObj.transform.localPosition = new Vector3(0.25f*(x21+x22), 0.25f*(y21+y22) , 135);
                RotaScaleObj.transform.localScale = new Vector3(1 + 2.5f * df, 1 + 2.5f * df, 1 + 2.5f * df);
            }
        }

        // Once every tracked point is inside the box, the check stops, the quad turns transparent,
        // panel 0 hides and a new texture is requested. The group stays hidden until
        // SetProtagonistObjTex shows it.
        if ( isCheckFourPoint)
        {
            if (AreAllPointInOptimalArea())
           {
               isCheckFourPoint = false;
               CheckQuadObj.renderer.material.color = redT;
               PSUIManager.GetInstance().UIPanelHide(0);
                TakeTextureManager.GetInstance().ReGetTexture();
                ProtagonistObjGrpHide();
           }
        }
       
        // While a scene card is set, the sceneNum default character is forced inactive every
        // frame; a sceneNum outside 1 to 4 changes nothing here.
        if (isBigScene)
        {
            if (sceneNum == 1)
            {
                ProtagonistDic["dolphin"].SetActive(false);
            }
            if (sceneNum == 2)
            {
                ProtagonistDic["elephant"].SetActive(false);
            }
            if (sceneNum == 3)
            {
                ProtagonistDic["tyrannosaurus"].SetActive(false);
            }
            if (sceneNum == 4)
            {
                ProtagonistDic["policecar"].SetActive(false);
            }
        
        }

    }

    /// <summary>
    /// Returns false at the first point outside the box, and true when trackPointGrp is empty.
    /// </summary>
    private bool AreAllPointInOptimalArea()
    {
        for (int i = 0; i < trackPointGrp.Length; i++)
        {
            Vector3 vpPoint = Camera.main.WorldToViewportPoint(trackPointGrp[i].position);
            if (!IsViewportPointVisible(vpPoint))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// WorldToViewportPoint gives x and y from 0 to 1 across the screen and z as distance from the
    /// camera, so z must lie between the near and far clip planes; points behind the camera fail
    /// the near check.
    /// </summary>
    private bool  IsViewportPointVisible(Vector3 vpPoint)
    {
   
        return vpPoint.x >= Xmin && vpPoint.x <= Xmax &&
                   vpPoint.y >= Ymin && vpPoint.y <= Ymax &&
                   vpPoint.z >= Camera.main.nearClipPlane && vpPoint.z <= Camera.main.farClipPlane;
    }
  
   
  
    
    /// <summary>
    /// Stores 1 under the PlayerPrefs key for a recognized name. The keys fall into four groups of
    /// eight whose two-letter codes also appear in the four scene card names; unlisted names change
    /// nothing.
    /// </summary>
    private void TCRecord(string name)
    {
        switch (name)
        {

            case "clownfish":
                PlayerPrefs.SetInt("btnSWPic1", 1);
                break;

            case "dolphin":
                PlayerPrefs.SetInt("btnSWPic2", 1);
                break;

            case "octopus":
                PlayerPrefs.SetInt("btnSWPic3", 1);
                break;

            case "seaturtle":
                PlayerPrefs.SetInt("btnSWPic4", 1);
                break;

            case "mantarays":
                PlayerPrefs.SetInt("btnSWPic5", 1);
                break;

            case "hippocampus":
                PlayerPrefs.SetInt("btnSWPic6", 1);
                break;

            case "shark":
                PlayerPrefs.SetInt("btnSWPic7", 1);
                break;

            case "whale":
                PlayerPrefs.SetInt("btnSWPic8", 1);
                break;

            case "elephant":
                PlayerPrefs.SetInt("btnLAPic1", 1);
                break;

            case "camel":
                PlayerPrefs.SetInt("btnLAPic2", 1);
                break;

            case "rooster":
                PlayerPrefs.SetInt("btnLAPic3", 1);
                break;

            case "dog":
                PlayerPrefs.SetInt("btnLAPic4", 1);
                break;

            case "cow":
                PlayerPrefs.SetInt("btnLAPic5", 1);
                break;

            case "cat":
                PlayerPrefs.SetInt("btnLAPic6", 1);
                break;

            case "lion":
                PlayerPrefs.SetInt("btnLAPic7", 1);
                break;

            case "tiger":
                PlayerPrefs.SetInt("btnLAPic8", 1);
                break;

            case "tyrannosaurus":
                PlayerPrefs.SetInt("btnACPic1", 1);
                break;

            case "triceratops":
                PlayerPrefs.SetInt("btnACPic2", 1);
                break;

            case "stegosaurus":
                PlayerPrefs.SetInt("btnACPic3", 1);
                break;

            case "ankylosaur":
                PlayerPrefs.SetInt("btnACPic4", 1);
                break;

            case "hadrosaurs":
                PlayerPrefs.SetInt("btnACPic5", 1);
                break;

            case "spinosaurus":
                PlayerPrefs.SetInt("btnACPic6", 1);
                break;

            case "pterosaur":
                PlayerPrefs.SetInt("btnACPic7", 1);
                break;

            case "brontosaurus":
                PlayerPrefs.SetInt("btnACPic8", 1);
                break;

            case "policecar":
                PlayerPrefs.SetInt("btnTTPic1", 1);
                break;

            case "ambulance":
                PlayerPrefs.SetInt("btnTTPic2", 1);
                break;

            case "firetruck":
                PlayerPrefs.SetInt("btnTTPic3", 1);
                break;

            case "airplane":
                PlayerPrefs.SetInt("btnTTPic4", 1);
                break;

            case "tank":
                PlayerPrefs.SetInt("btnTTPic5", 1);
                break;

            case "train":
                PlayerPrefs.SetInt("btnTTPic6", 1);
                break;

            case "hotairballoon":
                PlayerPrefs.SetInt("btnTTPic7", 1);
                break;

            case "ship":
                PlayerPrefs.SetInt("btnTTPic8", 1);
                break;

            default:
                break;
        }
    }


    /// <summary>
    /// Only acts once isStartAnFinish is true. It hides the character, shows the capture object and
    /// restarts the point check, and isReGetTex makes the next SetProtagonistObjTex leave
    /// isStartAnFinish alone.
    /// </summary>
    public void ReGetTex()
    {
        if ( isStartAnFinish)
        {
            isReGetTex = true;
            isCheckFourPoint = true;
            ProtagonistDic[PName].SetActive(false);
            ProtagonistObjGrpHide();


            CheckQuadObj.renderer.material.color = red;
            RegionCaptureObj.SetActive(true);
        }
       
    }

    /// <summary>
    /// ProtagonistMoveManager sets this true when a walk ends or on CharState(0), and false when a
    /// walk starts; ReGetTex does nothing while it is false.
    /// </summary>
    public void StartAnSetBool(bool boo)
    {

        isStartAnFinish = boo;

    }
    /// <summary>
    /// PName must be a key of ProtagonistDic, and its object must carry a CharController.
    /// </summary>
    public void ProtagonistAnChange(int num)
    {
        ProtagonistDic[PName].GetComponent<CharController>().AnChange(num);
    }

    /// <summary>
    /// Shows the group, activates the character for activated or test cards, and puts tex on the
    /// paint mesh keyed by PName. Both branches start animation 3; a first texture also clears
    /// isStartAnFinish, while a retake only clears isReGetTex. Last, the UI switches to play and
    /// the walker is told a card is tracked.
    /// </summary>
    public void SetProtagonistObjTex(Texture2D tex)
    {
        ProtagonistObjGrpShow();
        if (ActivationBool || isTestCard)
        {
            
            ProtagonistDic[PName].SetActive(true);  
        }
        
        PaintMeshDic[PName].renderer.material.mainTexture = tex;

        if ( isReGetTex )
        {
            ProtagonistDic[PName].GetComponent<CharController>().AnChange(3);
           isReGetTex = false;
        }
        else
        {
            StartAnSetBool(false);
            ProtagonistDic[PName].GetComponent<CharController>().AnChange(3);
        }

        if (!isCamModEnable)
        {
            isCamModEnable = true;
        }

        PSUIManager.GetInstance().UIPanelSetPlay();

        ProtagonistMoveManager.GetInstance().TrackCardSetBool(true);
    }

    /// <summary>
    /// Uniform scale: 2 gives (2, 2, 2).
    /// </summary>
    public void ScalePObjOffsetObj(float num)
    {
        PObjOffsetObj.transform.localScale = new Vector3(num, num, num);
    }
}
