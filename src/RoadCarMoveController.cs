/*
 * Drives one cloned road car along local z from -2 to 2 at one unit per second, taking about four
 * seconds, then destroys it.
 */
using UnityEngine;

public class RoadCarMoveController : MonoBehaviour {
	private bool RoadCarStartMove = false;

	private float Tx;
	private float Tz = -2f;
	
	// Use this for initialization
	void Start () {
	
	}

	public void NewCarMove()
	{
		RoadCarStartMove = true;
		float _rndTure = Random.Range(0f,4f);
		// Three cars in four take lane x = -0.3; the rest keep Tx's current value, which is 0
		// unless it was set earlier.
		if(_rndTure < 3f)
		{
			Tx = -0.3f;
		}
		
		transform.localPosition = new Vector3(Tx,0f,-2f);
		
	}

	// Update is called once per frame
	void Update () {
		if(RoadCarStartMove)
		{
			Tz = transform.localPosition.z;
			if(Tz < 2f)
			{
				Tz+=Time.deltaTime*1f;
				transform.localPosition = new Vector3(Tx,0f,Tz);
			}else{
				RoadCarStartMove = false;
				Die();
			}
		}
	}
	void Die()
	{
		Destroy(gameObject);
	}
}
