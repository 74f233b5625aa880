using UnityEngine;

namespace Fancy {
	/// <summary>
	/// Fingers moving on the screen. Each frame the centre of the touches moves, the delegate is
	/// called with touchCount, the centre's last and current positions and their difference.
	/// A finger going down or a change in the number of fingers starts over from the new centre, so
	/// the centre never jumps.
	/// </summary>
	public class PanHandler : TouchHandler {
		public int touchCount;
		public Vector2 deltaPosition;
		public Vector2 lastPosition;
		public Vector2 currentPosition;

		bool _panning = false;

		public override void HandleInputUpdate() {
			int count = Input.touchCount;
			if (count == 0) {
				_panning = false;
				return;
			}

			float x = 0;
			float y = 0;
			bool began = false;
			for (int i = 0; i < count; i++) {
				Touch touch = Input.GetTouch(i);
				x += touch.position.x;
				y += touch.position.y;
				if (touch.phase == TouchPhase.Began) {
					began = true;
				}
			}
			Vector2 centre = new Vector2(x / count, y / count);

			if (!_panning || began || count != touchCount) {
				_panning = true;
				touchCount = count;
				lastPosition = centre;
				currentPosition = centre;
				deltaPosition = Vector2.zero;
				return;
			}

			lastPosition = currentPosition;
			currentPosition = centre;
			deltaPosition = currentPosition - lastPosition;
			if (deltaPosition.x != 0 || deltaPosition.y != 0) {
				NotifyDelegate();
			}
		}
	}
}
