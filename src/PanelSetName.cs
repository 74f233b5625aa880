using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Editor of the baby's name over the baby info panel.
/// </summary>
public class PanelSetName : MonoBehaviour
{
	public InputField inputName;

	internal void In ()
	{
		gameObject.SetActive (true);
		inputName.text = PlayerPrefs.GetString (SceneParentsCenter.SAVE_NAME);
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
	/// 确定按钮: saves the name (an empty one shows as unset) and refreshes the baby info panel.
	/// </summary>
	public void Confirm ()
	{
		SoundPlayer.Play (SceneParentsCenter.instance.btnSound);
		PlayerPrefs.SetString (SceneParentsCenter.SAVE_NAME, inputName.text.Trim ());
		Out ();
		SceneParentsCenter.instance.panelBabyInfo.Refresh ();
	}
}
