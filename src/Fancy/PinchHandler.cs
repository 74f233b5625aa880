using UnityEngine;

namespace Fancy {
	/// <summary>
	/// Two fingers moving apart or together. deltaTouchDistance is the change of the distance
	/// between them since the last frame in pixels: positive when spreading, negative when pinching.
	/// </summary>
	public class PinchHandler : TouchHandler {
		public float deltaTouchDistance;

		float _lastTouchDistance;
		bool _pinching = false;

		public override void HandleInputUpdate() {
			if (Input.touchCount != 2) {
				_pinching = false;
				return;
			}

			Touch touch0 = Input.GetTouch(0);
			Touch touch1 = Input.GetTouch(1);
			float distance = (touch0.position - touch1.position).magnitude;

			if (!_pinching || touch0.phase == TouchPhase.Began || touch1.phase == TouchPhase.Began) {
				_pinching = true;
				_lastTouchDistance = distance;
				deltaTouchDistance = 0;
				return;
			}

			deltaTouchDistance = distance - _lastTouchDistance;
			_lastTouchDistance = distance;
			if (deltaTouchDistance != 0) {
				NotifyDelegate();
			}
		}
	}
}
