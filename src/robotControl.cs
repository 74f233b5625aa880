/*
 * Snaps the object to its local origin, turned 90 degrees about Y, when clicked and each frame the
 * Animator's base layer is in Run.
 */
using UnityEngine;
public class robotControl : MonoBehaviour {
	public Animator animator = null;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
	}

	void OnMouseDown()
	{
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
	}

	// Update is called once per frame
	void Update()
	{
		if (animator)
		{
			// Only layer 0's state named by full path "Base Layer.Run" matches.
			if (animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Run"))
			{
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
			}
		}
	}
}
