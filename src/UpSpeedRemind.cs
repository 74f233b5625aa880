/*
 * Shows a three-second countdown after StartTimer and then speeds up the runner. Forward speed
 * rises by addValue and animation speed by 0.5, the trail shows for two seconds, and the object
 * deactivates itself, which stops further ticks.
 */
using UnityEngine;

public class UpSpeedRemind : MonoBehaviour
{
    public int distance = 100;
    public float addValue = 1;
    public float maxSpeed = 10f;

    public BText text;

    private float timer;
    private int time;

    private bool canTimer;

    private void Update()
    {
        if (canTimer)
        {
            timer += Time.deltaTime;
            // Ticks once per second of scaled time, resetting to 0 and dropping any leftover
            // fraction.
            if (timer > 1)
            {
                timer = 0;
                time--;
                text.SetText(time + string.Empty);

                if (time == 0)
                {
                    SceneRunningBunny.instance.bunny.runSpeed += addValue;
                    SceneRunningBunny.instance.bunny.animator.speed += 0.5f;
                    gameObject.SetActive(false);
                    SceneRunningBunny.instance.bunny.trail.enabled = true;
                    Invoke("StopTrail", 2f);
                }
            }
        }
    }

    void StopTrail()
    {
        SceneRunningBunny.instance.bunny.trail.enabled = false;
    }

    internal void StartTimer()
    {
        time = 3;
        text.SetText(time + string.Empty);
        canTimer = true;
    }
}
