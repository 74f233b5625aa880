/*
 * Moves seven UI groups to positions chosen by the screen's width-to-height ratio at start; ratios
 * outside the two handled ranges leave them where they are.
 */
using UnityEngine;

public class PCFitUIPosHandle : MonoBehaviour {
	
	public GameObject[] UIScaleGrp;

	// Use this for initialization
	void Start () {
	
		float widthNum = Screen.width;

		float heightNum = Screen.height;

		float whRatioNum = widthNum / heightNum;

		// For example, 1920x1080 gives 1.78 and layout 1, and 1024x768 gives 1.33 and layout 2.
		// UIScaleGrp needs at least seven entries.
		if( whRatioNum > 1.7f && whRatioNum < 1.8f) {

			SetUIPos(1);
		}
		else if(whRatioNum > 1.3f && whRatioNum < 1.4f) {

			SetUIPos(2);
		}
	}
	
	void SetUIPos(int UIPosNum) {

		switch(UIPosNum) {

			case 1:

			for (int i = 0; i < 5; i++ ) {

				UIScaleGrp[i].transform.localPosition = new Vector3(-750f, 450f, 0f);

			}

			UIScaleGrp[5].transform.localPosition = new Vector3(-750f, 330f, 0f);

			UIScaleGrp[6].transform.localPosition = new Vector3(750f, 330f, 0f);

			break;

			case 2:

			for (int i = 0; i < 5; i++ ) {
				
				UIScaleGrp[i].transform.localPosition = new Vector3(-600f, 450f, 0f);
				
			}
			
			UIScaleGrp[5].transform.localPosition = new Vector3(-520f, 330f, 0f);
			
			UIScaleGrp[6].transform.localPosition = new Vector3(520f, 330f, 0f);

			break;

			default:

			break;
		}

	}
	
}
