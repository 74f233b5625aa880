namespace Fancy {
	/// <summary>
	/// Base of the touch gesture recognisers. HandleInputUpdate is called once per frame by the
	/// owner; a recognised gesture calls touchHandlerDelegate with the recogniser itself, whose
	/// fields then describe the gesture.
	/// </summary>
	public abstract class TouchHandler {
		public delegate void TouchHandlerDelegate(TouchHandler handler);

		public TouchHandlerDelegate touchHandlerDelegate;

		public abstract void HandleInputUpdate();

		protected void NotifyDelegate() {
			if (touchHandlerDelegate != null) {
				touchHandlerDelegate(this);
			}
		}
	}
}
