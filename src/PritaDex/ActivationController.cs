using System;
using UnityEngine;
using UnityEngine.UI;

namespace PritaDex {
	/// <summary>
	/// The activation panel: the code entered is sent to the activation server, whose answer is
	/// shown on the panel. Only a successful answer stores the activation and calls back with true;
	/// closing the panel calls back with false.
	/// </summary>
	public class ActivationController : MonoBehaviour {
		public GameObject activationPanel;
		public InputField codeInput;
		public Button submitButton;
		public Button closeButton;
		public Text messageText;

		private static ActivationController _instance = null;
		private static Action<bool> _didQuitCallback = null;

		/// <summary>
		/// True while the panel is shown.
		/// </summary>
		public static bool isActivating {
			get {
				return _instance != null && _instance.activationPanel.activeSelf;
			}
		}

		void Awake() {
			_instance = this;
			submitButton.onClick.AddListener(Submit);
			closeButton.onClick.AddListener(Close);
			activationPanel.SetActive(false);
		}

		void OnDestroy() {
			if (_instance == this) {
				_instance = null;
				_didQuitCallback = null;
			}
		}

		public static void ShowUI(Action<bool> didQuitCallback) {
			if (_instance == null) {
				Debug.LogError("No ActivationController in the scene!");
				return;
			}
			_didQuitCallback = didQuitCallback;
			_instance.codeInput.text = "";
			_instance.messageText.text = "";
			_instance.activationPanel.SetActive(true);
		}

		/// <summary>
		/// Hides the panel without calling back.
		/// </summary>
		public static void HideUI() {
			_didQuitCallback = null;
			if (_instance != null) {
				_instance.activationPanel.SetActive(false);
			}
		}

		void Submit() {
			string message;
			if (ActivationServer.Activate(codeInput.text, out message)) {
				ActivationStore.Instance.isActivated = true;
				Quit(true);
			} else {
				messageText.text = message;
			}
		}

		void Close() {
			Quit(false);
		}

		void Quit(bool withActivation) {
			Action<bool> callback = _didQuitCallback;
			HideUI();
			if (callback != null) {
				callback(withActivation);
			}
		}
	}
}
