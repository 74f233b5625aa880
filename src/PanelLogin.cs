/*
 * Out and Close hide this panel and bring the main menu panel back; Close also plays the button
 * sound.
 */
using UnityEngine;

public class PanelLogin : MonoBehaviour
{
	/// <summary>
	/// 父中心初始化进入
	/// </summary>
	internal void In ()
	{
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
}
