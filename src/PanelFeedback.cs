/*
 * Slides a feedback form in from the right, returns to the main menu panel on close, and submits
 * content and contact as a form post.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelFeedback : MonoBehaviour
{
	public InputField content;
	public InputField contact;

	/// <summary>
	/// 父中心初始化进入
	/// </summary>
	internal void In ()
	{
		gameObject.SetActive (true);
		transform.localPosition = new Vector3 (SceneParentsCenter.screenW, 0, 0);
		BTool.Move (transform, Vector3.zero, 0.2f, false, MoveEnd);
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
	

	public void Close ()
	{
		SoundPlayer.Play (SceneParentsCenter.instance.btnSound);
		Out ();
	}
	public void Submit ()
	{
		SoundPlayer.Play (SceneParentsCenter.instance.btnSound);
		// Empty content, and then a missing network, each show an alert and stop. Contact may be
		// empty and is sent under the key mobile.
		if (string.IsNullOrEmpty (content.text)) {
			DialogAlert.Show ("Prefabs/SimpleAlert", transform, "未填写任何信息！",1);
			return;
		}
		if (!BTool.IsNetWorkOK) {
			DialogAlert.Show ("Prefabs/SimpleAlert", transform, "网络不可用，无法提交！", 1);
			return;
		}
		Dictionary<string, string> dic = new Dictionary<string, string> ();
		dic.Add ("content", content.text);
		dic.Add ("mobile", contact.text);
		Http.Post ("http://www.website.example/Api/feedback", dic);
		DialogAlert.Show ("Prefabs/SimpleAlert", transform, "提交成功，感谢您的反馈！", 1);
	}
}
