/*
 * Help dialog: Show clones the Resources prefab under the first Canvas found, and Awake fills its
 * label. Its buttons open the fixed address or destroy the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogHelp : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		Debug.Log (gameObject.name);
        // text must already be assigned on the prefab, because Awake runs during instantiation.
        text.text = "AR" + "\u5361\u7247" + "\u7f51\u5740" +
            "\nhttp://www.arcards.example/cards/";
	}

    private const string url = "http://www.arcards.example/cards/";

    public Text text;

    internal static void Show()
    {
        GameObject dialog = Instantiate(Resources.Load("Prefabs/UI/DialogHelp"), Vector3.zero, Quaternion.identity) as GameObject;
        dialog.transform.SetParent(FindObjectOfType<Canvas>().transform, false);
    }

    public void OpenURL()
    {
        Application.OpenURL(url);
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
