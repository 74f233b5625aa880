/*
 * Options panel that pauses the game by setting the time scale to 0 while shown and restores it to
 * 1 when hidden, loading and saving the difficulty through the slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelOption : MonoBehaviour
{
    public Slider slider;

    internal void In()
    {
        gameObject.SetActive(true);
        slider.value = SceneRunningBunny.instance.Difficulty;
        Time.timeScale = 0;
    }

    internal void Out()
    {
        slider.value = SceneRunningBunny.instance.Difficulty;
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    public void OnSliderChange()
    {

    }

    public void Confirm()
    {
        SceneRunningBunny.instance.Difficulty = (int)slider.value;

        if (SceneRunningBunny.instance.bunny.canRun)
        {
            Out();
        }
        else
        {
            // When no run is active, the current scene is reloaded instead of just closing the
            // panel.
            Application.LoadLevel(Application.loadedLevelName);
        }
    }

    public void Cancel()
    {
        Out();
    }
}
