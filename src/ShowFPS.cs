/*
 * Measures the frame rate and draws it near the bottom-left corner of the screen. Frames are
 * counted each Update, and once more than updateInterval real seconds have passed, fps equals
 * frames divided by elapsed time. For example, 45 frames in 1.02 s shows "44".
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour {
    public float updateInterval = 1.0F;
    private double _lastInterval;
    private int _frames = 0;
    private float _fps;
	
	GUIStyle _style = new GUIStyle();
    void Start()
    {
        _lastInterval = Time.realtimeSinceStartup;
        _frames = 0;

        _style.fontSize = 40;
        _style.normal.textColor = Color.white;
    }

    void Update()
    {
        ++_frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > _lastInterval + updateInterval)
        {
            _fps = (float)(_frames / (timeNow - _lastInterval));
            _frames = 0;
            _lastInterval = timeNow;
        }
    }
	
	void OnGUI()
	{
		GUI.Label(new Rect(8, Screen.height - 60, 200, 60), "FPS:" + _fps.ToString("f0") , _style);
	}
}
