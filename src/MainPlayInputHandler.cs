/*
 * Feeds per-frame touch input to the off-card model and the Android back key to
 * MainPlayController, through handlers created in Start and polled each Update.
 */
using UnityEngine;

public class MainPlayInputHandler : MonoBehaviour {
	public Fancy.TapHandler tap;
	public Fancy.PanHandler pan;
	public Fancy.PinchHandler pinch;
	public Fancy.AndroidBackButtonHandler backHandler;

	OffCardModelController offCardModelController;

	// Use this for initialization
	void Start () {
		// The handlers are created fresh here, replacing any set in the Inspector;
		// MainPlayController.Instance() must already have been set by that controller's Awake.
		tap = new Fancy.TapHandler();
		pan = new Fancy.PanHandler();
		pinch = new Fancy.PinchHandler();
		backHandler = new Fancy.AndroidBackButtonHandler();

		if (backHandler != null) {
			backHandler.backButtonDelegate = MainPlayController.Instance().BackButtonPressed;
		}

		offCardModelController = GetComponent<OffCardModelController>();
		if (offCardModelController){
			tap.touchHandlerDelegate = offCardModelController.SingleTapDidTrigger;
			pan.touchHandlerDelegate = offCardModelController.PanDidTrigger;
			pinch.touchHandlerDelegate = offCardModelController.PinchDidTrigger;
		}
	}
	
	// Update is called once per frame
	void Update () {
		tap.HandleInputUpdate();

		// Only pan/pinch when the off card model is displayed.
		if (offCardModelController.IsShowingOffCardModel()) {
			pan.HandleInputUpdate();
			pinch.HandleInputUpdate();
		}

		backHandler.HandleUpdate();
	}
}
