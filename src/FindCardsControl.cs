/*
 * Runs a card-finding game in three UI states. On the introduce screen the player picks one
 * colour. A first Start press plays a spoken preparation that lists the chosen colours, and a
 * second press begins play. Picking a colour rebuilds a shuffled list of card names from CardStore
 * and writes the choice to PlayerPrefs; NextStep then walks that list one card per step, showing
 * the target name, spawning its prefab and re-enabling Next after a delay. Panels are shown and
 * hidden by moving them between showPoint and hidePoint, and static flags on ChildTimeLock and
 * CheckTheCard change with the state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using ZalveNix;


public class FindCardsControl : MonoBehaviour {
    /// <summary>
    /// Only the current state is kept, in uiState; ChangeUIState casts an int to this enum, so 0, 1
    /// and 2 map to these members in order.
    /// </summary>
    public enum UIState {
        introduce,
        playing,
        gameOver
    }

    /// <summary>
    /// Card prefabs, keyed by GameObject name in allCardPrefabsDic at Start; a card's name must
    /// equal a prefab's name for NextStep to spawn it.
    /// </summary>
    public GameObject[] allCardPrefabs;
    public GameObject ButtonRed;
    public GameObject ButtonYellow;
    public GameObject ButtonBlue;
    public GameObject ButtonGreen;
    public GameObject ButtonPurple;
    public GameObject ButtonStart;
    public GameObject Button_Back_ST2;
    public GameObject Button_Exit_ST2;
    private Image ButtonRedSprite;
    private Image ButtonYellowSprite;
    private Image ButtonBlueSprite;
    private Image ButtonGreenSprite;
    private Image ButtonPurpleSprite;
    private Dictionary<string, GameObject> allCardPrefabsDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// Selection per colour, indexed 0 red, 1 yellow, 2 blue, 3 green, 4 purple; colorString,
    /// GetColorClip and the ChangeButtonColor switch use the same order.
    /// </summary>
    private bool[] isSelect = new bool[5];
    private string[] colorString = { "红色", "黄色", "蓝色", "绿色", "紫色" };

    private UIState uiState;
    /// <summary>
    /// stepCount is the number of cards in the round and step is the index of the card being shown;
    /// step starts at 0, and reaching stepCount ends the game.
    /// </summary>
    private int stepCount;
    private int step;
    /// <summary>
    /// Card names in play order after shuffling; NameList maps each name to its chineseName for
    /// LabelTarget. Both are cleared together on every colour change.
    /// </summary>
    private List<string> SelectModelsEnglishName = new List<string>();
    private GameObject presentGameObj;
    private Dictionary<string, string> NameList = new Dictionary<string, string>();

    /// <summary>
    /// Panels are hidden by moving them 10000 units up rather than by deactivating them, and shown
    /// by moving them back to the origin.
    /// </summary>
    private Vector3 hidePoint = new Vector3(0, 10000, 0);
    private Vector3 showPoint = new Vector3(0, 0, 0);
    /// <summary>
    /// Static, so the current target name can be read without a reference to this component; it is
    /// set when a list is shuffled and again at each step.
    /// </summary>
    public static string presentCardName = string.Empty;

    public Text LabelExplain;
    public Text LabelExplain2;
    public Text LabelTotal;
    public Transform Panel_ST0;
    public Transform Panel_ST1;
    public Transform Panel_ST2;
    public Transform Panel_Introduce_Start;
    public Transform Panel_Introduce_Select;
    public Text LabelTarget;
    public Text LabelTargetEn;
    public GameObject ButtonNext;
    private Button ButtonNextScript;//用于讲ButtonNext设置为EnableOrDisable，类型为Button类型。
    private ButtonChange ButtonNextButtonChange;

    public AudioSource audioS;
    public AudioClip AudioClipYes;
    public AudioClip AudioClipNo;
    public AudioClip AudioClipGameOver;
    public AudioClip AudioClipRed;
    public AudioClip AudioClipYellow;
    public AudioClip AudioClipBlue;
    public AudioClip AudioClipGreen;
    public AudioClip AudioClipPurple;
    public AudioClip AudioClipCard;
    public AudioClip AudioClipFindCard;
    public AudioClip AudioClipPrepare;
    /// <summary>
    /// True between the first and second Start press; it decides whether Start enters play and
    /// whether ExitOrBack goes back or exits.
    /// </summary>
    private bool prepare = false;

    public Image buttonStartImage;
    public Sprite ImageStart;
    public Sprite ImagePrepare;

    public Text textStep;
    private Card[] cards;//---我妈哭了，终于统一卡片数据结构，把所有类型的卡片适配到Cards结构下


    void Start() {
        uiState = UIState.introduce;
        // Each handler is assigned with =, which replaces any earlier delegate on that listener.
        EventTriggerListener.Get(ButtonRed.gameObject).onClick = ButtonRedClick;
        EventTriggerListener.Get(ButtonYellow.gameObject).onClick = ButtonYellowClick;
        EventTriggerListener.Get(ButtonBlue.gameObject).onClick = ButtonBlueClick;
        EventTriggerListener.Get(ButtonGreen.gameObject).onClick = ButtonGreenClick;
        EventTriggerListener.Get(ButtonPurple.gameObject).onClick = ButtonPurpleClick;
        EventTriggerListener.Get(ButtonStart.gameObject).onClick = ButtonStartClick;
        EventTriggerListener.Get(Button_Back_ST2.gameObject).onClick = ButtonBackClick;
        EventTriggerListener.Get(ButtonNext.gameObject).onClick = ButtonNextClick;
        ButtonNextScript = ButtonNext.GetComponent<Button>();
        ButtonNextButtonChange = ButtonNext.GetComponent<ButtonChange>();
        EventTriggerListener.Get(Button_Exit_ST2.gameObject).onClick = Button_Exit_ST2Click;
        // These Image lookups must come before RegainSelect, because ChangeButtonColor recolours
        // all five of them.
        ButtonRedSprite = ButtonRed.GetComponentInChildren<Image>();
        ButtonYellowSprite = ButtonYellow.GetComponentInChildren<Image>();
        ButtonBlueSprite = ButtonBlue.GetComponentInChildren<Image>();
        ButtonGreenSprite = ButtonGreen.GetComponentInChildren<Image>();
        ButtonPurpleSprite = ButtonPurple.GetComponentInChildren<Image>();

        RegainSelect();

        ChangeUIState((int)UIState.introduce);

        // Set here and cleared in OnDestroy, so the flag is true only while this component exists.
        ChildTimeLock.isPlayingGame = true;
        MusicPlayer.GetInstanc().Stop();

        // Dictionary.Add throws ArgumentException if two prefabs share a name.
        foreach (GameObject go in allCardPrefabs) {
            allCardPrefabsDic.Add(go.name, go);
        }
    }

    void OnDestroy() {
        ChildTimeLock.isPlayingGame = false;
        MusicPlayer.GetInstanc().PlayMenuMusic();
    }

    private void SetUILabelExplain() {
        // GetSelectedColors returns null when nothing is selected, and concatenating null gives an
        // empty string.
        LabelExplain.text = "您选择了" + GetSelectedColors() + "卡片";
        LabelTotal.text = stepCount.ToString() + "张";
    }

    private void RegainSelect() {
        // Each stored flag is read as 0 meaning not selected. The defaults are 0 for indices 0 and
        // 1 and 1 for indices 2 to 4.
        if (PlayerPrefs.GetInt("isSelect0", 0) == 0) {
            isSelect[0] = false;
        } else {
            isSelect[0] = true;
        }

        if (PlayerPrefs.GetInt("isSelect1", 0) == 0) {
            isSelect[1] = false;
        } else {
            isSelect[1] = true;
        }

        if (PlayerPrefs.GetInt("isSelect2", 1) == 0) {
            isSelect[2] = false;
        } else {
            isSelect[2] = true;
        }

        if (PlayerPrefs.GetInt("isSelect3", 1) == 0) {
            isSelect[3] = false;
        } else {
            isSelect[3] = true;
        }

        if (PlayerPrefs.GetInt("isSelect4", 1) == 0) {
            isSelect[4] = false;
        } else {
            isSelect[4] = true;
        }

        // Each call also rebuilds the card list and refreshes the labels.
        ChangeButtonColor(1);
        ChangeButtonColor(2);
        ChangeButtonColor(3);
        ChangeButtonColor(4);
        ChangeButtonColor(0);
    }

    /// <summary>
    /// Returns true only when two or more colours are selected; with one or none selected it
    /// returns false.
    /// </summary>
    private bool CheckOneSelect() {
        int count = 0;
        bool isTrue = false;
        for (int i = 0; i < 5; i++) {
            if (isSelect[i]) {
                count += 1;
            }
        }
        if (count > 1) {
            isTrue = true;
        } else {
            isTrue = false;
        }
        return isTrue;
    }

    /// <summary>
    /// Makes i the single selected colour: all buttons are greyed and all flags cleared, then only
    /// button i is tinted white. The lists are cleared before SetCardNumber refills them, because
    /// SetLevelOfCards appends and NameList.Add would throw on a repeated name. An i outside 0 to 4
    /// throws IndexOutOfRangeException at isSelect[i].
    /// </summary>
    private void ChangeButtonColor(int i) {
        ButtonRedSprite.color = Color.gray;
        ButtonYellowSprite.color = Color.gray;
        ButtonBlueSprite.color = Color.gray;
        ButtonGreenSprite.color = Color.gray;
        ButtonPurpleSprite.color = Color.gray;
        for (int j = 0; j < 5; j++) {
            isSelect[j] = false;//每次点击相应button传过来的value，所有选择状态置为false,而下面又给了当前选中的为true。也就是某一时刻的卡片选择数据全部存在isSelect里
        }
        isSelect[i] = true;
        switch (i) {
            case 0: ButtonRedSprite.color = Color.white; break;
            case 1: ButtonYellowSprite.color = Color.white; break;
            case 2: ButtonBlueSprite.color = Color.white; break;
            case 3: ButtonGreenSprite.color = Color.white; break;
            case 4: ButtonPurpleSprite.color = Color.white; break;
           
        }

        SelectModelsEnglishName.Clear();
        NameList.Clear();
        SetCardNumber();
        SetUILabelExplain();
    }

    /// <summary>
    /// Each colour handler checks that the sender is its own button before selecting; the index it
    /// passes follows the isSelect order.
    /// </summary>
    private void ButtonRedClick(GameObject g) {
        if (g == ButtonRed.gameObject) {
            ChangeButtonColor(0);
        }
    }

    private void ButtonYellowClick(GameObject g) {
        if (g == ButtonYellow.gameObject) {
            ChangeButtonColor(1);
        }
    }

    private void ButtonBlueClick(GameObject g) {
        if (g == ButtonBlue.gameObject) {
            ChangeButtonColor(2);
        }
    }

    private void ButtonGreenClick(GameObject g) {
        if (g == ButtonGreen.gameObject) {
            ChangeButtonColor(3);
        }
    }

    private void ButtonPurpleClick(GameObject g) {
        if (g == ButtonPurple.gameObject) {
            ChangeButtonColor(4);
        }
    }

    /// <summary>
    /// Two-press flow. The first press swaps the button image, starts the spoken preparation and
    /// swaps the introduce panels; the second press silences the audio and enters play. The
    /// coroutine is started by name so that ExitOrBack can stop it with StopCoroutine(string),
    /// which only affects coroutines started that way.
    /// </summary>
    private void ButtonStartClick(GameObject g) {
        if (g == ButtonStart.gameObject) {
            if (prepare) {
                audioS.Stop();
                ChangeUIState((int)UIState.playing);
            } else {
                prepare = true;
                buttonStartImage.overrideSprite = ImageStart;
                StartCoroutine("StartPrepareVoice");
                LabelExplain2.text = "请准备好所有的\n" + GetSelectedColors() + "卡片";
                Panel_Introduce_Select.localPosition = hidePoint;
                Panel_Introduce_Start.localPosition = showPoint;
            }
        }
    }

    private void Button_Exit_ST2Click(GameObject go) {
        if (go == Button_Exit_ST2.gameObject) {
            MainAppManager.GetInstanse().LoadSceneAssetBundle("baike_MainMenu");
        }
    }

    /// <summary>
    /// Plays the preparation clip, then the clip of each selected colour in index order, then the
    /// card clip, waiting each clip's length in between. After every wait it stops if play has
    /// begun, so the voice does not run on into the game.
    /// </summary>
    private IEnumerator StartPrepareVoice() {
        AudioClip au = null;
        audioS.clip = AudioClipPrepare;
        audioS.Play();
        yield return new WaitForSeconds(AudioClipPrepare.length);
        if (uiState == UIState.playing) {
            yield break;
        }
        for (int i = 0; i < 5; i++) {
            if (isSelect[i]) {
                au = GetColorClip(i);
                audioS.clip = au;
                audioS.Play();
                yield return new WaitForSeconds(au.length);
                if (uiState == UIState.playing) {
                    yield break;
                }
            }
        }
        audioS.clip = AudioClipCard;
        audioS.Play();
    }

    /// <summary>
    /// Maps a colour index to its clip in isSelect order; any other index gives null.
    /// </summary>
    private AudioClip GetColorClip(int i) {
        AudioClip au = null;
        switch (i) {
            case 0: au = AudioClipRed; break;
            case 1: au = AudioClipYellow; break;
            case 2: au = AudioClipBlue; break;
            case 3: au = AudioClipGreen; break;
            case 4: au = AudioClipPurple; break;
        }
        return au;
    }

    /// <summary>
    /// Ignores the sender and always returns to the introduce state.
    /// </summary>
    private void ButtonBackClick(GameObject g) {
        ChangeUIState((int)UIState.introduce);
    }

    /// <summary>
    /// Increments step before starting NextStep, so the coroutine receives the new index.
    /// YesThisCard calls this with null, which works because the sender is never read.
    /// </summary>
    private void ButtonNextClick(GameObject g) {
        step += 1;
        StartCoroutine(NextStep(step));
    }

    public void ExitClick() {
		ExitConfirmation.Show("baike_MainMenu");
    }

    /// <summary>
    /// While preparing, this resets to the introduce screen, stops the voice coroutine by name and
    /// restores the prepare sprite; otherwise it asks to exit to the main menu.
    /// </summary>
    public void ExitOrBack() {
        if(prepare) {
            ChangeUIState((int)UIState.introduce);
            prepare = false;
            audioS.Stop();
            StopCoroutine("StartPrepareVoice");
            buttonStartImage.overrideSprite = ImagePrepare;
        } else {
			ExitConfirmation.Show("baike_MainMenu");
        }
    }

    public void NotThisCard() {
        audioS.clip = AudioClipNo;
        audioS.Play();
    }

    public void YesThisCard2() {
        // Runs YesThisCard as a coroutine on this component, so it stops when this MonoBehaviour
        // is destroyed.
        StartCoroutine(YesThisCard());
    }

    /// <summary>
    /// Locks Next while the confirmation clip plays, then advances one step exactly as a Next click
    /// would.
    /// </summary>
    public IEnumerator YesThisCard() {
        EnableButtonNext(false);
        audioS.clip = AudioClipYes;
        audioS.Play();
        yield return new WaitForSeconds(AudioClipYes.length);
        ButtonNextClick(null);
    }

    /// <summary>
    /// Enabling re-assigns ButtonNextClick with = and disabling removes it with -=, so repeated
    /// enables never stack duplicate handlers. Both paths toggle the Button's interactable state,
    /// the ButtonChange component and CheckTheCard.sendAMessage; only the enable path calls
    /// VuforiaTrackingControl.ResetTracking.
    /// </summary>
    private void EnableButtonNext(bool enable) {
        if (enable) {
            ButtonNextScript.interactable = true;
            EventTriggerListener.Get(ButtonNext.gameObject).onClick = ButtonNextClick;
            ButtonNextButtonChange.enabled = true;
            VuforiaTrackingControl.ResetTracking();
            CheckTheCard.sendAMessage = true;
        } else {
            EventTriggerListener.Get(ButtonNext.gameObject).onClick -= ButtonNextClick;
            ButtonNextScript.interactable = false;
            ButtonNextButtonChange.enabled = false;
            CheckTheCard.sendAMessage = false;
        }
    }

    /// <summary>
    /// Shows the card at index step, or ends the game once step reaches stepCount. Example with
    /// stepCount 3: entering play calls this with 0 and shows 1/3; Next clicks raise step to 1 and
    /// 2 (2/3, 3/3); the next click makes step 3 and moves to gameOver. presentStep is the step
    /// this run was started for; if step changes during the clip wait, this run skips the spawn but
    /// still re-enables Next after its 3 second wait.
    /// </summary>
    private IEnumerator NextStep(int presentStep) {
        if (step < stepCount) {
            EnableButtonNext(false);
            textStep.text = (step + 1) + "/" + stepCount;
            Destroy(presentGameObj);
            audioS.clip = AudioClipFindCard;
            audioS.Play();
            yield return new WaitForSeconds(AudioClipFindCard.length);
            if (presentStep == step) {
                if (step < stepCount) {
                    presentCardName = SelectModelsEnglishName[step];
                }

                // This lookup throws KeyNotFoundException if presentCardName is not in the current
                // list.
                LabelTarget.text = NameList[presentCardName];
                LabelTargetEn.text = presentCardName;
                Destroy(presentGameObj);
                GameObject objPrefab;
                // The prefab is looked up by card name against the GameObject names keyed in
                // Start; if none matches, objPrefab stays null.
                allCardPrefabsDic.TryGetValue(presentCardName, out objPrefab);
                presentGameObj = Instantiate(objPrefab) as GameObject;
                if (presentGameObj != null) {
                    // The spawned model starts at zero scale with its environment hidden through
                    // ModelControl.
                    presentGameObj.transform.localScale = Vector3.zero;
                    ModelControl mModelControl = presentGameObj.GetComponentInChildren<ModelControl>();
                    if (mModelControl != null) {
                        mModelControl.SetEnvironmentVisible(false);
                    }
                }
            }
            yield return new WaitForSeconds(3);
            EnableButtonNext(true);
        } else {
            ChangeUIState((int)UIState.gameOver);
            audioS.clip = AudioClipGameOver;
            audioS.Play();
        }
    }

    /// <summary>
    /// Appends the cards of each selected colour through SetLevelOfCards and writes one PlayerPrefs
    /// key per colour. The cards field is overwritten for each colour, so the accumulated lists,
    /// not this field, hold the result.
    /// </summary>
    private void SetCardNumber() {
        if (isSelect[0]) {
            cards = CardStore.Instance.GetRedCards();//获取当前所有红卡片的名称
            SetLevelOfCards(cards);
            PlayerPrefs.SetInt("isSelect0", 0);
        } else {
            PlayerPrefs.SetInt("isSelect0", 1);
        }

        if (isSelect[1]) {
            cards = CardStore.Instance.GetYellowCards();
            SetLevelOfCards(cards);
            PlayerPrefs.SetInt("isSelect1", 0);
        } else {
            PlayerPrefs.SetInt("isSelect1", 1);
        }

        if (isSelect[2]) {
            cards = CardStore.Instance.GetBlueCards();
            SetLevelOfCards(cards);
            PlayerPrefs.SetInt("isSelect2", 0);
        } else {
            PlayerPrefs.SetInt("isSelect2", 1);
        }

        if (isSelect[3]) {
            cards = CardStore.Instance.GetGreenCards();
            SetLevelOfCards(cards);
            PlayerPrefs.SetInt("isSelect3", 0);
        } else {
            PlayerPrefs.SetInt("isSelect3", 1);
        }

        if (isSelect[4]) {
            cards = CardStore.Instance.GetPurpleCards();
            SetLevelOfCards(cards);
            PlayerPrefs.SetInt("isSelect4", 0);
        } else {
            PlayerPrefs.SetInt("isSelect4", 1);
        }
    }

    /// <summary>
    /// Adds each card's name and chineseName, sets stepCount to the length of the whole accumulated
    /// list, then shuffles by swapping each position i with a random index from 0 to stepCount-1;
    /// the int overload of Random.Range excludes its max. Example with 3 names: i=0 may swap with
    /// 2, i=1 with 1 (no change), and i=2 with 0. A name already in NameList throws
    /// ArgumentException, and an empty list makes index 0 throw ArgumentOutOfRangeException.
    /// </summary>
    private void SetLevelOfCards(Card[] cardsParameter) {
        for (int i = 0; i < cardsParameter.Length; i++) {
            SelectModelsEnglishName.Add(cardsParameter[i].name);
            NameList.Add(cardsParameter[i].name, cardsParameter[i].chineseName);
        }
        stepCount = SelectModelsEnglishName.Count;
        for (int i = 0; i < stepCount; i++) {
            int index = UnityEngine.Random.Range(0, stepCount);
            string temp = SelectModelsEnglishName[i];
            SelectModelsEnglishName[i] = SelectModelsEnglishName[index];
            SelectModelsEnglishName[index] = temp;
        }
        presentCardName = SelectModelsEnglishName[0];
    }

    /// <summary>
    /// Sets the state and repositions the panels. For introduce, if ChildTimeLock reports time is
    /// up, it locks and returns, leaving uiState set to introduce but the panels and model
    /// untouched. Entering playing resets step to 0 and starts NextStep, and
    /// CheckTheCard.ImageTargetWork is true only in playing. gameOver shows both ST1 and ST2,
    /// destroys the model and unloads unused assets.
    /// </summary>
    private void ChangeUIState(int i) {
        uiState = (UIState)i;
        switch (uiState) {
            case UIState.introduce:
				if (ChildTimeLock.timeIsUp) {
					ChildTimeLock.Lock();
					return;
				}
				LabelTarget.text = string.Empty;
                LabelTargetEn.text = string.Empty;
                audioS.Stop();
                Destroy(presentGameObj);
                Panel_ST0.localPosition = showPoint;
                Panel_ST1.localPosition = hidePoint;
                Panel_ST2.localPosition = hidePoint;
                Panel_Introduce_Start.localPosition = hidePoint;
                Panel_Introduce_Select.localPosition = showPoint;
                CheckTheCard.ImageTargetWork = false;
                break;
            case UIState.playing:
                prepare = false;
                step = 0;
                Panel_ST0.localPosition = hidePoint;
                Panel_ST1.localPosition = showPoint;
                Panel_ST2.localPosition = hidePoint;
                StartCoroutine(NextStep(step));
                CheckTheCard.ImageTargetWork = true;
                buttonStartImage.overrideSprite = ImagePrepare;
                break;
            case UIState.gameOver:
                Panel_ST0.localPosition = hidePoint;
                Panel_ST1.localPosition = showPoint;
                Panel_ST2.localPosition = showPoint;
                CheckTheCard.ImageTargetWork = false;
                Destroy(presentGameObj);
                Resources.UnloadUnusedAssets();//卸载未使用资源
                break;
        }
    }

    /// <summary>
    /// Joins the names of the selected colours with a full-width comma in index order, so red and
    /// blue give 红色，蓝色; it returns null when nothing is selected.
    /// </summary>
    private string GetSelectedColors() {
        string colorsStr = null;
        for (int i = 0; i < isSelect.Length; i++) {
            if (isSelect[i]) {
                if (colorsStr == null) {
                    colorsStr = colorString[i];
                } else {
                    colorsStr = colorsStr + "，" + colorString[i];
                }
            }
        }
        return colorsStr;
    }
}
