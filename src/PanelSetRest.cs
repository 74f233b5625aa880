/*
 * Lets a parent pick one of three play-time limits. In activates the panel to the right at
 * screenW, slides it to the centre through BTool.Move, and calls the main menu panel's Out on
 * arrival. Out refreshes and brings back the main menu. The chosen limit is saved under the
 * PlayerPrefs key MaxPlayTime and shown on three clock images and the gou marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSetRest : MonoBehaviour {
    public Image clock1;
    public Image clock2;
    public Image clock3;

    public Sprite pic1_1;
    public Sprite pic1_2;
    public Sprite pic2_1;
    public Sprite pic2_2;
    public Sprite pic3_1;
    public Sprite pic3_2;
    public Transform gou;

    internal void In()
    {
        gameObject.SetActive(true);
        transform.localPosition = new Vector3(SceneParentsCenter.screenW, 0, 0);

        BTool.Move(transform, Vector3.zero, 0.2f, false, MoveEnd);

        // When nothing has been saved yet, ChildTimeLock.PLAY_MINUTES1 is shown as selected.
        int MaxPlayTime = PlayerPrefs.GetInt("MaxPlayTime", ChildTimeLock.PLAY_MINUTES1);
        SetClockImg(MaxPlayTime);
    }

    void MoveEnd()
    {
        SceneParentsCenter.instance.panelMainMenu.Out();
    }

    internal void Out()
    {
        SceneParentsCenter.instance.panelMainMenu.Refresh();
        gameObject.SetActive(false);
        SceneParentsCenter.instance.panelMainMenu.In();
    }

    void SetClockImg(int interval)
    {
        // The selected clock gets its _1 sprite and the others their _2 sprite. gou moves to the
        // selected clock's x and keeps its own y and z. A value that matches none of the three
        // leaves the sprites and gou unchanged.
        Vector3 gouPos = gou.localPosition;
        if(interval == ChildTimeLock.PLAY_MINUTES1)
        {
            clock1.sprite = pic1_1;
            clock2.sprite = pic2_2;
            clock3.sprite = pic3_2;
            gouPos.x = clock1.transform.localPosition.x;
        }
        else if(interval == ChildTimeLock.PLAY_MINUTES2)
        {
            clock1.sprite = pic1_2;
            clock2.sprite = pic2_1;
            clock3.sprite = pic3_2;
            gouPos.x = clock2.transform.localPosition.x;
        }
        else if (interval == ChildTimeLock.PLAY_MINUTES3)
        {
            clock1.sprite = pic1_2;
            clock2.sprite = pic2_2;
            clock3.sprite = pic3_1;
            gouPos.x = clock3.transform.localPosition.x;
        }
        gou.localPosition = gouPos;
    }
    /// <summary>
    /// 点击儿童游戏时间选项菜单
    /// </summary>
    public void OnMenuCli(int num)
    {
        SoundPlayer.Play(SceneParentsCenter.instance.btnSound);
        switch (num)
        {
            case 1:
                break;
            case 2:
                break;
        }
    }

    public void OnTimeIntervalCli(int num)
    {
        SoundPlayer.Play(SceneParentsCenter.instance.btnSound);
        switch (num)
        {
            case 1:
                PlayerPrefs.SetInt("MaxPlayTime", ChildTimeLock.PLAY_MINUTES1);
                SetClockImg(ChildTimeLock.PLAY_MINUTES1);
                break;
            case 2:
                PlayerPrefs.SetInt("MaxPlayTime", ChildTimeLock.PLAY_MINUTES2);
                SetClockImg(ChildTimeLock.PLAY_MINUTES2);
                break;
            case 3:
                PlayerPrefs.SetInt("MaxPlayTime", ChildTimeLock.PLAY_MINUTES3);
                SetClockImg(ChildTimeLock.PLAY_MINUTES3);
                break;
        }

        // After saving, any ChildTimeLock in the scene reloads the limit; when there is none, only
        // the saved value changes.
        var lockObj = GameObject.FindObjectOfType<ChildTimeLock>();
        if (lockObj)
        {
            lockObj.LoadMaxPlayTime();
        }
    }

    public void Close()
    {
        SoundPlayer.Play(SceneParentsCenter.instance.btnSound);
        Out();
    }
}
