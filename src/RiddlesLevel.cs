/*
 * Runs a riddle round. PrepareLevel shows the rules, StartLevel picks riddleCountPerLevel distinct
 * riddles at random, and StartNextRiddle steps through them. Each riddle plays an intro clip, then
 * shows its text and plays its audio, and only then opens CheckAnswer, which receives the names of
 * recognized targets. A correct answer, or running out of chances, records the result, adds points
 * and schedules the next riddle. After the last riddle EndLevel shows the score and stars, and the
 * child time lock's playing flag stays raised while the scene lives.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RiddlesLevel : MonoBehaviour {
	public GameObject maskLayer;
	public GameObject rulesLayer;
	public GameObject scoreLayer;
	public GameObject playTitle;
	public GameObject backButton;
	public GameObject progressBar;
	public Image bunnyIcon;
	public AudioClip startRiddleClip;
	public AudioClip nextRiddleClip;
	public AudioClip overClip;
	public Sprite correctIcon;
	public Sprite wrongIcon;
	public GameObject resultLayer;
	public Image resultIconImage;
	public Text resultText;
	public AudioClip correctClip;
	public AudioClip tempWrongClip;
	public AudioClip finalWrongClip;
	public GameObject outlineFrameLayer;
	public Image outlineImage;
	public Text riddleText;
	public GameObject startButton;
	public AudioSource audioPlayer;
	public GameObject skipButton;
	public GameObject replaySoundButton;
	public Text scoreText;
	public Image[] stars = new Image[3];

	public int riddleCountPerLevel = 5;
	public RiddleStore.Riddle[] riddles;

	/// <summary>
	/// Index into _records; it starts at -1 so the first StartNextRiddle advances it to 0.
	/// </summary>
	private int _currentRiddleIndex;
	private int _remainingChanceCount;
	private int _score;
	/// <summary>
	/// Gate for CheckAnswer: it is true only from StartAcceptingAnswer until the next answer, skip
	/// or end of the level.
	/// </summary>
	private bool _checkingEnabled;
	private RiddleRecord[] _records;

	private class RiddleRecord {
		public int dataIndex;
		public RecordResult result;
	}
	private enum RecordResult {
		NotAnswered, Correct, Wrong
	}

	private const int kMaxChanceCountPerRiddle = 5;
	/// <summary>
	/// Points are indexed by the chances left when a riddle is scored. A first-try correct answer
	/// leaves 5 and earns 20, a fourth-try one leaves 2 and earns 8, and a failure leaves 0 and
	/// earns 0.
	/// </summary>
	private int[] kScorePointForRemainingChance = new int[]{0, 4, 8, 12, 16, 20};
	/// <summary>
	/// Scores below 30, 60 and 90 give 0, 1 and 2 stars, and 90 or more gives 3; five riddles at 20
	/// points give at most 100.
	/// </summary>
	private int[] kStarThresholds = new int[]{30, 60, 90};
	private const float kDefaultAnimationTime = 0.4f;
	private const float kProgressBunnyStepLength = 90f;
	private const float kProgressBunnyStepTime = 0.8f;
	private Vector3 kProgressBarOffPosition = new Vector3(17, 1055, 0);
	private Vector3 kProgressBarOnPosition = new Vector3(17, 821, 0);
	private Vector3 kProgressBunnyStartPosition = new Vector3(-182, 16, 0);

	private const string kCorrectTip = "答对了，你真棒";
	private const string kWrongTip = "不对，再试一次吧";
	private const string kFinalWrongTip = "好可惜啊，没猜对";
	private const float kTipsLifeTime = 2f;

	private void Start() {
		this.riddles = RiddleStore.instance.riddles;
		this.PrepareLevel();
		ChildTimeLock.isPlayingGame = true;
		MusicPlayer.GetInstanc().Stop();
	}

	private void OnDestroy() {
		ChildTimeLock.isPlayingGame = false;
		MusicPlayer.GetInstanc().PlayMenuMusic();
	}

	public void PrepareLevel() {
		// When the time lock has run out, the level is locked instead of prepared.
		if (ChildTimeLock.timeIsUp) {
			ChildTimeLock.Lock();
			return;
		}
		this.maskLayer.SetActive(true);
		this.rulesLayer.SetActive(true);
		this.scoreLayer.SetActive(false);
		this.backButton.SetActive(true);
		this.playTitle.SetActive(false);
		this.resultLayer.SetActive(false);
		this.startButton.SetActive(true);
		this.outlineFrameLayer.SetActive(false);
		this.skipButton.SetActive(false);
		this.replaySoundButton.SetActive(false);
		this.riddleText.text = string.Empty;
		for (int i = 0; i < this.stars.Length; i++) {
			this.stars[i].enabled = false;
		}
		this.progressBar.SetActive(false);
	}

	public void StartLevel() {
		this._checkingEnabled = false;
		this._records = new RiddleRecord[this.riddleCountPerLevel];
		// riddleCountPerLevel must not exceed riddles.Length. Taking the first riddleCountPerLevel
		// shuffled indices keeps the riddles in a level distinct.
		int[] shuffledIndecies = this.GetShuffledIndecies(this.riddles.Length);
		for (int i = 0; i < this.riddleCountPerLevel; i++) {
			RiddleRecord record = new RiddleRecord();
			record.dataIndex = shuffledIndecies[i];
			record.result = RecordResult.NotAnswered;
			this._records[i] = record;
		}
		this._score = 0;
		this.maskLayer.SetActive(false);
		this.rulesLayer.SetActive(false);
		this.playTitle.SetActive(true);
		this.startButton.SetActive(false);
		this.skipButton.SetActive(true);
		this.replaySoundButton.SetActive(true);
		this.UpdateBunnyIconAtIndex(0, false);
		this.progressBar.SetActive(true);
		// The bar is snapped off screen first so it slides in from the same place each round.
		this.progressBar.transform.localPosition = this.kProgressBarOffPosition;
		BTool.Move(this.progressBar.transform, kProgressBarOnPosition, kDefaultAnimationTime, false, BTween.EaseType.BackEaseOut);
		this._currentRiddleIndex = -1;
		this.StartNextRiddle();
	}

	public void EndLevel() {
		this.maskLayer.SetActive(true);
		this.scoreLayer.SetActive(true);
		this.resultLayer.SetActive(false);
		this.playTitle.SetActive(false);
		this.backButton.SetActive(false);
		this.outlineFrameLayer.SetActive(false);
		BTool.Move(this.progressBar.transform, this.kProgressBarOffPosition, kDefaultAnimationTime, false, BTween.EaseType.BackEaseIn);
		this.scoreLayer.transform.localPosition = new Vector3(0, 1550, 0);
		BTool.Move(this.scoreLayer.transform, new Vector3(0, 768, 0), kDefaultAnimationTime, false, BTween.EaseType.BackEaseOut);
		// Finds the first threshold the score falls below; e.g. 70 passes 30 and 60 but not 90,
		// giving 2 stars.
		int starCount = 3;
		for (int i = 0; i < this.kStarThresholds.Length; i++) {
			if (this._score < this.kStarThresholds[i]) {
				starCount = i;
				break;
			}
		}
		this.stars[0].enabled = false;
		this.stars[1].enabled = false;
		this.stars[2].enabled = false;
		StartCoroutine(this.PlayStarAnimation(starCount));
		this.riddleText.text = "再来一次，会有不同的谜语哦";
		this.skipButton.SetActive(false);
		this.replaySoundButton.SetActive(false);
		this.scoreText.text = "分数: " + this._score;
		if (this.overClip != null) {
			this.audioPlayer.clip = this.overClip;
			this.audioPlayer.Play();
		}
		Resources.UnloadUnusedAssets();
	}

	private void StartNextRiddle() {
		// Closing the answer gate first means a detection during the intro clip is ignored.
		this.SetAcceptingAnswer(false);
		this._currentRiddleIndex++;
		// Past the last record the round ends instead of showing another riddle.
		if (this._currentRiddleIndex >= this._records.Length) {
			this.EndLevel();
			return;
		}
		this._remainingChanceCount = kMaxChanceCountPerRiddle;
		this.riddleText.text = string.Empty;
		this.outlineFrameLayer.SetActive(false);

		//play audio
		bool hasRespondBeforeThis = false;
		AudioClip clip = null;
		if (this._currentRiddleIndex == 0) {
			clip = this.startRiddleClip;
		} else {
			clip = this.nextRiddleClip;
			hasRespondBeforeThis = true;
		}
		this.audioPlayer.clip = clip;
		this.audioPlayer.Play();
		// ShowRiddle waits for the intro clip to finish, and the clip's length is read, so both
		// intro clips must be assigned.
		this.Invoke("ShowRiddle", clip.length);

		//hide result
		this.resultLayer.SetActive(false);
		this.SetSkipButtonEnabled(false);
		this.SetReplaySoundButtonEnabled(false);
		// The bunny animates only for riddles after the first; StartLevel already placed it at
		// index 0 without animation.
		if (hasRespondBeforeThis) {
			this.UpdateBunnyIconAtIndex(this._currentRiddleIndex, true);
		}
	}

	private void ShowRiddle() {
		RiddleStore.Riddle riddle = this.GetCurrentRiddle();
		this.riddleText.text = riddle.riddleText;
		this.PlayRiddleAudioClip(riddle.audioClip);
		this.outlineImage.sprite = riddle.outline;
		// Answers open only once the riddle audio's length has passed.
		this.Invoke("StartAcceptingAnswer", riddle.audioClip.length);
	}

	private void StartAcceptingAnswer() {
		this.SetAcceptingAnswer(true);
		VuforiaTrackingControl.ResetTracking();
		this.outlineFrameLayer.SetActive(true);
	}

	private void SetAcceptingAnswer(bool accepting) {
		this._checkingEnabled = accepting;
		this.SetSkipButtonEnabled(accepting);
		this.SetReplaySoundButtonEnabled(accepting);
	}

	public void CheckAnswer(string answer) {
		// Detections outside the answer window are dropped.
		if (!this._checkingEnabled) {
			return;
		}
		RiddleStore.Riddle riddle = this.GetCurrentRiddle();
		// Plain string equality against the target object's name, so case and spaces must match
		// exactly.
		if (riddle.answer.Equals(answer)) {
			this.SetAcceptingAnswer(false);
			this.GetCurrentRecord().result = RecordResult.Correct;
			this.UpdateScore();
			float time = this.RespondToAnswer(true);
			StartCoroutine(this.ScheduleNextRiddle(time));
		} else {
			// A wrong answer costs a chance. RespondToAnswer picks its tip from the decremented
			// count, so it must run after this.
			this._remainingChanceCount--;
			//wrong
			float time = this.RespondToAnswer(false);
			// After five misses the riddle is recorded as Wrong and scored with zero chances left,
			// which adds 0 points.
			if (this._remainingChanceCount == 0) {
				this.SetAcceptingAnswer(false);
				this.GetCurrentRecord().result = RecordResult.Wrong;
				this.UpdateScore();
				StartCoroutine(this.ScheduleNextRiddle(time));
			}
		}
	}

	public void UpdateScore() {
		// The guard keeps a negative count from indexing the table; correct answers are scored
		// with 1 to 5 chances left.
		if (this._remainingChanceCount >= 0) {
			this._score += this.kScorePointForRemainingChance[this._remainingChanceCount];
		}
	}

	private RiddleStore.Riddle GetCurrentRiddle() {
		return this.riddles[this._records[this._currentRiddleIndex].dataIndex];
	}

	private RiddleRecord GetCurrentRecord() {
		return this._records[this._currentRiddleIndex];
	}

	/// <summary>
	/// Fisher–Yates shuffle: each position j swaps with a random position from j to count-1,
	/// because Random.Range's int overload excludes its maximum. E.g. with count 3: [0,1,2] becomes
	/// [2,1,0] when j=0 swaps with 2, then [2,0,1] when j=1 swaps with 2.
	/// </summary>
	private int[] GetShuffledIndecies(int count) {
		int[] indecies = new int[count];
		for (int i = 0; i < count; i++) {
			indecies[i] = i;
		}
		for (int j = 0; j < count; j++) {
			int reminaingCount = count - j;
			int randomIndex = j + Random.Range(0, reminaingCount);
			int temp = indecies[j];
			indecies[j] = indecies[randomIndex];
			indecies[randomIndex] = temp;
		}
		return indecies;
	}

	public void ExitLevel() {
		ExitConfirmation.Show("baike_MainMenu");
	}

	public void ExitLevelDirectly() {
		// The menu scene loads after the default animation time.
		this.Invoke ("GoToMainMenu", kDefaultAnimationTime);
	}

	private void GoToMainMenu() {
		Application.LoadLevel("baike_MainMenu");
	}

	public void SkipCurrentRiddle() {
		// Skipping leaves the record NotAnswered and adds no points.
		this.StartNextRiddle();
	}

	public void ReplayCurrentRiddle() {
		RiddleStore.Riddle riddle = this.GetCurrentRiddle();
		this.PlayRiddleAudioClip(riddle.audioClip);
	}

	private void PlayRiddleAudioClip(AudioClip clip) {
		if (clip != null) {
			this.audioPlayer.clip = clip;
			this.audioPlayer.Play();
		}
	}

	private void SetSkipButtonEnabled(bool enabled) {
		if (this.skipButton) {
			Button button = this.skipButton.GetComponent<Button>();
			if (button) {
				button.interactable = enabled;
			}
		}
	}

	private void SetReplaySoundButtonEnabled(bool enabled) {
		if (this.replaySoundButton) {
			Button button = this.replaySoundButton.GetComponent<Button>();
			if (button) {
				button.interactable = enabled;
			}
		}
	}

	private IEnumerator ScheduleNextRiddle(float time) {
		// The extra 0.1 seconds lets the tip clip finish before the next intro clip replaces it on
		// the shared AudioSource.
		yield return new WaitForSeconds(time + 0.1f);
		this.StartNextRiddle();
	}

	private float RespondToAnswer(bool answerIsCorrect) {
		this.resultLayer.SetActive(true);
		//play tips audio
		AudioClip clip = null;
		if (answerIsCorrect) {
			this.resultIconImage.sprite = this.correctIcon;
			this.resultText.text = kCorrectTip;
			clip = this.correctClip;
		} else {
			this.resultIconImage.sprite = this.wrongIcon;
			if (this._remainingChanceCount == 0) {
				this.resultText.text = kFinalWrongTip;
				clip = this.finalWrongClip;
			} else {
				this.resultText.text = kWrongTip;
				clip = this.tempWrongClip;
			}
		}
		this.audioPlayer.clip = clip;
		this.audioPlayer.Play();
		// The returned length is how long ScheduleNextRiddle waits, so each tip clip must be
		// assigned.
		return clip.length;
	}

	private void UpdateBunnyIconAtIndex(int index, bool animated) {
		// Each riddle index moves the bunny 90 units right of its start; e.g. index 3 sits at x =
		// -182 + 270 = 88.
		Vector3 position = this.kProgressBunnyStartPosition + new Vector3(index * kProgressBunnyStepLength, 0, 0);
		if (animated) {
			BTool.Move(this.bunnyIcon.transform, position, kProgressBunnyStepTime, false, BTween.EaseType.ExpoEaseOut);
		} else {
			this.bunnyIcon.transform.localPosition = position;
		}
	}

	private IEnumerator PlayStarAnimation(int starCount) {
		// Waits for the score panel to slide in, then pops each star from transparent at 5x scale
		// to opaque at 1.2x, one every 0.3 seconds.
		yield return new WaitForSeconds(kDefaultAnimationTime);
		float scaleTime = 0.3f;
		for (int i = 0; i < starCount; i++) {
			this.stars[i].enabled = true;
			Transform star = this.stars[i].transform;
			BTool.Alpha(star, 0);
			BTool.Scale(star, Vector3.one * 5);
			BTool.Alpha(star, 1, scaleTime, BTween.EaseType.ExpoEaseIn);
			BTool.Scale(star, Vector3.one * 1.2f, scaleTime, BTween.EaseType.ExpoEaseIn);
			yield return new WaitForSeconds(scaleTime);
		}
	}
}
