/*
 * Adjusts six UI elements once at Start for the screen's aspect ratio. Near 16:9 it uses layout 1,
 * near 4:3 it uses layout 2, and any other ratio leaves their editor positions.
 */
using UnityEngine;

public class PSFitUIPosHandle : MonoBehaviour {

	public GameObject[] UIScaleGrp ;
	// Use this for initialization
	void Start () {
		float DWidth = Screen.width;
		float DHeight = Screen.height;
		float aspectRatio = DWidth / DHeight;

		// The bounds are open: 1920×1080 gives 1.78 and picks layout 1, 1024×768 gives 1.33 and
		// picks layout 2, and 16:10 (1.6) matches neither.
		if(aspectRatio > 1.7f && aspectRatio < 1.8f)
		{
			SetUIPos(1);
		}
		else if(aspectRatio > 1.3f && aspectRatio < 1.4f)
		{
			SetUIPos(2);
		}

	}

	private void SetUIPos(int UIPosNum)
	{
		// Both layouts index UIScaleGrp 0 to 5, so it needs at least six entries.
		switch(UIPosNum)
		{
		case 1:
			UIScaleGrp[ 0 ].transform.localPosition  = new Vector3(822,450,0);
			UIScaleGrp[ 1 ].transform.localScale  = Vector3.one;

			UIScaleGrp[ 2 ].transform.localPosition  = new Vector3(822,-450,0);

			UIScaleGrp[ 3 ].transform.localPosition  = new Vector3(822,200,0);

			UIScaleGrp[ 4 ].transform.localPosition  = new Vector3(822,450,0);

			UIScaleGrp[ 5 ].transform.localPosition  = new Vector3(822,-200,0);
			break;
		case 2:
			UIScaleGrp[ 0 ].transform.localPosition  = new Vector3(621,450,0);
			// 0.75 is (4/3)/(16/9), and 621 is close to 822 × 0.75, so layout 2 narrows the
			// horizontal layout by the ratio of the two screens.
			UIScaleGrp[ 1 ].transform.localScale  = new Vector3(0.75f,1f,1f);

			UIScaleGrp[ 2 ].transform.localPosition  = new Vector3(621,-450,0);

			UIScaleGrp[ 3 ].transform.localPosition  = new Vector3(621,200,0);

			UIScaleGrp[ 4 ].transform.localPosition  = new Vector3(621,450,0);

			UIScaleGrp[ 5 ].transform.localPosition  = new Vector3(621,-200,0);
			break;
		default:
			break;
		}
	}



}
