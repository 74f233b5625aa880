using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Home panel of the parents' area: shows the baby's name and the play-time limit, opens the other
/// panels and leaves the parents' area.
/// </summary>
public class PanelMainMenu : MonoBehaviour
{
	public Text textName;
	public Text textPlayTime;

	/// <summary>
	/// 父中心初始化进入
	/// </summary>
	internal void In ()
	{
		gameObject.SetActive (true);
		Refresh ();
	}
	internal void Out ()
	{
		gameObject.SetActive (false);
	}
	/// <summary>
	/// 父中心菜单点击: 1 baby info, 2 play time, 3 help, 4 about, 5 feedback, 6 login.
	/// Each panel slides in and hides this one when its slide ends.
	/// </summary>
	public void OnMenuCli (int num)
	{
		SoundPlayer.Play (SceneParentsCenter.instance.btnSound);
		switch (num) {
		case 1:
			SceneParentsCenter.instance.panelBabyInfo.In ();
			break;
		case 2:
			SceneParentsCenter.instance.panelSetRest.In ();
			break;
		case 3:
			SceneParentsCenter.instance.panelHelp.In ();
			break;
		case 4:
			SceneParentsCenter.instance.panelAbout.In ();
			break;
		case 5:
			SceneParentsCenter.instance.panelFeedback.In ();
			break;
		case 6:
			SceneParentsCenter.instance.panelLogin.In ();
			break;
		}
	}
	/// <summary>
	/// 返回按钮: leaves the parents' area.
	/// </summary>
	public void Exit ()
	{
		SoundPlayer.Play (SceneParentsCenter.instance.btnSound);
		SceneParentsCenter.ExitParentsCenter ();
	}
	/// <summary>
	/// 刷新属性: rereads the saved name and play-time limit.
	/// </summary>
	internal void Refresh ()
	{
		string tempName = PlayerPrefs.GetString (SceneParentsCenter.SAVE_NAME);
		textName.text = string.IsNullOrEmpty (tempName) ? "未设置" : tempName;
		// Same default as ChildTimeLock when nothing is saved.
		textPlayTime.text = PlayerPrefs.GetInt (ChildTimeLock.kMaxPlayTime, ChildTimeLock.PLAY_MINUTES1) + "分钟";
	}
}
