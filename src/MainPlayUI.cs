/*
 * Switches the play screen between the main panel, a photo-taking panel and a photo preview, and
 * shows toast messages. The photo and preview panels are created from prefabs the first time they
 * are read and parented to the first Canvas found, which is cached. Start looks up PlayPanelUI on
 * mainPanel and resets it to the no-card state, and ChangeUIForCardModel forwards later card
 * updates to it.
 */
using UnityEngine;


public class MainPlayUI : MonoBehaviour
{
	public GameObject mainPanel;
    public GameObject textPanel;
	public GameObject onlyOncePanel;
    /// <summary>
    /// Any read creates the panel, so even SetTakePhotoUIVisible(false) instantiates it; SetParent
    /// with false keeps the prefab's local layout under the canvas.
    /// </summary>
    private GameObject takePhotoPanel { 
		get {
			if (_takePhotoPanel == null) {
				_takePhotoPanel = Instantiate(takePhotoPanelPrefab) as GameObject;
				_takePhotoPanel.transform.SetParent(GetCanvas().transform, false);
			}
			return _takePhotoPanel;
		}
	}
    private GameObject previewPanel {
		get {
			if (_previewPanel == null) {
				_previewPanel = Instantiate(previewPanelPrefab) as GameObject;
				_previewPanel.transform.SetParent(GetCanvas().transform, false);
			}
			return _previewPanel;
		}
	}
	public Object takePhotoPanelPrefab;
	public Object previewPanelPrefab;
    public Object toastPanelPrefab;

    private Canvas _canvas;
    private GameObject _takePhotoPanel;
    private GameObject _previewPanel;
    /// <summary>
    /// FindObjectOfType returns whichever Canvas it finds first, and that one is reused for every
    /// panel and toast.
    /// </summary>
    private Canvas GetCanvas() {
		if (_canvas == null) {
			_canvas = FindObjectOfType<Canvas>();
		}
		return _canvas;
	}

	// Start is called at the very first update frame.
    void Start() {
        // Resolved from mainPanel only once; if it is missing, the failure is only logged.
        if(playPanelUI == null)
        {
            playPanelUI = this.mainPanel.GetComponent<PlayPanelUI>();
            if (playPanelUI == null)
            {
                Debug.LogError("Failed to find component \"PlayPanelUI!\"");
            }
        }
		//这里的目的是更新按键的状态。如果刚进入全息识别界面时没有检测到卡牌，则按键是不可点击的状态；另外的则相反。
		//之所以要cardModel = null的情况下设置一次，是因为进入面板之后几乎不会是检测到卡牌的状态，要是检测到的话以最新的状态为准。
		playPanelUI.UpdateUIForCardModel(null);
    }

    public void ChangeUIForCardModel(CardModel cardModel) {
        if (playPanelUI != null)
        {
            playPanelUI.UpdateUIForCardModel(cardModel);
        }
    }

	/// <summary>
	/// Destroys the panel at most once; clearing the field makes later calls do nothing.
	/// </summary>
	public void HideOncePanelIfNeeded() {
		if (onlyOncePanel != null) {
			Destroy(onlyOncePanel);
			onlyOncePanel = null;
		}
	}

    public void SetMainUIVisible(bool visible)
    {
        if (mainPanel)
        {
            mainPanel.SetActive(visible);
        }
    }

	public void SetTakePhotoUIVisible(bool visible)
	{
		if (takePhotoPanel)
		{
			takePhotoPanel.SetActive(visible);
		}
	}

	public void ShowToastWithText(string text)
	{
		// Each call creates a new toast, and ToastPanelUI destroys it after its display time.
		GameObject toast = Instantiate(toastPanelPrefab) as GameObject;
		if (toast) {
			toast.transform.SetParent(GetCanvas().transform, false);
			ToastPanelUI toastPanel = toast.GetComponent<ToastPanelUI>();
			toastPanel.ShowTextContent(text);
		}
	}

	public void EnterTakePhotoMode() {
		mainPanel.SetActive (false);
		takePhotoPanel.SetActive (true);
	}

	public void ExitTakePhotoMode() {
		mainPanel.SetActive (true);
		takePhotoPanel.SetActive (false);
	}

	public void ShowPhotoPreviewWithImage(Sprite photo) {
		takePhotoPanel.SetActive (false);
		previewPanel.SetActive (true);
		PhotoPreviewUI ctrl = previewPanel.GetComponent<PhotoPreviewUI>();
		ctrl.UpdateWithPhotoSprite(photo);
	}

	public void HidePhotoPreview() {
		takePhotoPanel.SetActive (true);
		previewPanel.SetActive (false);
	}

	/// <summary>
	/// Reads the backing field so that asking does not create the preview panel.
	/// </summary>
	public bool IsPhotoPreviewShown() {
		return _previewPanel != null && _previewPanel.activeSelf;
	}

    private PlayPanelUI playPanelUI;
}
