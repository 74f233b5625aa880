/*
 * Once SetShipPlay arms it, spawns a clone of MoveObj each time a frame countdown passes: first
 * after 11 frames, then every 389 to 630 frames. It keeps no count, so several ships can be on
 * screen together.
 */
using UnityEngine;

public class RndCteateShipManager : MonoBehaviour {
	public GameObject MoveObj;
	public bool isShipFind = false;
	private int TimeNum = 0;
	
	private static RndCteateShipManager instance;
	private int rndMaxNum = 10;
	public static RndCteateShipManager GetInstance()
	{
		if(instance == null)
		{
			instance =  UnityEngine.Object.FindObjectOfType(typeof(RndCteateShipManager)) as RndCteateShipManager;
		}
		return instance;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void SetShipPlay()
	{
		isShipFind = true;
		TimeNum = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(isShipFind)
		{
			TimeNum++;
			if(TimeNum >rndMaxNum)
			{
				GameObject _obj = Instantiate(MoveObj) as GameObject;
				_obj.SetActive(true);
				_obj.transform.parent = MoveObj.transform.parent;
				_obj.transform.localPosition = MoveObj.transform.localPosition;
				_obj.transform.localRotation = MoveObj.transform.localRotation;
				_obj.transform.localScale = Vector3.one;
				_obj.GetComponent<ShipMoveController>().NewObjMove();
				TimeNum = 0;
				rndMaxNum = Random.Range(388,630);
			}
		}
	}
}
