/*
 * Switches a character's Animator between numbered states and applies the matching scene and
 * movement side effects. Awake takes the Animator and AnEventController from AnObj and builds the
 * integer parameter name from AnObj's name with "_AN" removed.
 */
using UnityEngine;

public class CharController : MonoBehaviour
{
    public GameObject AnObj;
    Animator Anim;
    string AnFloat;
    string AnInt;
    string ObjName;
    public float AnSpeed;
    AnEventController AnEventCtrl;
    void Awake()
    {
        AnEventCtrl = AnObj.GetComponent<AnEventController>();
        Anim = AnObj.GetComponent<Animator>();
        ObjName = AnObj.name.Replace("_AN", string.Empty);
        AnFloat = ObjName + "AnFloat";
        AnInt = ObjName + "AnInt";
    }
    // Use this for initialization
    void Start()
    {
        
    }
    public void AnChange(int num)
    {
        // Without an AnEventController on AnObj nothing happens, not even the Animator change.
        if (AnEventCtrl != null)
        {
            AnEventCtrl.AnFXStop(1);
            AnEventCtrl.AnFXStop(2);
            AnEventCtrl.AnFXStop(3);
            Anim.SetInteger(AnInt, num);
            // Reset on every call so the shark slow-down from case 3 does not carry into other
            // states.
            Anim.speed = 1;
            switch (num)
            {
                case 0:
                    PSceneManager.GetInstance().ScalePObjOffsetObj(0.75f);
                    break;
                case 1:
                    PSceneManager.GetInstance().ScalePObjOffsetObj(0.75f);
                    ProtagonistMoveManager.GetInstance().CharState(1);
                    break;
                case 2:
                    PSceneManager.GetInstance().ScalePObjOffsetObj(0.75f);
                    ProtagonistMoveManager.GetInstance().UpateRunSpeed(AnSpeed);
                    break;
                case 3:
                    if (ObjName == "shark")
                    {
                        Anim.speed = 0.65f;
                    }
                    PSceneManager.GetInstance().ScalePObjOffsetObj(0.75f);
                    ProtagonistMoveManager.GetInstance().CharState(3);
                    break;
                // Other numbers still set the parameter but make no extra calls.
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Destroys the GameObject this component is on, not AnObj.
    /// </summary>
    private void Die()
    {
        Destroy(gameObject);
    }
}
