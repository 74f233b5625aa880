/*
 * Moves one train clone across local z between -0.51 and 0.51 at 0.35 units per second, so a
 * crossing takes about 2.9 seconds. On arrival it re-arms RndCreatTrainManager and lowers its
 * train count so the next train can spawn, then destroys itself.
 */
using UnityEngine;

public class TrainMoveController : MonoBehaviour {
	private bool isRight = true;
	// Use this for initialization
	void Start () {
	
	}

	public void TrainMove()
	{
		float rnd  = Random.Range(0f,4f);
		// Equal odds: a value below 2 in the 0 to 4 range starts at the near end facing forward;
		// otherwise the train starts at the far end turned 180 degrees.
		if(rnd<2f)
		{
			isRight = true;
			this.transform.localPosition = new Vector3(0f,0f,-0.51f);
			this.transform.localRotation = Quaternion.Euler (Vector3.zero);
		}else{
			isRight = false;
			this.transform.localPosition = new Vector3(0f,0f,0.51f);
			this.transform.localRotation = Quaternion.Euler (new Vector3(0f,180f,0f));
		}
	}
	// Update is called once per frame
	void Update () {
		if(isRight)
		{
			float _lz =transform.localPosition.z;
			if(_lz<0.51f)
			{
				_lz+=Time.deltaTime*0.35f;
				transform.localPosition = new Vector3(0f,0f,_lz);
			}else{
				Die();
			}
		}else{
			float _lz =transform.localPosition.z;
			if(_lz>-0.51f)
			{
				_lz-=Time.deltaTime*0.35f;
				transform.localPosition = new Vector3(0f,0f,_lz);
			}else{
				Die();
			}
		}
	}

	void Die()
	{
		RndCreatTrainManager.GetInstance().isTrainFind = true;
		RndCreatTrainManager.GetInstance().BSTrainCount--;
		Destroy(gameObject);
	}
}
