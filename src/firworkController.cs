/*
 * Launches one firework from a random x,z position and raises it at 0.5 units per second to a
 * random peak. There it clones a burst from firworkGrp at the same point and destroys itself.
 */
using UnityEngine;

public class firworkController : MonoBehaviour {
	public GameObject[] firworkGrp;
	private int firworkNum;
	private float hightMax;
	private float xx;
	private float zz;

	// Use this for initialization
	void Start () {
	
	}

	public void FirworkPlay()
	{
		// This yields -1 to 3, with -1 folded into 0, so burst 0 comes two times in five.
		// FirworkPlay must run before Update starts, since hightMax begins at 0.
		firworkNum = Random.Range (-1, 4);
		if (firworkNum == -1) {
			firworkNum = 0;
		} else if (firworkNum == 4) {
			firworkNum = 3;
		}
		hightMax = Random.Range (0.38f, 0.78f);
		xx = Random.Range(-0.5f,0.5f);
		zz = Random.Range(-0.5f,0.5f);
		transform.localPosition = new Vector3(xx,0f,zz);
	}

	// Update is called once per frame
	void Update () {
		float height = transform.localPosition.y;
		if(height<hightMax)
		{
			height += Time.deltaTime*0.5f;
			transform.localPosition = new Vector3(xx,height,zz);
		}	else {
			Die();
		}
	}
	void Die()
	{
		GameObject burst = Instantiate(firworkGrp[firworkNum])as GameObject;
		burst.SetActive(true);
		burst.transform.parent = transform.parent;
		burst.transform.localPosition = transform.localPosition;
		Destroy(gameObject);
	}
}
