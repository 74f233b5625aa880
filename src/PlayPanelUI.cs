/*
 * Enables or disables the card buttons and name texts depending on whether a card model has a
 * target, and keeps the read-aloud button icon in step with the ModelControl's baike playback. The
 * sound buttons go through MainPlayController's current model control.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayPanelUI : MonoBehaviour
{
	// 「英语」按钮
	public Button englishButton;

	// 「汉字」按钮
	public Button chineseButton;

	// 「朗读」按钮
	public Button playButton;

    // 汉字介绍
    public Text chineseText;

    // 英语介绍
    public Text englishText;

    // 「朗读」按钮图标
    public Sprite playIcon;

    // 「暂停」按钮图标
    public Sprite pauseIcon;


    public void UpdateUIForCardModel(CardModel cardModel){
        // A null cardModel and a cardModel whose cardTarget is null both take the disabled path.
        GameObject card = (cardModel != null) ? cardModel.cardTarget : null;

        if (card == null)
        {
            englishButton.interactable = false;
            chineseButton.interactable = false;
            playButton.interactable = false;

            chineseText.enabled = false;
            englishText.enabled = false;
			UpdatePlayButtonIcon(false);
        }
        else
        {
            englishButton.interactable = true;
            chineseButton.interactable = true;
            playButton.interactable = true;

            chineseText.enabled = true;
            englishText.enabled = true;

            // The Chinese text comes from chineseName and the English text from name.
            ZalveNix.Card vCard = cardModel.card;
            chineseText.text = vCard.chineseName;
            englishText.text = vCard.name;

			ModelControl modelCtrl = cardModel.modelControl;
			if (modelCtrl) {
                UpdatePlayButtonIcon(modelCtrl.IsPlayingBaike());
                // Assignment replaces any earlier delegate, so only this panel receives the stop
                // callback, which resets the icon to play.
                modelCtrl.baikeDidStopDelegate = new ModelControl.BaikeDidStop (BaikeDidStop);
			}
		}
    }

	/// <summary>
	/// Shows the pause icon while baike audio plays and the play icon otherwise.
	/// </summary>
	private void UpdatePlayButtonIcon(bool playing) {
		if (playing) {
			playButton.image.sprite = pauseIcon;
		} else {
			playButton.image.sprite = playIcon;
		}

	}

	public void BaikeDidStop(ModelControl mc) {
		if (mc) {
			Debug.Log("Baike did stop!");
            UpdatePlayButtonIcon(false);
		}
	}

    // 「返回」按钮响应函数
    public void BackButtonPressed(){
        // Leaves the scene by loading the "baike_MainMenu" asset bundle scene through
        // MainAppManager.
        MainAppManager.GetInstanse().LoadSceneAssetBundle("baike_MainMenu");
    }

	// 「拍照」按钮响应函数
	public void EnterTakePhotoModeButtonPressed() {
        MainPlayController.Instance().SetState(MainPlayController.State.TakePhoto);
    }

    // 「汉字」按钮响应函数
    public void PlayChineseSoundButtonPressed(){
		ModelControl modelCtrl = MainPlayController.Instance().GetCurrentModelControl();
		if (modelCtrl) {
			modelCtrl.PlayChineseSound ();
		}
    }

    // 「英语」按钮响应函数
    public void PlayEnglishSoundButtonPressed(){
		ModelControl modelCtrl = MainPlayController.Instance().GetCurrentModelControl();
		if (modelCtrl) {
			modelCtrl.PlayEnglishSound ();
		}
    }

    // 「解说」按钮响应函数
    public void PlayStatementSoundButtonPressed(){

		ModelControl modelCtrl = MainPlayController.Instance().GetCurrentModelControl();
		if (modelCtrl) {
			modelCtrl.PlayBaike ();
            // The icon is read after PlayBaike so it shows the state that call left behind.
            UpdatePlayButtonIcon(modelCtrl.IsPlayingBaike());
		}
    }
}
