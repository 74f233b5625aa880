/*
 * Animates a plane that keeps turning about y at 50 degrees per second and bobs between heights 0
 * and 0.8 at 0.1 units per second. From time to time it also rolls its child airplaneAnObj about
 * z.
 */
using UnityEngine;

public class airplaneController : MonoBehaviour {
	public GameObject airplaneAnObj;
	private bool isUpper = true;
	private bool isRightRota = true;
	private bool isRota = false;
	private float ry;
	private float RotaZ;
	
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		ry-= Time.deltaTime*50f;
		transform.localRotation = Quaternion.Euler(new Vector3(0f,ry,0f));

		if(isUpper)
		{
			//上升
			float _uh = transform.localPosition.y;
			if(_uh<0.8f)
			{
				_uh += Time.deltaTime*0.1f;
				transform.localPosition = new Vector3(0,_uh,0);
			}else{
				isUpper = false;
			}
		}else{
			float _uh = transform.localPosition.y;
			if(_uh>0f)
			{
				_uh -= Time.deltaTime*0.1f;
				transform.localPosition = new Vector3(0,_uh,0);
			}else{
				isUpper = true;
			}
		}


		if (isRota) {
			if(isRightRota){
				RotaZ += Time.deltaTime*80f;
				if(RotaZ>360f*3f)
				{
					isRota = false;
					isRightRota = false;
				}
			}else{
				RotaZ -= Time.deltaTime*80f;
				if(RotaZ<0f)
				{
					isRota = false;
					isRightRota = true;
				}
			}
			airplaneAnObj.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,RotaZ));
		} else {
			// On each frame without a roll, a roll starts with probability 0.7 in 20, or 3.5
			// percent; above 19.65 it rolls forward, otherwise backward. A forward roll from 0
			// runs to 1080 degrees, three turns in 13.5 seconds. A backward roll ends below 0,
			// which takes at most 4.5 seconds from a start angle under 360.
			float rndtime = Random.Range(0f,20f);
			if(rndtime>19.3f)
			{
				isRota = true;
				if(rndtime>19.65f)
					isRightRota = true;
				else
					isRightRota = false;

				RotaZ = airplaneAnObj.transform.localRotation.eulerAngles.z;
			}
		}

	}

}
