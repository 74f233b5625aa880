using UnityEngine;

/// <summary>
/// Editor of the baby's sex over the baby info panel: one button for a boy, one for a girl.
/// </summary>
public class PanelSetSex : MonoBehaviour
{
	internal void In ()
	{
		gameObject.SetActive (true);
	}
	internal void Out ()
	{
		gameObject.SetActive (false);
	}
	/// <summary>
	/// Closes without saving.
	/// </summary>
	public void Cancel ()
	{
		Out ();
	}
	/// <summary>
	/// 性别按钮: 1 boy, 0 girl; saves it and refreshes the baby info panel.
	/// </summary>
	public void OnSexCli (int sex)
	{
		SoundPlayer.Play (SceneParentsCenter.instance.btnSound);
		PlayerPrefs.SetInt (SceneParentsCenter.SAVE_SEX, sex == 1 ? 1 : 0);
		Out ();
		SceneParentsCenter.instance.panelBabyInfo.Refresh ();
	}
}
