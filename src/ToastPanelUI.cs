/*
 * Shows text in a toast that grows to fit long text and destroys itself after a delay, 1.5 s for
 * short text and 3 s for text over 15 characters.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ToastPanelUI : MonoBehaviour {
	public const int kToastShortLifeMaxTextLength = 15;
	public const float kToastShortLifeTime = 1.5f;
	public const float kToastLongLifeTime = 3f;
	public const float kTextVerticalMargin = 20f;
	public const float kTextHorizontalMargin = 40f;
	public const float kLineSpace = 10f;

	public Image toastBg;
	public Text toastText;

	public void ShowTextContent(string content) {
		ShowTextContent(content, true);
	}

	public void ShowTextContent(string content, bool autoDismiss) {
		toastText.text = content;
		AutoResizeForText(content);

		if (autoDismiss) {
			// A 20-character text waits 3 s; a 15-character one waits 1.5 s.
			float delaySecond = content.Length > kToastShortLifeMaxTextLength ? kToastLongLifeTime : kToastShortLifeTime;
			StartCoroutine (HideToastWithDelay(delaySecond));
		}
	}

	void AutoResizeForText(string text) {
		// Short texts keep the prefab's size and alignment.
		if (text.Length > kToastShortLifeMaxTextLength) {
			RectTransform bgRect = toastBg.GetComponent<RectTransform> ();
			float containerWidth = bgRect.sizeDelta.x - kTextHorizontalMargin * 2;
			Vector2 textSize = SizeForText (text, containerWidth, toastText.fontSize);
			Vector2 bgSize = new Vector2 (textSize.x + kTextHorizontalMargin * 2, textSize.y + kTextVerticalMargin * 2);
			bgRect.sizeDelta = bgSize;
			toastText.alignment = TextAnchor.MiddleLeft;
		}
	}

	Vector2 SizeForText(string text, float width, int fontSize) {
		// Estimates characters per line, then the line count; with background width 480 and font
		// 20 the container is 400, 21 per line, so 30 characters make 2 lines, 60 high, and the
		// background becomes 480 x 100.
		int textWidthLimited = (int)width / fontSize + 1;
		int lineNumber = text.Length / textWidthLimited + 1;

		return new Vector2 (width, (fontSize + kLineSpace) * lineNumber);
	}

	IEnumerator HideToastWithDelay(float delay) {
		yield return new WaitForSeconds (delay);
		// Destroys the whole toast object after the wait.
		Destroy (gameObject);
	}
}
