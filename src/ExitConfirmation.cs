/*
 * Shows a modal confirmation panel that leads to another scene bundle. Show stores the target name
 * in a static field, builds the panel under a canvas and scales it in, after which game time is
 * paused. Confirm loads the stored scene and Cancel removes the panel, each only after the button
 * sound has played through.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ExitConfirmation : MonoBehaviour
{
    public Transform plate;
    public AudioClip btnSound;

    /// <summary>
    /// Static, so only the most recent Show target is kept, shared by all panels.
    /// </summary>
    private static string levelName;

    internal static void Show(string targetLevelName)
    {
        levelName = targetLevelName;
        // Loads the GameExit prefab from Resources and takes its ExitConfirmation; In is then
        // called on that new copy.
        var confirmation = (Instantiate(Resources.Load<GameObject>("GameExit")) as GameObject).GetComponent<ExitConfirmation>();

        Canvas canvas = FindObjectOfType<Canvas>();
        if (!canvas)
        {
            // With no Canvas in the scene, one is made at 1080 by 1920 so the panel has a parent.
            canvas = BTool.CreateCanvas(1080f, 1920f);
        }
        confirmation.transform.SetParent(canvas.transform);
        confirmation.transform.localPosition = Vector3.zero;
        confirmation.transform.localScale = Vector3.one;
        // A zero sizeDelta makes the panel's rect exactly fill its anchor area.
        confirmation.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

        confirmation.In();
    }

    void In()
    {
        BTool.Scale(plate, Vector3.zero);
        BTool.Scale(plate, Vector3.one * 2.4f, 0.3f, BTween.EaseType.BackEaseOut, ScaleEnd);
    }

    void ScaleEnd()
    {
        Time.timeScale = 0;
    }

    void Out()
    {
        Time.timeScale = 1;
        Destroy(gameObject);
    }

    public void Confirm()
    {
        SoundPlayer.Play(btnSound);
        // Time resumes before waiting because WaitForSeconds counts scaled time and would never
        // finish while timeScale is 0.
        Time.timeScale = 1;
        StartCoroutine(ConfirmDelay());
    }

    IEnumerator ConfirmDelay()
    {
        yield return new WaitForSeconds(btnSound.length);
        MainAppManager.GetInstanse().LoadSceneAssetBundle(levelName);
    }

    public void Cancel()
    {
        SoundPlayer.Play(btnSound);
        Time.timeScale = 1;
        StartCoroutine(CancelDelay());
    }

    IEnumerator CancelDelay()
    {
        yield return new WaitForSeconds(btnSound.length);
        Out();
    }

}
