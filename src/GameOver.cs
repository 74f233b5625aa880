/*
 * Shows the end-of-run panel. In takes the final score and compares it with a best score stored in
 * PlayerPrefs under one of three keys, chosen by the options slider. It saves the score if it is
 * higher, then fills the current and best labels, the difficulty label and the new-record visuals.
 * It then drops the plate in with a tween and starts StarsIn, which reveals up to three star
 * images by score threshold. Buttons go back to the menu scene, open the options panel or reload
 * the level, and Escape acts as back only while the options panel is hidden.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    /// <summary>
    /// One best-score key per difficulty. In picks one by slider value 1 or 2, and any other value
    /// falls back to this first key.
    /// </summary>
    private const string MAX_RECORD_KEY0 = "max_record_key0";
    private const string MAX_RECORD_KEY1 = "max_record_key1";
    private const string MAX_RECORD_KEY2 = "max_record_key2";

    public Transform plate;
    public BText mTextCurrentRecord;
    public BText mTextMaxRecord;
    /// <summary>
    /// Star images revealed in order by StarsIn. In and StarsIn index all three slots.
    /// </summary>
    public Image[] stars = new Image[3];
    /// <summary>
    /// Thresholds are compared with &gt;= in StarsIn, and each is checked on its own rather than as
    /// nested tiers.
    /// </summary>
    public int oneStarScore = 300;
    public int twoStarScore = 1000;
    public int threeStarScore = 3000;

    public Text textNanDu;
    public GameObject glow;
    public GameObject shuaxinjilu;
    public GameObject nandutishi;
    int mCurrentRecord;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // While the options panel is shown, Escape does nothing here.
            if (SceneRunningBunny.instance.panelOption.gameObject.activeInHierarchy)
            {

            }
            else
            {
                OnBack();
            }
        }
    }

    public void OnBack()
    {
        MainAppManager.GetInstanse().LoadSceneAssetBundle("baike_MainMenu");
    }

    public void OnSetup()
    {
        SceneRunningBunny.instance.panelOption.In();
    }

    public void OnAgain()
    {
        // When the time-limit flag is set, the lock is shown instead of restarting. Otherwise the
        // current scene is reloaded by name.
        if (ChildTimeLock.timeIsUp)
        {
            ChildTimeLock.Lock();
        }
        else
        {
            Application.LoadLevel(Application.loadedLevelName);
        }
    }

    internal void In(int score)
    {
        gameObject.SetActive(true);

        mCurrentRecord = score;

        string MAX_RECORD_KEY = MAX_RECORD_KEY0;
        if (SceneRunningBunny.instance.panelOption.slider.value == 1)
        {
            MAX_RECORD_KEY = MAX_RECORD_KEY1;
        }
        else if (SceneRunningBunny.instance.panelOption.slider.value == 2)
        {
            MAX_RECORD_KEY = MAX_RECORD_KEY2;
        }

        // A missing key yields -1, so a first score of 0 still counts as a record and is saved.
        int recordV = PlayerPrefs.GetInt(MAX_RECORD_KEY, -1);
        if (mCurrentRecord > recordV)
            PlayerPrefs.SetInt(MAX_RECORD_KEY, mCurrentRecord);

        // Stars are hidden before the coroutine starts, so a reused panel shows no stars from an
        // earlier run.
        stars[0].enabled = false;
        stars[1].enabled = false;
        stars[2].enabled = false;
        StartCoroutine(StarsIn(score));

        mTextCurrentRecord.SetText(score.ToString() + "m");
        // Compared against the old stored value. For example, with 500 stored and a score of 800,
        // 800 is saved, the record marker and glow show, and the best label reads 800m.
        if (score > recordV)
        {
            nandutishi.SetActive(false);
            shuaxinjilu.SetActive(true);
            recordV = score;

            // The best-score group sits lower (-350) when the record marker is shown, and at -225
            // otherwise.
            mTextMaxRecord.transform.parent.localPosition = new Vector3(-134, -350, 0);
            glow.SetActive(true);

            SoundPlayer.Play(Resources.Load<AudioClip>("high_score"));

        }
        else
        {
            nandutishi.SetActive(true);
                
            shuaxinjilu.SetActive(false);
            mTextMaxRecord.transform.parent.localPosition = new Vector3(-134, -225, 0);
            glow.SetActive(false);
        }
        mTextMaxRecord.SetText(recordV + "m");

        // A fixed prefix plus a word picked by slider value. An unmatched value leaves just the
        // prefix.
        textNanDu.text = "当前难度：";
        if (SceneRunningBunny.instance.panelOption.slider.value == 0)
        {
            textNanDu.text += "简单";
        }
        else if (SceneRunningBunny.instance.panelOption.slider.value == 1)
        {
            textNanDu.text += "中等";
        }
        else if (SceneRunningBunny.instance.panelOption.slider.value == 2)
        {
            textNanDu.text += "困难";
        }

        // The plate starts at y 1550 and tweens down to 180 over 0.3s with a back-ease overshoot.
        plate.localPosition = new Vector3(0, 1550, 0);
        BTool.Move(plate, new Vector3(0, 180, 0), .3f, false, BTween.EaseType.BackEaseOut);

        SoundPlayer.Play(Resources.Load<AudioClip>("game_over"));
    }

    IEnumerator StarsIn(int score)
    {
        // Stars appear 0.5s, 0.8s and 1.1s after In. Each later wait runs only if that star's
        // threshold is met.
        yield return new WaitForSeconds(.5f);

        float scaleTime = .3f;

        if (score >= oneStarScore)
        {
            stars[0].enabled = true;

            // Each star is first set transparent and enlarged, then fades in and shrinks to its
            // resting scale over scaleTime.
            BTool.Alpha(stars[0].transform, 0);
            BTool.Scale(stars[0].transform, Vector3.one * 5);

            BTool.Alpha(stars[0].transform, 1, scaleTime);
            BTool.Scale(stars[0].transform, Vector3.one * 1.195f, scaleTime, BTween.EaseType.ExpoEaseIn);
        }

        if (score >= twoStarScore)
        {
            yield return new WaitForSeconds(.3f);

            stars[1].enabled = true;

            BTool.Alpha(stars[1].transform, 0);
            BTool.Scale(stars[1].transform, Vector3.one * 7.5f);

            BTool.Alpha(stars[1].transform, 1, scaleTime);
            BTool.Scale(stars[1].transform, Vector3.one * 1.495f, scaleTime, BTween.EaseType.ExpoEaseIn);
        }

        if (score >= threeStarScore)
        {
            yield return new WaitForSeconds(.3f);

            stars[2].enabled = true;

            BTool.Alpha(stars[2].transform, 0);
            BTool.Scale(stars[2].transform, Vector3.one*5);

            BTool.Alpha(stars[2].transform, 1, scaleTime);
            BTool.Scale(stars[2].transform, Vector3.one * 1.195f, scaleTime, BTween.EaseType.ExpoEaseIn);
        }
    }

    internal void Out()
    {
        // Deactivating the object also stops a StarsIn coroutine still running on it.
        gameObject.SetActive(false);
    }
}
