/*
 * An empty marker component: SoundManager gathers the child AudioSources that carry it.
 */
using UnityEngine;

public class SoundLable : MonoBehaviour {

	void Start ()
    {
	}
	
	void Update () 
    {
	
	}
}
