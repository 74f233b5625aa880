/*
 * Handles lock-scene UI: Escape shows QuitAppPanel. OnButtonClick, keyed by button name, loads
 * another scene through MainAppManager, quits the app or hides the panel, and ignores unknown
 * names.
 */
using UnityEngine;

//Class: LockSceneUIManager

public class LockSceneUIManager : MonoBehaviour
{

    public GameObject QuitAppPanel;
    

    // Class 01: UI_Manager GameObject Singleton 實例建構
    private static LockSceneUIManager instance;
    public static LockSceneUIManager GetInstance()
    {
        if (!instance)
        {
            instance = (LockSceneUIManager)FindObjectOfType(typeof(LockSceneUIManager));
        }
        return instance;
    }

    void Start()
    {
    }

    void Update()
    {
        // GetKey stays true while the key is held, so the panel is set active again every frame
        // until the key is released.
        if (  ( Input.GetKey(KeyCode.Escape) )  )
        {
        QuitPanelState(true);

        }
    }


    //---------- 05:Menu:SubMenu:Panel : State ----------------
    void QuitPanelState(bool boo)
    {
        QuitAppPanel.SetActive (boo);
    }



    //---------- 99:Buttons Event:(UIEventListener) ----------------
    public void OnButtonClick (string ButtonName)
    {
        switch (ButtonName)
        {
            case "btnBackParenCenter":
            // Drops any pending Invoke calls on this component before the scene load starts.
            this.CancelInvoke();
            MainAppManager.GetInstanse().LoadSceneAssetBundle("tuse_ParentsCenter_v001");
                break;

            case "QuitYes":
            Application.Quit();
                break;
            case "QuitNo":
            QuitPanelState(false);
                break;
        }
    }//End--void OnButtonClick(string ButtonName).........





}//End Class......
