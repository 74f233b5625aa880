/*
 * Spawns one train at a time after SetTrainPlay arms it: Update counts frames and, once the delay
 * passes, clones TrainMoveObj and starts it. When that train dies, its TrainMoveController re-arms
 * this manager and decrements BSTrainCount, which starts the next countdown.
 */
using UnityEngine;

public class RndCreatTrainManager : MonoBehaviour {
	public GameObject TrainMoveObj;
	public bool isTrainFind = false;
	public int BSTrainCount = 0;

	private int TimeNum = 0;
	
	private static RndCreatTrainManager instance;
	private int rndMaxNum = 10;
	public  static RndCreatTrainManager GetInstance()
	{
		if(instance == null)
		{
			instance =  UnityEngine.Object.FindObjectOfType(typeof(RndCreatTrainManager)) as RndCreatTrainManager;
		}
		return instance;
	}

	// Use this for initialization
	void Start () {
		
	}

	public void SetTrainPlay()
	{
		isTrainFind = true;
		TimeNum = 0;
	}

	// Update is called once per frame
	void Update () {
		if(isTrainFind)
		{
			TimeNum++;
			if(TimeNum >rndMaxNum)
			{
				if(BSTrainCount == 0)
				{
					isTrainFind = false;
					BSTrainCount++;
					GameObject _obj = Instantiate(TrainMoveObj)as GameObject;
					_obj.SetActive(true);
					_obj.transform.parent = TrainMoveObj.transform.parent;
					_obj.transform.localPosition = TrainMoveObj.transform.localPosition;
					_obj.transform.localRotation = TrainMoveObj.transform.localRotation;
					_obj.transform.localScale = Vector3.one;
					_obj.GetComponent<TrainMoveController>().TrainMove();
					
					TimeNum = 0;
					// The delay is counted in frames, not seconds; the int overload excludes the
					// upper bound, so it is 58 to 97 frames.
					rndMaxNum = Random.Range(58,98);
				}
			}
		}
	}
}
