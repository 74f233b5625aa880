using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One wheel of DateSelector: holds a value within a range and shows it in valueText. A vertical
/// drag that starts over the wheel turns it one step per kPixelsPerStep pixels: up to larger
/// values, down to smaller, stopping at the ends of the range.
/// </summary>
public class DateScroll : MonoBehaviour {
	const float kPixelsPerStep = 40.0f;

	public Text valueText;

	int _min;
	int _max;
	int _curr;

	bool _dragging = false;
	float _lastY;
	float _draggedY;

	public int GetCurr() {
		return _curr;
	}

	/// <summary>
	/// Sets the range and the value, kept inside the range.
	/// </summary>
	public void SetRange(int min, int max, int curr) {
		_min = min;
		_max = max;
		SetCurr(curr);
	}

	void SetCurr(int value) {
		_curr = Mathf.Clamp(value, _min, _max);
		if (valueText != null) {
			valueText.text = _curr.ToString();
		}
	}

	void Update() {
		Vector2 pointer = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		if (Input.GetMouseButtonDown(0)) {
			RectTransform rect = GetComponent<RectTransform>();
			_dragging = rect != null && RectTransformUtility.RectangleContainsScreenPoint(rect, pointer, null);
			_lastY = pointer.y;
			_draggedY = 0;
		} else if (_dragging && Input.GetMouseButton(0)) {
			_draggedY += pointer.y - _lastY;
			_lastY = pointer.y;
			while (_draggedY >= kPixelsPerStep) {
				_draggedY -= kPixelsPerStep;
				SetCurr(_curr + 1);
			}
			while (_draggedY <= -kPixelsPerStep) {
				_draggedY += kPixelsPerStep;
				SetCurr(_curr - 1);
			}
		} else {
			_dragging = false;
		}
	}
}
