/*
 * Central scene controller, reached through the static instance set in Awake, holding the three
 * lane x positions, the panels and the runner. Start makes sure a difficulty is stored, shows only
 * the control panel, resets the runner and starts animal spawning. On the very first play it also
 * opens the option panel. GameOver shows the game-over panel one second later with the control
 * panel's score.
 */
using UnityEngine;

using UnityEngine.UI;

public class SceneRunningBunny : MonoBehaviour
{
    public float[] roads = new float[3];

    public PanelOption panelOption;
    public PanelControl panelControl;
    public GameOver panelGameOver;

    public Bunny bunny;

    internal static SceneRunningBunny instance;

    private void Awake()
    {
        instance = this;

        Application.targetFrameRate = 60;

        ChildTimeLock.isPlayingGame = true;
    }

    private void OnDestroy()
    {
        ChildTimeLock.isPlayingGame = false;
        MusicPlayer.GetInstanc().PlayMenuMusic();
    }

    internal static float fogDistance = 30f;


    internal int Difficulty
    {
        get
        {
            // -1 marks a difficulty that was never saved, which Start replaces with 0.
            return PlayerPrefs.GetInt("Difficulty", -1);
        }
        set
        {
            PlayerPrefs.SetInt("Difficulty", value);
        }
    }
    internal bool HasTap
    {
        get
        {
            return PlayerPrefs.GetInt("HasTap", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("HasTap", value ? 1 : 0);
        }
    }

    private void Start()
    {
        if (Difficulty == -1)
        {
            Difficulty = 0;
        }

        panelOption.Out();
        panelGameOver.Out();
        panelControl.In();

        bunny.Init();
        bunny.createAnimals.StartCreateAnimal();

        if (!HasTap)
        {
            panelOption.In();
            HasTap = true;
        }

        MusicPlayer.GetInstanc().PlayRunningBunnyMusic();
    }

    internal void GameOver()
    {
        Invoke("GameOverPanelIn", 1);
    }
    private void GameOverPanelIn()
    {
        panelControl.Out();
        panelGameOver.In(panelControl.score);
    }
}
