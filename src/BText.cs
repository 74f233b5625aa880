using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A label set from code: SetText keeps the string in text and shows it on the Text of the same
/// object, if it has one.
/// </summary>
public class BText : MonoBehaviour
{
    public string text;

    public void SetText(string value)
    {
        text = value;
        Text uiText = GetComponent<Text>();
        if (uiText)
        {
            uiText.text = value;
        }
    }
}
