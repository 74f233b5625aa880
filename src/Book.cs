using UnityEngine;

/// <summary>
/// Sits on each of NMMUIManager.allBooks. isActivated is true only for a bought book; nothing in
/// the app sets it.
/// </summary>
public class Book : MonoBehaviour {

	public bool isActivated = false;
}
