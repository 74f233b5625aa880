/*
 * Runs the on-screen controls and readout during a bunny run: it shows the distance covered as a
 * score, starts the run from a button or a swipe, and announces speed-ups and the current name.
 * Start must run before SetName, because it fills the lookup from card names to display names and
 * records the bunny's starting depth. Update samples the score on a fixed interval, and a sample
 * can trigger StartUpSpeed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PanelControl : MonoBehaviour
{
	public BText text;
	public Text nameText;
	public GameObject go;
	public GameObject btnSetup;
    public GameObject guide;
    public UpSpeedRemind upSpeedRemind;

    public NameBgAnim[] mameBgAnims;

	/// <summary>
	/// Bunny's starting z, truncated to int; later positions subtract it so the score starts at 0.
	/// </summary>
	private int offsetLeng;

	internal int score;

	private float scoreTime = 0.2f;
	/// <summary>
	/// Starts at 0, so the first Update refreshes the score at once.
	/// </summary>
	private float scoreTimer;

    //对照字典
    Dictionary<string, string> ModelsNameMateDictinory = new Dictionary<string, string>();

    Vector3 downPos;

	void Start()
	{
		offsetLeng = (int)SceneRunningBunny.instance.bunny.transform.position.z;

		text.SetText("0");
		go.SetActive (false);
		nameText.text = string.Empty;

		upSpeedRemind.gameObject.SetActive(false);
     
        for (int i = 0; i < ZalveNix.CardStore.Instance.cards.Length; i++)
        {
            // Dictionary.Add throws if two cards share a name.
            ModelsNameMateDictinory.Add(ZalveNix.CardStore.Instance.cards[i].name,ZalveNix.CardStore.Instance.cards[i].chineseName);
        }
	}

	private void StartRun()
	{
		go.SetActive (true);

		// The banner starts five times its size and invisible, fades in over 0.3 s while shrinking
		// to 1.8, then FadeOut runs when the scale tween ends.
		go.transform.localScale = Vector3.one * 5;
		BTool.Alpha (go.transform, 0);

		float t = 0.3f;
		BTool.Alpha (go.transform, 1, t);
		BTool.Scale (go.transform, Vector3.one * 1.8f, t, BTween.EaseType.ExpoEaseIn, FadeOut);
	}

	void Update () 
	{
        
        #region 动分数

        scoreTimer -= Time.deltaTime;
        if (scoreTimer < 0)
        {
            scoreTimer = scoreTime;
            ScoreUpdate();
        }

        #endregion

        //拖拽开始
        if (SceneRunningBunny.instance.bunny.animator.enabled && guide.activeInHierarchy && !SceneRunningBunny.instance.bunny.canRun)
        {
            if (Input.GetMouseButtonDown(0))
            {
                downPos = Input.mousePosition;//按下点

            }
            if (Input.GetMouseButtonUp(0))
            {
                // Press and release must be more than 5% of screen width apart, e.g. over 54 px on
                // a 1080-px-wide screen.
                if ((downPos - Input.mousePosition).magnitude > (Screen.width * 0.05f))
                {
                    if (SceneRunningBunny.instance.panelOption.gameObject.activeInHierarchy)
                    {
                        // Returning here also skips the Escape check for this frame.
                        return;
                    }
                    OnBtnStartCli();
                }
            }
        }

        //安卓返回键.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SceneRunningBunny.instance.panelOption.gameObject.activeInHierarchy)
            {
                return;
            }
            OnBtnBackCli();
        }
       


    }

    private void ScoreUpdate()
    {
        // Example: a start z of 3.4 gives an offset of 3, so at z 53.9 the score is 53 - 3 = 50.
        score = (int)SceneRunningBunny.instance.bunny.trans.position.z - offsetLeng;

        //动态增加速度.

        text.SetText(score + "m");

        // Fires only when a sampled score is positive, an exact multiple of the remind distance,
        // and the bunny is below the remind's max speed.
        if (SceneRunningBunny.instance.bunny.runSpeed < upSpeedRemind.maxSpeed && score > 0 && score % upSpeedRemind.distance == 0)
        {
            SceneRunningBunny.instance.panelControl.StartUpSpeed();
        }
    }

	private void FadeOut()
	{
		// Fades the banner out over one second.
		BTool.Alpha (go.transform, 0, 1);
	}

	internal void In()
	{
        this.gameObject.SetActive(true);
    }

	internal void Out()
	{
		this.gameObject.SetActive (false);
	}

	internal void SetName(string nameEn)
	{
		// Known names show their mapped name above the English one, unknown names show as given,
		// and every name background shakes either way.
		if (ModelsNameMateDictinory.ContainsKey(nameEn))
        {
            nameText.text = ModelsNameMateDictinory[nameEn]+"\n" + nameEn;

        }
        else
        {
            nameText.text = nameEn;
        }
       
		for(int i = 0; i < mameBgAnims.Length; i++)
		{
			mameBgAnims [i].StartShake ();
		}
	}

	internal void StartUpSpeed()
	{
		upSpeedRemind.gameObject.SetActive(true);

		// Drops the reminder from y 900 to 460 with a bounce over 0.5 s, then starts its timer.
		upSpeedRemind.transform.localPosition = new Vector3 (0, 900, 0);

		BTool.Move (upSpeedRemind.transform, new Vector3 (0, 460, 0), 0.5f,false,BTween.EaseType.BounceEaseOut);

		upSpeedRemind.StartTimer ();
	}

	#region UI 布局布置

	public void OnBtnStartCli()
	{
        //修改提示图
        guide.SetActive(false);
        btnSetup.SetActive(false);

		SoundPlayer.Play(Resources.Load<AudioClip>("go"));
        
		SceneRunningBunny.instance.bunny.StartRun();
		StartRun();
	}

    /// <summary>
    /// 返回.
    /// </summary>
	public void OnBtnBackCli()
	{
        ExitConfirmation.Show("baike_MainMenu");
    }

	public void OnBtnSetupCli()
	{
		SceneRunningBunny.instance.panelOption.In ();
	}

	#endregion
}
