using UnityEngine;

public class starRotateAnimation : MonoBehaviour {
	public Transform fatherTransform;
	public float speed;
	
	// Update is called once per frame
	void Update () {
		// Orbits around fatherTransform about its parent's up axis, at speed degrees per second.
		// fatherTransform must have a parent.
		gameObject.transform.RotateAround(fatherTransform.position, fatherTransform.parent.transform.up, speed * Time.deltaTime);
	}
}
