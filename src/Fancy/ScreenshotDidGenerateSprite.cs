using UnityEngine;

namespace Fancy {
	/// <summary>
	/// Called by Screenshot with the sprite made from the captured picture.
	/// </summary>
	public delegate void ScreenshotDidGenerateSprite(Sprite sprite);
}
