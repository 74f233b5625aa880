/*
 * Runs the AR play screen as a state machine over Init, Play, TakePhoto, PhotoPreview and
 * Activation. SetState calls DoStateTransition to do the UI, camera and tracking work for each
 * change. The trackable callbacks wired by MainPlayTrackableEventHelper flow into
 * ShouldRegisterTrackingImageTarget, RegisterTrackingImageTarget and
 * UnregisterTrackingImageTarget. Those keep _registeredCards and the shared _currentCardModel in
 * step with what the camera sees, and can hand the model to the off-card controller when the last
 * card is lost. A static instance and the defaultShowActive flag let other code reach this
 * controller and ask for the activation page on entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainPlayController : MonoBehaviour {
	/// <summary>
	/// Number of registrations allowed before unused sceneries and assets are unloaded; with 20 the
	/// cleanup runs on the 21st registration, then the 42nd, and so on.
	/// </summary>
	const int kMaxCacheTrackedCardCount = 20;

	public enum State {
		Init,
		Play,
		TakePhoto,
		PhotoPreview,
		Activation,
	}

	public MainPlayUI mainPlayUI;
	public Fancy.Screenshot screenshot;

	OffCardModelController _offTargetController;
	string[] _trialCards;
	/// <summary>
	/// Counts RegisterTrackingImageTarget calls in every state since the last cleanup.
	/// </summary>
	int _trackedCardCount = 0;

	/// <summary>
	/// Cards currently tracked in Play, in registration order; the last entry becomes current when
	/// another card is lost.
	/// </summary>
	List<GameObject> _registeredCards = new List<GameObject>();
	/// <summary>
	/// Shared card and model pair behind GetCurrentCard and GetCurrentModelControl; it follows a
	/// tracked target or, after HandleOffCardModelForTarget, the off-card model control.
	/// </summary>
	CardModel _currentCardModel = new CardModel();
	Vuforia.VuforiaBehaviour vBehaviour;
	/// <summary>
	/// Changes only through SetState, apart from the direct assignment in FinishVuforiaStart.
	/// </summary>
	State _state = State.Init;

	//show activation page
	public static bool defaultShowActive = false;

	//Singleton
	private static MainPlayController __instance = null;
	public static MainPlayController Instance() { return __instance; }

	/// <summary>
	/// Looked up lazily on this GameObject and cached, so the OffCardModelController must sit on
	/// the same object.
	/// </summary>
	OffCardModelController offTargetController {
		get {
			if (_offTargetController == null) {
				_offTargetController = GetComponent<OffCardModelController>();
			}
			return _offTargetController;
		}
	}

	/// <summary>
	/// Returns to Play first. On a successful activation it shows a success toast, and when the
	/// page was requested through defaultShowActive it loads the main menu one second later. That
	/// delay goes through Invoke by method name, so GotoMainMenu must keep its name.
	/// </summary>
	public void ActivationDidQuitWithActivation(bool withActivation) {
		SetState(State.Play);
		if (withActivation) {
			mainPlayUI.ShowToastWithText("恭喜您！激活成功！");
			if (defaultShowActive) {
				defaultShowActive = false;
				Invoke ("GotoMainMenu", 1);
			}
		}
		defaultShowActive = false; // the menu's request is used up, or the next scan opens activation again
	}
	
	private void GotoMainMenu() {
		MainAppManager.GetInstanse().LoadSceneAssetBundle ("baike_MainMenu");
	}

	/// <summary>
	/// Finds the first VuforiaBehaviour in the scene once and caches it; photo preview turns it off
	/// and back on.
	/// </summary>
	Vuforia.VuforiaBehaviour GetVuforiaBehaviour() {
		if (vBehaviour == null) {
			vBehaviour = FindObjectOfType<Vuforia.VuforiaBehaviour>();
		}
		return vBehaviour;
	}

	/// <summary>
	/// Keeps one static instance: a previous instance has its component destroyed and this one
	/// takes its place.
	/// </summary>
	void Awake() {
		if (__instance != null) {
			Destroy(__instance);
		}
		__instance = this;
	}
	
	// Use this for initialization
	void Start () {
		MusicPlayer.GetInstanc ().Stop ();
		StartCoroutine(FinishVuforiaStart());
	}

	/// <summary>
	/// Restores menu music, balancing the Stop in Start, and clears the static reference only if it
	/// still points here, so a newer instance is not lost.
	/// </summary>
	void OnDestroy () {
		MusicPlayer.GetInstanc ().PlayMenuMusic ();
		if (__instance == this) {
			__instance = null;
		}
	}

	/// <summary>
	/// Waits for the end of the first frame before leaving Init, so the first transition runs after
	/// the Start calls of that frame.
	/// </summary>
	IEnumerator FinishVuforiaStart() {
		yield return new WaitForEndOfFrame();
		if (defaultShowActive) {
			// Runs the Play to Activation transition directly and records the Activation state, so
			// closing the activation page runs the Activation to Play branch.
			DoStateTransition(State.Play, State.Activation);
			_state = State.Activation;
		} else {
			SetState(State.Play);
		}
	}

	public ZalveNix.Card GetCurrentCard() {
		return _currentCardModel.card;
	}

	public ModelControl GetCurrentModelControl() {
		return _currentCardModel.modelControl;
	}

	/// <summary>
	/// Does nothing unless the off-card model is showing; otherwise it hides it and empties the
	/// current model and its UI.
	/// </summary>
	public void ClearOffCardContent() {
		if (offTargetController.IsShowingOffCardModel()) {
			offTargetController.HideOffCardModel();
			_currentCardModel.UpdateWithTarget(null);
			mainPlayUI.ChangeUIForCardModel(null);
		}
	}

	// #pragma mark - State Handling

	public void BackButtonPressed() {
		// Back steps one state back: Play leaves for the main menu scene, the photo states step
		// toward Play, and Activation closes as a quit without activation; Init only logs an
		// error.
		switch (_state) {
		case State.Play:
			MainAppManager.GetInstanse().LoadSceneAssetBundle("baike_MainMenu");
			break;

		case State.TakePhoto:
			SetState(State.Play);
			break;

		case State.PhotoPreview:
			SetState(State.TakePhoto);
			break;

		case State.Activation:
			// NOTE: Change one code might be needed if we allow the back button
			// to be pressed immediately when the activation happens.
			PritaDex.ActivationController.HideUI();
			ActivationDidQuitWithActivation(false);
			break;

		default:
			Debug.LogError("Unhandled back button event!");
			break;
		}
	}

	public State GetState() {
		return _state;
	}

	/// <summary>
	/// Only a real change runs DoStateTransition. The new state is recorded even when the
	/// transition only logs an error, so callers must request pairs that DoStateTransition handles.
	/// </summary>
	public void SetState(State s) {
		if (_state != s) {
			DoStateTransition(_state, s);
			_state = s;
		}
	}

	/// <summary>
	/// Acts on the old and new state pair. The handled pairs are Init to Play, Play to TakePhoto or
	/// Activation, TakePhoto to Play, PhotoPreview or Activation, PhotoPreview to TakePhoto, and
	/// Activation to Play; any other pair only logs an error.
	/// </summary>
	void DoStateTransition(State oldState, State newState) {
		Debug.Log( oldState.ToString() + "||" + newState.ToString() );

		switch (oldState) {
		case State.Play:
			if (newState == State.TakePhoto) {
				mainPlayUI.EnterTakePhotoMode();
				// Sets up the off-card model for the current target before ClearAllRegistredCards
				// unloads all tracked AR content.
				if (!offTargetController.IsShowingOffCardModel()) {
					HandleOffCardModelForTarget(_currentCardModel.cardTarget);
				}
				ClearAllRegistredCards();
			} else if (newState == State.Activation) {
				// Opens the activation page with ActivationDidQuitWithActivation as its callback,
				// then hides the off-card model and the main UI until Activation to Play shows it
				// again.
				PritaDex.ActivationController.ShowUI(this.ActivationDidQuitWithActivation);
				offTargetController.HideOffCardModel();
				mainPlayUI.SetMainUIVisible(false);
				mainPlayUI.ChangeUIForCardModel(null);
			} else {
				Debug.LogError("Something wrong about the state transition logic!");
			}
			break;

		case State.TakePhoto:
			if (newState == State.Play) {
				// 从拍照模式退出，自动切换到默认摄像头
				if (Vuforia.CameraDevice.Instance.GetCameraDirection() != Vuforia.CameraDevice.CameraDirection.CAMERA_DEFAULT) {
					SwitchCamera();
				}
				mainPlayUI.ExitTakePhotoMode();
				VuforiaTrackingControl.ResetTracking();
			} else if (newState == State.PhotoPreview) {
				// Off-card input and the VuforiaBehaviour are turned off here and back on in the
				// PhotoPreview to TakePhoto branch.
				offTargetController.inputEnabled = false;
				GetVuforiaBehaviour().enabled = false;
			} else if (newState == State.Activation) {
				// Leaves photo mode UI first, then runs the same steps as Play to Activation.
				mainPlayUI.ExitTakePhotoMode();
				PritaDex.ActivationController.ShowUI(this.ActivationDidQuitWithActivation);
				offTargetController.HideOffCardModel();
				mainPlayUI.SetMainUIVisible(false);
				mainPlayUI.ChangeUIForCardModel(null);
			} else {
				Debug.LogError("Something wrong about the state transition logic!");
			}
			break;

		case State.PhotoPreview:
			if (newState == State.TakePhoto) {
				mainPlayUI.HidePhotoPreview();
				offTargetController.inputEnabled = true;
				GetVuforiaBehaviour().enabled = true;
			} else {
				Debug.LogError("Something wrong about the state transition logic!");
			}
			break;

		case State.Init:
			// Nothing to do when leaving Init for Play.
			if (newState == State.Play) {
				
			} else {
				Debug.LogError("Something wrong about the state transition logic!");
			}
			break;

		case State.Activation:
			if (newState == State.Play) {
				mainPlayUI.SetMainUIVisible(true);
			} else {
				Debug.LogError("Something wrong about the state transition logic!");
			}
			break;
		
		default:
			Debug.LogError("Unhandled state transition!");
			break;
		}
	}

	// #pragma mark - Vuforia Trackable Event Helper

	public bool ShouldRegisterTrackingImageTarget(GameObject target) {
		// When isActivated is set, every target is accepted; while activation is in progress,
		// every target is refused.
		if (PritaDex.ActivationStore.Instance.isActivated) {
			return true;
		}
		if (PritaDex.ActivationController.isActivating) { // A situation that actually should not happen. 
			return false;
		}

		// The trial names are built once on first use. A target passes only when its GameObject
		// name equals one of them exactly, so case and spaces must match: "Tiger" would not match
		// "tiger".
		if (_trialCards == null) {
			_trialCards = new string[]{"tiger","tyrannosaurus","shark","space shuttle", "solar system", "zalvenix", "robot", "Labi Baby"};
		}

		foreach (string card in _trialCards) {
			if (card.Equals(target.name)) {
				return true;
			}
		}

		// Block other targets, show activation page.
		if (_state != State.Activation) {
			SetState(State.Activation);
		}

		return false;
	}

	public void RegisterTrackingImageTarget(GameObject target) {

		// Only Play registers a card: the target is appended, its AR content loaded, it becomes
		// the current model, any off-card model is hidden and the card's scenery becomes
		// preferred.
		if (GetState() == State.Play) {
			_registeredCards.Add(target);
			DynamicLoadingARTrackableEventHandler dynamicLoadingTrackable = target.GetComponent<DynamicLoadingARTrackableEventHandler>();
			dynamicLoadingTrackable.LoadARContent();

			_currentCardModel.UpdateWithTarget(target);
			_currentCardModel.modelControl.showCreatEffect = true;
			offTargetController.HideOffCardModel();
			ZalveNix.Card card = GetCurrentCard();
			if (card != null) {
				EnvironmentController.instance.SetPreferredScenery(card.scenery);
			}
			mainPlayUI.HideOncePanelIfNeeded();
			mainPlayUI.ChangeUIForCardModel(_currentCardModel);


		} else if (GetState() == State.TakePhoto) {
			// In TakePhoto the target is not added; a toast asks the user to leave photo mode with
			// the back button before scanning.
			mainPlayUI.ShowToastWithText("请点击“返回”退出拍照模式，再扫卡片。");
		}

		// The counter rises on every call, whatever the state. Past kMaxCacheTrackedCardCount it
		// unloads unused sceneries and Resources assets and starts again from zero.
		if (++_trackedCardCount > kMaxCacheTrackedCardCount) {
			EnvironmentController.instance.UnloadUnusedSceneries();
			Resources.UnloadUnusedAssets();

			_trackedCardCount = 0;
		}


	}

	public void UnregisterTrackingImageTarget(GameObject target) {

		// Only Play reacts; a target not in _registeredCards skips steps 1 and 2 but still
		// refreshes the UI.
		if (GetState() == State.Play) {
			if (_registeredCards.Remove(target)) {
				// Step 1: Update model control, display off card model if needed.
				EnvironmentController environmentController = EnvironmentController.instance;
				// With no card left, the preferred scenery is reset. If the scenery is still
				// visible the current model is emptied; otherwise, or with no
				// EnvironmentController, the lost target moves to the off-card model.
				if (_registeredCards.Count == 0) {
					if (environmentController) {
						environmentController.ResetPreferredScenery();
						if (environmentController.IsCurrentSceneryVisible()) {
							_currentCardModel.UpdateWithTarget(null);
						} else {
							HandleOffCardModelForTarget(target);
						}
					} else {
						HandleOffCardModelForTarget(target);
					}
				} else {
					// Otherwise the most recently registered remaining card becomes current:
					// registering A, B and C, then losing C, makes B current.
					GameObject nextTarget = _registeredCards[_registeredCards.Count - 1];
					_currentCardModel.UpdateWithTarget(nextTarget);
					ZalveNix.Card card = GetCurrentCard();
					if (card != null && environmentController) {
						environmentController.SetPreferredScenery(card.scenery);
					}
				}

				// Step 2: Release registered card. Put it after step 1 to reduce visual glitch.
				DynamicLoadingARTrackableEventHandler dynamicLoadingTrackable = target.GetComponent<DynamicLoadingARTrackableEventHandler>();
				dynamicLoadingTrackable.UnloadARContent();
			}
			// Step 3: Update mainPlayUi.
			mainPlayUI.ChangeUIForCardModel(_currentCardModel);
		}
	}

	/// <summary>
	/// Unloads the AR content of every registered card and empties the list; entering TakePhoto
	/// from Play calls it.
	/// </summary>
	void ClearAllRegistredCards() {
		foreach (GameObject card in _registeredCards) {
			DynamicLoadingARTrackableEventHandler dynamicLoadingTrackable = card.GetComponent<DynamicLoadingARTrackableEventHandler>();
			dynamicLoadingTrackable.UnloadARContent();
		}
		_registeredCards.Clear();
	}

	/// <summary>
	/// Shows the off-card model for target and points _currentCardModel's model control at the
	/// off-card controller's, so GetCurrentModelControl then returns that one.
	/// </summary>
	void HandleOffCardModelForTarget(GameObject target) {
		offTargetController.ShowOffCardModelForTarget(target);
		_currentCardModel.UpdateModelControl(offTargetController.GetOffCardModelControl());
	}

	// #pragma mark - Screenshot (Delegated to Fancy.Screenshot)

	public void TakeOneScreenshot() {
		// The photo controls are hidden before the capture is requested; when screenshot is unset,
		// that hiding is all that happens.
		mainPlayUI.SetTakePhotoUIVisible(false);

		if (screenshot) {
			Debug.Log( screenshot.gameObject.name );
			// The GameObject and method name passed here match ScreenshotDidSave below, so both
			// must be kept in step.
			screenshot.TakeScreenshot(this.ScreenshotDidGetSprite, gameObject, "ScreenshotDidSave");
		}
	}

	/// <summary>
	/// Moves to PhotoPreview, which turns off off-card input and the VuforiaBehaviour, then shows
	/// the captured sprite.
	/// </summary>
	public void ScreenshotDidGetSprite(Sprite sprite) {
		SetState(State.PhotoPreview);
		mainPlayUI.ShowPhotoPreviewWithImage(sprite);
	}

	/// <summary>
	/// Only the exact string "true" counts as saved; any other value shows the message asking the
	/// user to allow photo access in settings.
	/// </summary>
	public void ScreenshotDidSave(string success) {
		string message = null;
		if (success.Equals("true")) {
			message = "照片已保存";
		} else {
			message = "无法保存到系统相册，请在设置里允许“魔法百科”访问“照片”";
		}
		mainPlayUI.ShowToastWithText(message);
	}

	/// <summary>
	/// Toggles between the default and front camera. The device is stopped and deinitialised before
	/// Init with the other direction and Start, and the off-card controller is told which direction
	/// is in use after the restart.
	/// </summary>
	public void SwitchCamera() {
		Vuforia.CameraDevice cameraDevice = Vuforia.CameraDevice.Instance;
		bool isDefaultCamera = cameraDevice.GetCameraDirection() == Vuforia.CameraDevice.CameraDirection.CAMERA_DEFAULT;
		
		cameraDevice.Stop();
		cameraDevice.Deinit();
		
		Vuforia.CameraDevice.CameraDirection cameraDirection = isDefaultCamera ? Vuforia.CameraDevice.CameraDirection.CAMERA_FRONT : Vuforia.CameraDevice.CameraDirection.CAMERA_DEFAULT;
		cameraDevice.Init(cameraDirection);
		
		cameraDevice.Start();
		
		offTargetController.SetUsingDefaultCamera(cameraDevice.GetCameraDirection() == Vuforia.CameraDevice.CameraDirection.CAMERA_DEFAULT);
	}
}
