using UnityEngine;

namespace Fancy {
	/// <summary>
	/// A single finger going down and up within kMaxTapSeconds without moving more than
	/// kMaxTapMovement pixels. The delegate is called in the frame the finger lifts, while touch 0
	/// still exists, so it can read the tap position from Input.GetTouch(0).
	/// </summary>
	public class TapHandler : TouchHandler {
		const float kMaxTapMovement = 20.0f;
		const float kMaxTapSeconds = 0.5f;

		Vector2 _startPosition;
		float _startTime;
		bool _possibleTap = false;

		public override void HandleInputUpdate() {
			if (Input.touchCount == 0) {
				_possibleTap = false;
				return;
			}

			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began) {
				_startPosition = touch.position;
				_startTime = Time.realtimeSinceStartup;
				_possibleTap = Input.touchCount == 1;
				return;
			}

			// A second finger or too much movement makes it another gesture.
			if (Input.touchCount > 1 || (touch.position - _startPosition).magnitude > kMaxTapMovement) {
				_possibleTap = false;
			}

			if (touch.phase == TouchPhase.Ended) {
				if (_possibleTap && Time.realtimeSinceStartup - _startTime <= kMaxTapSeconds) {
					NotifyDelegate();
				}
				_possibleTap = false;
			} else if (touch.phase == TouchPhase.Canceled) {
				_possibleTap = false;
			}
		}
	}
}
