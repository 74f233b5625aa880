/*
 * Moves the object up and down along a sine wave while Fish.canFishWander is true. On enable and
 * disable it sends OnShowPaoPao with true or false.
 */
using UnityEngine;

public class UpDownLoop : MonoBehaviour {
	
	public float speed = 1.5f;
	public float heightMax = 0.1f;
	public float heightMin;
	
	private float radian;
	
	Transform trans;

	BMath.KB kb;
	
	void Awake(){
		trans = transform;
		// Computed once, so later changes to heightMin or heightMax have no effect.
		kb = BMath.GetKB(-1,heightMin,1,heightMax);
		
	}

	void OnEnable(){
		EventManager.SendEvent(CustomEventType.OnShowPaoPao, true);
	}

	void OnDisable(){
		EventManager.SendEvent(CustomEventType.OnShowPaoPao, false);
	}
	
	void Update ()
	{
		if (Fish.canFishWander) {
			radian += speed * Time.deltaTime;
			// Sets the whole local position, so x and z stay at 0.
			Vector3 pos = new Vector3(0, kb.k * Mathf.Sin(radian) + kb.b, 0);
			trans.localPosition = pos;
		}
	}
}
