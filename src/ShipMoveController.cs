/*
 * Moves one ship clone straight along local z from -1.8 to 1.8 at a random x and speed, then
 * destroys it. The 3.6-unit trip takes 12 seconds at speed 0.3 and 7.2 seconds at 0.5.
 */
using UnityEngine;

public class ShipMoveController : MonoBehaviour {
	private bool ShipStartMove = false;
	
	private float Tx;
	private float Tz = -1.8f;
	
	private float speed =0f;
	// Use this for initialization
	void Start () {
		
	}
	
	public void NewObjMove()
	{
		ShipStartMove = true;
		
		Tx = Random.Range(-0.18f,0.18f);
		
		transform.localPosition = new Vector3(Tx,0f,-1.8f);
		speed = Random.Range(0.3f,0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		if(ShipStartMove)
		{
			Tz = transform.localPosition.z;
			if(Tz < 1.8)
			{
				Tz+=Time.deltaTime*speed;
				transform.localPosition = new Vector3(Tx,0f,Tz);
			}else{
				ShipStartMove = false;
				Die();
			}
		}
	}
	void Die()
	{
		Destroy(gameObject);
	}
}
