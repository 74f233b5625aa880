/*
 * Sets the playback speed of every clip in this object's Animation component to AnSpeed at start.
 */
using UnityEngine;

public class haicaoAnimationSpeedController : MonoBehaviour {

	public float AnSpeed;

	// Use this for initialization
	void Start () {

		Animation Ant = GetComponent<Animation>();

		foreach (AnimationState state in Ant) {
			
			state.speed = AnSpeed;

		}

	}
}
