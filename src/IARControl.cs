using UnityEngine;

/// <summary>
/// The AR-content control of a trackable handler: loading, unloading and showing the model shown
/// on a found target.
/// </summary>
public interface IARControl {

	bool arContentVisible { get; set; }

	bool arContentLoaded { get; }

	void LoadARContent();

	void UnloadARContent();

	void ResetARContent();

	GameObject GetARContent();
}
