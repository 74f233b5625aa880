/*
 * Sets up the main menu and routes its buttons. Start creates the play-time lock, starts menu
 * music if a player exists, and shows or hides buttons by activation state and
 * TimeCheck.InActiveTime. Scene buttons go through LoadSceneWithMethodName, which plays the click
 * sound and calls a private loader by name after the clip ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Class: MainMenuUI

public class MainMenuUI : MonoBehaviour {

	public AudioSource source;
	public AudioClip buttonSound;
    public GameObject scanCardsButton;
    public GameObject riddlesButton;
    public GameObject findCardsButton;
    public GameObject runningButton;
    public GameObject activationButton;
    public GameObject dialogHelpObject;

    /// <summary>
    /// Set by the first scene request and never cleared in this class, so later presses on this
    /// menu are ignored.
    /// </summary>
    private bool _isLoading = false;

    /// <summary>
    /// Mono Behaviour code.
    /// </summary>
    void Start()
    {
        ChildTimeLock.Create(); // the play-time lock runs from the baike app's first menu on
        if (MusicPlayer.GetInstanc () != null) 
        {
			MusicPlayer.GetInstanc ().PlayMenuMusic ();
		}

        // 未激活
        if (!PritaDex.ActivationStore.Instance.isActivated)
        {
            // 隱藏活動内容
            riddlesButton.SetActive(false);
            findCardsButton.SetActive(false);
            runningButton.SetActive(false);

			// Outside the active time the scan button is centred and the activation button is
			// hidden. Inside it, the scan button shifts 340 units left to make room for the
			// activation button.
			if(!TimeCheck.InActiveTime())
			{
				scanCardsButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
				activationButton.SetActive(false);
			}
			else
			{
				scanCardsButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-340f, 0);
				activationButton.SetActive(true);

			}
  
        }
        else // 激活后
        {
            activationButton.SetActive(false); // 隐藏激活按钮
        }
        Fancy.SocialShare.Instance();
    }

	/// <summary>
	/// Menu/BtnParentsCenter executed the click event, should open the parents' center
	/// </summary>
	public void OpenParentsCenter()
	{
        LoadSceneWithMethodName("LoadParentsCenter");
	}

	public void GoToMainPlay()
	{
        LoadSceneWithMethodName("LoadMainPlay");
	}

    public void GoToRunningBunny()
    {
        LoadSceneWithMethodName("LoadRunningBunny");
    }

    public void GoToRiddles()
    {
        LoadSceneWithMethodName("LoadRiddles");
    }

    public void GoToFindCards()
    {
        LoadSceneWithMethodName("LoadFindCards");
    }

    public void GoToActivation()
    {
        // A static flag on MainPlayController, set before the load so it is already in place when
        // that scene starts.
        MainPlayController.defaultShowActive = true;
        LoadSceneWithMethodName("LoadMainPlay");
    }

    public void OpenDialogHelp()
    {
        GameObject dh = Instantiate(dialogHelpObject, Vector3.zero, Quaternion.identity) as GameObject;
        dh.transform.SetParent(FindObjectOfType<Canvas>().transform, false);
    }

    private void LoadSceneWithMethodName(string name)
    {
        if (_isLoading)
        {
            return;
        }

        _isLoading = true;
        source.PlayOneShot(buttonSound);
        // Invoke takes a method name as a string, so each name passed in must exactly match one of
        // the private Load methods below.
        Invoke(name, buttonSound.length);
    }

    public void OnBackBtnClick()
    {
        // Loads at once, without the click sound or the _isLoading guard.
        Application.LoadLevel("CleanPause");
    }

    private void LoadParentsCenter()
    {
        MainAppManager.GetInstanse().LoadSceneAssetBundle("baike_ParentsCenter");
    }

    private void LoadMainPlay()
    {
        Global.LoadScene("baike_MainPlay");
    }

    private void LoadRunningBunny()
    {
        Global.LoadScene("baike_RunningBunny", Loading.TextType.Loading);
    }

    private void LoadRiddles()
    {
        Global.LoadScene("baike_Riddles");
    }

    private void LoadFindCards()
    {
        Global.LoadScene("baike_FindCards");
    }
}
