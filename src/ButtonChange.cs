using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Press effect of a button: a click shrinks it a little and it springs back over kRestoreSeconds.
/// Disabled, it gives no effect.
/// </summary>
public class ButtonChange : MonoBehaviour, IPointerClickHandler {
	const float kPressedScale = 0.9f;
	const float kRestoreSeconds = 0.15f;

	Vector3 _normalScale;
	float _scale = 1;

	void Awake() {
		_normalScale = transform.localScale;
	}

	void OnDisable() {
		_scale = 1;
		transform.localScale = _normalScale;
	}

	public void OnPointerClick(PointerEventData eventData) {
		if (enabled) {
			_scale = kPressedScale;
			transform.localScale = _normalScale * _scale;
		}
	}

	void Update() {
		if (_scale < 1) {
			_scale = Mathf.Clamp(_scale + (1 - kPressedScale) * Time.deltaTime / kRestoreSeconds, kPressedScale, 1);
			transform.localScale = _normalScale * _scale;
		}
	}
}
