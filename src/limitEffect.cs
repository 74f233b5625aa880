using UnityEngine;

public class limitEffect : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
	{
		// This is reset every frame, so any local movement is undone and the object stays at its
		// parent's origin.
		gameObject.transform.localPosition=Vector3.zero;
		
	}
}
