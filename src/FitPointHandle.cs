/*
 * Places the four markers in pointGrp each frame. One pair moves between a skewed layout and a
 * plain rectangle, depending on how high orientationObjGrp[0] sits relative to its distance from
 * the world origin. Awake and ReSetPos build two corner sets, DPos and BPos, from x1, x2, z1, z2
 * and z0. Update only reads those sets, so a size change takes effect only once SetDefaultPos
 * rebuilds them.
 */
using UnityEngine;

public class FitPointHandle : MonoBehaviour {

	public GameObject[] orientationObjGrp ;

	public GameObject[] pointGrp ;

	//默认坐标
	private Vector3 VZP1 = new Vector3(0.5f,0,-0.32f) ;

	/// <summary>
	/// VZP1 to VZP4 form a plain 1 by 0.64 rectangle centred on the local origin; a movable corner
	/// reaches its VZP value when DistRate is 1.
	/// </summary>
	private Vector3 VZP2 = new Vector3(-0.5f,0,-0.32f) ;

	private Vector3 VZP3 = new Vector3(0.5f,0,0.32f) ;

	private Vector3 VZP4 = new Vector3(-0.5f,0,0.32f) ;

	/// <summary>
	/// With these defaults the movable pair is uneven: DPos3 is (0.4, 0, 0.38) but DPos4 is (-0.55,
	/// 0, 0.45), so x1/z1 size one corner and x2/z2 the other.
	/// </summary>
	private float x1 = 0.4f;

	private float x2 = 0.55f;

	private float z1 = 0.38f;

	private float z2 = 0.45f;

	private float z0 = 0.32f;

	/// <summary>
	/// BPos keeps corners 3 and 4 on the plain z0 edge and spreads corners 1 and 2 on the
	/// negative-z side; DPos mirrors this.
	/// </summary>
	private Vector3 BPos1 ;

	private Vector3 BPos2 ;

	private Vector3 BPos3 ;

	private Vector3 BPos4 ;

	private Vector3 DPos1 ;

	private Vector3 DPos2 ;

	private Vector3 DPos3 ;

	private Vector3 DPos4 ;

	private Vector3 orientationARCPos ;

	private Vector3 ARCFloorPos ;

	/// <summary>
	/// Distance between a point and its own floor projection, so this is the absolute height of the
	/// orientation object.
	/// </summary>
	private float DistARCF_ARC ;

	private float DistARC_IT ;

	private float ARCF_VTx ;

	private float ARCF_VTz ;

	private float DistRate ;

	void Awake()
	{
		SetDefaultPos();
	}


	void SetDefaultPos()
	{
		DPos1 = new Vector3(0.5f,0,-1f * z0);
		DPos2 = new Vector3(-0.5f,0,-1f * z0);
		DPos3 = new Vector3(1f * x1,0,z1);
		DPos4 = new Vector3(-1f * x2,0,z2);

		BPos1 = new Vector3(1f * x2,0,-1f * z2);
		BPos2 = new Vector3(-1f * x1,0,-1f * z1);
		BPos3 = new Vector3(0.5f,0,z0);
		BPos4 = new Vector3(-0.5f,0,z0);
	}

	/// <summary>
	/// Names not listed fall to default and keep the current sizes, but SetDefaultPos still runs.
	/// The field initializers equal the "shark" set, so Awake and ReSetPos("shark") give the same
	/// corners.
	/// </summary>
	public void ReSetPos(string str)
	{
		switch(str)
		{
		case "shark":
			x1 = 0.4f;
			x2 = 0.55f;
			z1 = 0.38f;
			z2 = 0.45f;
			z0 = 0.32f;
			break;
		case "seaturtle":
			x1 = 0.4f;
			x2 = 0.55f;
			z1 = 0.38f;
			z2 = 0.45f;
			z0 = 0.32f;
			break;
		case "clownfish":
			x1 = 0.4f;
			x2 = 0.55f;
			z1 = 0.38f;
			z2 = 0.45f;
			z0 = 0.32f;
			break;
		case "dolphin":
			x1 = 0.4f;
			x2 = 0.55f;
			z1 = 0.38f;
			z2 = 0.45f;
			z0 = 0.32f;
			break;
		case "hippocampus":
			x1 = 0.46f;
			x2 = 0.6f;
			z1 = 0.38f;
			z2 = 0.45f;
			z0 = 0.32f;
			break;
		case "mantarays":
			x1 = 0.4f;
			x2 = 0.55f;
			z1 = 0.38f;
			z2 = 0.45f;
			z0 = 0.32f;
			break;
		case "octopus":
			x1 = 0.45f;
			x2 = 0.59f;
			z1 = 0.38f;
			z2 = 0.45f;
			z0 = 0.32f;
			break;
		case "whale":
			x1 = 0.48f;
			x2 = 0.55f;
			z1 = 0.38f;
			z2 = 0.45f;
			z0 = 0.32f;
			break;
		case "elephant":
			x1 = 0.48f;
			x2 = 0.55f;
			z1 = 0.38f;
			z2 = 0.45f;
			z0 = 0.32f;
			break;
		case "cat":
			x1 = 0.48f;
			x2 = 0.62f;
			z1 = 0.41f;
			z2 = 0.48f;
			z0 = 0.33f;
			break;
		case "cock":
			x1 = 0.48f;
			x2 = 0.62f;
			z1 = 0.41f;
			z2 = 0.48f;
			z0 = 0.33f;
			break;
		case "cow":
			x1 = 0.48f;
			x2 = 0.65f;
			z1 = 0.42f;
			z2 = 0.49f;
			z0 = 0.33f;
			break;
		case "dog":
			x1 = 0.48f;
			x2 = 0.62f;
			z1 = 0.41f;
			z2 = 0.48f;
			z0 = 0.33f;
			break;
		case "tiger":
			x1 = 0.48f;
			x2 = 0.62f;
			z1 = 0.43f;
			z2 = 0.49f;
			z0 = 0.33f;
			break;
		case "camel":
			x1 = 0.48f;
			x2 = 0.62f;
			z1 = 0.45f;
			z2 = 0.52f;
			z0 = 0.34f;
			break;
		case "lion":
			x1 = 0.48f;
			x2 = 0.6f;
			z1 = 0.45f;
			z2 = 0.46f;
			z0 = 0.33f;
			break;
		case "tyrannosaurus":
			x2 = 0.55f;
			x1 = 0.48f;
			z1 = 0.46f;
			z2 = 0.5f;
			z0 = 0.33f;
			break;
		default:
			break;
		}

		SetDefaultPos();
	}

	void Update()
	{
		orientationARCPos = orientationObjGrp[0].transform.position;

		ARCFloorPos = new Vector3(orientationARCPos.x,0,orientationARCPos.z);
		DistARCF_ARC = Vector3.Distance(ARCFloorPos,orientationARCPos);
		DistARC_IT = Vector3.Distance(orientationARCPos,Vector3.zero);

		ARCF_VTx = ARCFloorPos.x;
		ARCF_VTz = ARCFloorPos.z;
		// Height over distance is the sine of the view angle; 0.85 maps to 0 and 1.0 (straight
		// down) maps to 1, e.g. 0.925 gives 0.5. It is clamped, so below 0.85 the corners stay at
		// DPos or BPos; a camera at the origin divides by zero.
		DistRate = Mathf.Clamp01((DistARCF_ARC / DistARC_IT - 0.85f) / 0.15f);

		// z exactly 0 takes the BPos branch. With the defaults and DistRate 0.5, corner 3 is
		// (0.4,0,0.38) + 0.5 × ((0.5,0,0.32) − (0.4,0,0.38)) = (0.45, 0, 0.35).
		if(ARCF_VTz < 0f)
		{
			pointGrp[0].transform.localPosition = DPos1;
			pointGrp[1].transform.localPosition = DPos2;
			pointGrp[2].transform.localPosition = DPos3 + DistRate * (VZP3 - DPos3);
			pointGrp[3].transform.localPosition = DPos4 + DistRate * (VZP4 - DPos4);
		}
		else
		{
			pointGrp[0].transform.localPosition = BPos1 + DistRate * (VZP1 - BPos1);
			pointGrp[1].transform.localPosition = BPos2 + DistRate * (VZP2 - BPos2);
			pointGrp[2].transform.localPosition = BPos3;
			pointGrp[3].transform.localPosition = BPos4;
		}
	}

}
