/*
 * Periodically spawns road cars from the RoadCarGrp templates, limited to the slots that
 * RoadCarAdd has unlocked from saved PlayerPrefs flags. Update counts frames, picks a slot at
 * random once the delay passes, and clones and starts that template only if the slot is unlocked.
 */
using UnityEngine;
using System.Collections.Generic;

public class RndCreateTTManager : MonoBehaviour {
	public GameObject[] RoadCarGrp;
	
	private List<int> RoadCarGrpList = new List<int>();
	private int TimeNum = 0;


	private static RndCreateTTManager instance;
	private int rndMaxNum = 79;
	
	public static RndCreateTTManager GetInstance()
	{
		if(instance == null)
		{
			instance =  UnityEngine.Object.FindObjectOfType(typeof(RndCreateTTManager)) as RndCreateTTManager;
		}
		return instance;
	}


	Dictionary<int,int> BSCarNumDic = new Dictionary<int, int>();
	/// <summary>
	/// The slot list only grows; Clear lets the four fixed keys be added again on each call without
	/// a duplicate-key error.
	/// </summary>
	public void RoadCarAdd()
	{
		BSCarNumDic.Clear();
		BSCarNumDic.Add(0,PlayerPrefs.GetInt("btnTTPic1"));
		BSCarNumDic.Add(1,PlayerPrefs.GetInt("btnTTPic2"));
		BSCarNumDic.Add(2,PlayerPrefs.GetInt("btnTTPic3"));
		BSCarNumDic.Add(3,PlayerPrefs.GetInt("btnTTPic5"));

		for (int i = 0; i < 4; i++) {
			if(BSCarNumDic[i] == 1)
			{
				if(!RoadCarGrpList.Contains(i))
				{
					RoadCarGrpList.Add(i);
				}
			}
		}


		TimeNum = 0;
		rndMaxNum = Random.Range(79,149);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		TimeNum++;
		if(TimeNum >rndMaxNum)
		{
			// This returns -1 to 3, and -1 folds into 0, so slot 0 is chosen two times in five and
			// each other slot one time in five. A locked slot leaves TimeNum running, so another
			// pick happens on the next frame.
			int _index =Random.Range(-1,4);
			if(_index == -1)
			{
				_index = 0;
			}else if(_index == 4){
				_index = 3;
			}

			if(RoadCarGrpList.Contains(_index))
			{
				GameObject _obj = Instantiate(RoadCarGrp[_index])as GameObject;
				_obj.SetActive(true);
				_obj.transform.parent = RoadCarGrp[_index].transform.parent;
				_obj.transform.localPosition = RoadCarGrp[_index].transform.localPosition;
				_obj.transform.localRotation = RoadCarGrp[_index].transform.localRotation;
				_obj.transform.localScale = Vector3.one;
				_obj.GetComponent<RoadCarMoveController>().NewCarMove();
				TimeNum = 0;
				rndMaxNum = Random.Range(69,109);
			}
		}
	}
}
