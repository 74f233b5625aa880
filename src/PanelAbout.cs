/*
 * Slides an about panel in from the right and gives control back to the main menu panel when it
 * leaves. Start fills a label with the app version and build number.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelAbout : MonoBehaviour
{

	public Text versionText;

	void Start ()
	{
		versionText.text = "《魔法百科》版本号：V" + CurrentBundleVersion.version + " (build " + CurrentBundleVersion.build + ")";
	}
	/// <summary>
	/// 父中心初始化进入
	/// </summary>
	internal void In ()
	{
		gameObject.SetActive (true);
		// Starts one screen width to the right, so moving to zero brings it into view.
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

	public void OpenURL ()
	{
		Application.OpenURL ("http://www.website.example/cards/");
	}
}
