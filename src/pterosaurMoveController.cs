/*
 * Flies the pterosaur between random waypoints ATOGrp[1] to ATOGrp[7], using a clone of ATOGrp[0]
 * as a helper to find the yaw toward each one. When a leg ends, Rnd picks a new target and turns
 * the body toward it. Update then steps along the unit direction until the pterosaur is close
 * enough.
 */
using UnityEngine;
using System.Collections.Generic;

public class pterosaurMoveController: MonoBehaviour {
	public GameObject[] ATOGrp;
	private bool isfly;
	private int pRndNum;
	private float pterosaur_dist;
	private float Min_dist;
	Vector3 perPos = Vector3.zero;

	private List<GameObject> DestroyObjList = new List<GameObject>();


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isfly)
		{
			float _dis = Vector3.Distance(transform.localPosition,ATOGrp[pRndNum+1].transform.localPosition);
			if(_dis>Min_dist)
			{
				// The step is a fixed 0.003 units per frame, so the flight speed depends on frame
				// rate.
				gameObject.transform.localPosition += perPos*0.003f;
			}else{
				isfly = false;
			}
		}else{
			Rnd ();
		}
	}

	void Rnd()
	{
		// Helper clones from the previous leg are removed here, so at most one exists at a time.
		foreach (GameObject _dObj in DestroyObjList) {
			Destroy(_dObj);
		}
		DestroyObjList.Clear();

		// This gives -1 to 6, with -1 folded into 0, so ATOGrp[1] is the target two times in
		// eight; ATOGrp needs at least eight entries.
		pRndNum = Random.Range (-1, 7);
		if (pRndNum < 0) {
			pRndNum = 0;
		} else if (pRndNum > 6) {
			pRndNum = 6;
		}
		GameObject _obj = Instantiate (ATOGrp [0])as GameObject;
		DestroyObjList.Add(_obj);
		_obj.transform.parent = ATOGrp[1].transform.parent;

		_obj.transform.localPosition = transform.localPosition;
		_obj.transform.localRotation = Quaternion.Euler(Vector3.zero);

		_obj.transform.LookAt(ATOGrp[pRndNum+1].transform);

		float _ly = _obj.transform.localRotation.eulerAngles.y;
		transform.localRotation = Quaternion.Euler(new Vector3(0f,_ly,0f));

		pterosaur_dist = Vector3.Distance(transform.localPosition,ATOGrp[pRndNum+1].transform.localPosition);

		perPos = (ATOGrp[pRndNum+1].transform.localPosition - transform.localPosition)/pterosaur_dist;
		// The arrival radius is a tenth of the distance between ATOGrp[1] and ATOGrp[2].
		Min_dist = Vector3.Distance(ATOGrp[2].transform.localPosition,ATOGrp[1].transform.localPosition)*0.1f;
		isfly = true;
	}
}
