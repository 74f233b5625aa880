/*
 * Shows baby name, birthday and sex from PlayerPrefs and opens one of three editor panels by menu
 * number. Closing cancels an open editor first and only leaves the panel when none is open. On
 * entry it slides in from the right, and MoveEnd then takes the main menu panel out.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBabyInfo : MonoBehaviour
{
	public PanelSetName panelSetName;
	public PanelSetBirthday panelSetBirthday;
	public PanelSetSex panelSetSex;
	
	//属性
	Text textName;
	Text textBirthday;
	Text textSex;
	/// <summary>
	/// 父中心初始化进入
	/// </summary>
	internal void In ()
	{
		panelSetName.Out ();
		panelSetBirthday.Out ();
		panelSetSex.Out ();
		gameObject.SetActive (true);
		transform.localPosition = new Vector3 (SceneParentsCenter.screenW, 0, 0);
		BTool.Move (transform, Vector3.zero, 0.2f, false, MoveEnd);
		Refresh ();
	}
	private void MoveEnd ()
	{
		SceneParentsCenter.instance.panelMainMenu.Out ();
	}
	internal void Out ()
	{
		gameObject.SetActive (false);
		SceneParentsCenter.instance.panelMainMenu.In ();
	}
	/// <summary>
	/// 父中心信息点击
	/// </summary>
	/// <param name="num"></param>
	public void OnMenuCli (int num)
	{
		SoundPlayer.Play (SceneParentsCenter.instance.btnSound);
		switch (num) {
		case 1:
			panelSetName.In ();
			break;
		case 2:
			panelSetBirthday.In ();
			break;
		case 3:
			panelSetSex.In ();
			break;
		}
	}
	/// <summary>
	/// 关闭按钮
	/// </summary>
	public void Close ()
	{
		SoundPlayer.Play (SceneParentsCenter.instance.btnSound);
		if (panelSetName.gameObject.activeInHierarchy) {
			panelSetName.Cancel ();
		} else if (panelSetBirthday.gameObject.activeInHierarchy) {
			panelSetBirthday.Cancel ();
		} else if (panelSetSex.gameObject.activeInHierarchy) {
			panelSetSex.Cancel ();
		} else {
			Out ();
		}
	}
	/// <summary>
	/// 刷新属性
	/// </summary>
	internal void Refresh ()
	{
		if (!textName) {
			// Each label is found once by child path and cached. Unity's bool test on the field
			// means a destroyed Text is looked up again.
			textName = transform.FindChild ("Menu1/Text2").GetComponent<Text> ();
		}
		string tempName = PlayerPrefs.GetString ("name");
		if (string.IsNullOrEmpty (tempName)) {
			textName.text = "未设置";
		} else {
			textName.text = tempName;
		}
		
		if (!textBirthday) {
			textBirthday = transform.FindChild ("Menu2/Text2").GetComponent<Text> ();
		}
		int year = PlayerPrefs.GetInt ("year", 0);
		int month = PlayerPrefs.GetInt ("month");
		int day = PlayerPrefs.GetInt ("day");
		// With year 0, the label keeps whatever text it already had.
		if (year != 0) {
			textBirthday.text = year + "-" + month + "-" + day;
		}
		if (!textSex) {
			textSex = transform.FindChild ("Menu3/Text2").GetComponent<Text> ();
		}
		// Sex is stored as an int: 1, also the default, means 小王子 and any other value means 小公主.
		int isBoy = PlayerPrefs.GetInt ("sex", 1);
		textSex.text = isBoy == 1 ? "小王子" : "小公主";
	}
}
