/*
 * Routes the take-photo panel buttons to MainPlayController: back to Play, switch camera, take a
 * screenshot.
 */
using UnityEngine;

public class TakePhotoUI : MonoBehaviour {
	public void ClosePanel() {
		MainPlayController.Instance().SetState(MainPlayController.State.Play);
	}

	public void SwitchCamera() {
		MainPlayController.Instance().SwitchCamera();
	}

	public void TakeOnePhoto() {
		MainPlayController.Instance().TakeOneScreenshot();
	}
}
