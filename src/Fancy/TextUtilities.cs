using UnityEngine;
using UnityEngine.UI;

namespace Fancy {
	/// <summary>
	///     处理文字
	/// </summary>
	public static class TextUtilities {
		/// <summary>
		///    按文字内容调整自身高度
		/// </summary>
		public static void AdjustTransformHeightToFitText(Text txt) {
			RectTransform selfTransform = txt.GetComponent<RectTransform>();

			float selfWidth = selfTransform.rect.width;
			int fontSize = txt.fontSize;
	
			// Characters per line are estimated as width / fontSize, at least one (a width below
			// fontSize, e.g. 0 before layout, still holds one). Example: width 300, size 30, 25
			// characters gives 3 lines, height (35*3)+18 = 123.
			int charsPerLine = Mathf.Max(1, (int)selfWidth / fontSize);
			
			int lineCount = txt.text.Length / charsPerLine + 1;

			float height = (fontSize + 5) * lineCount;
			height += fontSize * 0.6f;
			selfTransform.sizeDelta = new Vector2(selfTransform.sizeDelta.x, height);
			
			
		}


	}


}
