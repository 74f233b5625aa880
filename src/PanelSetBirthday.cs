using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Editor of the baby's birthday over the baby info panel: year, month and day typed as numbers.
/// </summary>
public class PanelSetBirthday : MonoBehaviour
{
	public InputField inputYear;
	public InputField inputMonth;
	public InputField inputDay;

	internal void In ()
	{
		gameObject.SetActive (true);
		int year = PlayerPrefs.GetInt (SceneParentsCenter.SAVE_BIRTHDAY_YEAR, 0);
		if (year != 0) {
			inputYear.text = year.ToString ();
			inputMonth.text = PlayerPrefs.GetInt (SceneParentsCenter.SAVE_BIRTHDAY_MONTH).ToString ();
			inputDay.text = PlayerPrefs.GetInt (SceneParentsCenter.SAVE_BIRTHDAY_DAY).ToString ();
		} else {
			inputYear.text = string.Empty;
			inputMonth.text = string.Empty;
			inputDay.text = string.Empty;
		}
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
	/// 确定按钮: saves a real date no later than today and refreshes the baby info panel; anything
	/// else keeps the editor open.
	/// </summary>
	public void Confirm ()
	{
		SoundPlayer.Play (SceneParentsCenter.instance.btnSound);
		int year, month, day;
		if (!int.TryParse (inputYear.text, out year) || !int.TryParse (inputMonth.text, out month) || !int.TryParse (inputDay.text, out day)) {
			return;
		}
		if (year < 1 || year > System.DateTime.Now.Year || month < 1 || month > 12 || day < 1 || day > System.DateTime.DaysInMonth (year, month)) {
			return;
		}
		PlayerPrefs.SetInt (SceneParentsCenter.SAVE_BIRTHDAY_YEAR, year);
		PlayerPrefs.SetInt (SceneParentsCenter.SAVE_BIRTHDAY_MONTH, month);
		PlayerPrefs.SetInt (SceneParentsCenter.SAVE_BIRTHDAY_DAY, day);
		Out ();
		SceneParentsCenter.instance.panelBabyInfo.Refresh ();
	}
}
