/*
 * Implements a press-twice exit: the first Escape or Home press shows a prompt and opens a
 * two-second window, and a second press inside that window calls DestorySelf on the music player
 * and closes the AR scene.
 */
using UnityEngine;
using System.Collections;

public class ExitApp : MonoBehaviour
{
    private bool canExit = false;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (canExit)
            {
                MusicPlayer.GetInstanc().DestorySelf();
                MainAppManager.GetInstanse().CloseARScene();
            }
            else
            {
                canExit = true;
                StartCoroutine(SetCanExit());
                GameObject go = Instantiate(Resources.Load("ClickAgainExitGame")) as GameObject;
                // The prompt is centred under the object named Canvas, so that object must exist
                // when the key is pressed.
                go.transform.parent = GameObject.Find("Canvas").transform;
                go.transform.localScale = Vector3.one;
                RectTransform trans = go.GetComponent<RectTransform>();
                if (trans != null)
                {
                    trans.anchoredPosition = Vector2.zero;
                }
            }
        }
    }

    IEnumerator SetCanExit()
    {
        yield return new WaitForSeconds(2.0f);
        canExit = false;
    }
}
