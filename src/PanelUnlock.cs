using UnityEngine;

/// <summary>
/// Gate over the parents' area: a swipe to the right of more than 60 pixels opens it, as in the
/// other parents' area (ParentsCenterManager); the back button leaves the parents' area.
/// </summary>
public class PanelUnlock : MonoBehaviour
{
	Vector3 curPos;
	bool isDown;

	/// <summary>
	/// 父中心初始化进入
	/// </summary>
	internal void In ()
	{
		isDown = false;
		gameObject.SetActive (true);
	}
	internal void Out ()
	{
		gameObject.SetActive (false);
	}

	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			curPos = Input.mousePosition;
			isDown = true;
		}
		if (Input.GetMouseButtonUp (0) && isDown) {
			isDown = false;
			// Only a rightward move of more than 60 units between press and release unlocks.
			if (Input.mousePosition.x - curPos.x > 60) {
				Out ();
			}
		}
	}

	/// <summary>
	/// 返回按钮
	/// </summary>
	public void Back ()
	{
		SoundPlayer.Play (SceneParentsCenter.instance.btnSound);
		SceneParentsCenter.ExitParentsCenter ();
	}
}
