using UnityEngine;

/// <summary>
/// Gesture sensitivity for the screen in use, so the same hand movement gives the same result on
/// small and large screens: a one-finger drag across the screen's short side turns the model by
/// 180 degrees, and spreading two fingers by that much brings it the whole zoom range (2.2) closer.
/// </summary>
public class DeviceAdapter {
	const float kDegreesPerShortSide = 180.0f;
	const float kZoomPerShortSide = 2.2f;

	float shortSide {
		get {
			return System.Math.Max(1, System.Math.Min(Screen.width, Screen.height));
		}
	}

	/// <summary>
	/// Degrees per pixel of finger movement.
	/// </summary>
	public float touchRotateSpeed {
		get {
			return kDegreesPerShortSide / shortSide;
		}
	}

	/// <summary>
	/// Distance per pixel of change between two fingers. Negative: a growing finger distance
	/// lowers the model's z, bringing it closer to the camera.
	/// </summary>
	public float touchZoomSpeed {
		get {
			return -kZoomPerShortSide / shortSide;
		}
	}
}
