using UnityEngine;

namespace Fancy {
	/// <summary>
	/// Android's back button, which Unity reports as the Escape key. HandleUpdate is called once per
	/// frame by the owner.
	/// </summary>
	public class AndroidBackButtonHandler {
		public delegate void BackButtonDelegate();

		public BackButtonDelegate backButtonDelegate;

		public void HandleUpdate() {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				if (backButtonDelegate != null) {
					backButtonDelegate();
				}
			}
		}
	}
}
