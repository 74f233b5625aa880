using UnityEngine;

public class FXController : MonoBehaviour {
    private int tim=0;
    /// <summary>
    /// Frames to live. The object is destroyed on frame DTime+1.
    /// </summary>
    public int DTime = 20;
	// Use this for initialization
	void Start () {
        tim = 0;
	}
	
	// Update is called once per frame
	void Update () {
        tim++;
        if (tim > DTime)
        {
            Destroy(gameObject);
        }
	}
}
