/*
 * Captures a picture once the tracked target sits well inside the camera view. ReGetTexture arms a
 * check that Update runs every frame. The check uses Camera.main, and when it passes, the check is
 * disarmed and one capture starts. The capture renders AndroidCamera into an off-screen texture,
 * copies that into a Texture2D and hands it to PSceneManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TakeTextureManager : MonoBehaviour
{
	public  Camera AndroidCamera;
	public GameObject RegionObjGrp;
	public GameObject testMod;
	public Transform[] trackPointGrp;
	private string PicName;
	private static TakeTextureManager instance;
	private Dictionary<int,Vector2> viewPosDic=new Dictionary<int, Vector2>();
    private bool isCheckFourPoint;
	/// <summary>
	/// Viewport window every track point must fall inside. For example, a point at x 0.9 fails and
	/// the check repeats on the next frame.
	/// </summary>
	private float Xmin =0.12f;
	private float Xmax =0.88f;
	private float Ymin =0.08f;
	private float Ymax =0.92f;
	public static TakeTextureManager GetInstance()
	{
		if(!instance)
		{
			instance = (TakeTextureManager)FindObjectOfType(typeof(TakeTextureManager));
		}
		
		return instance;
	}

	// Use this for initialization
	void Start ()
	{
		isCheckFourPoint = false;
	}

    public void ReGetTexture()
    {
        isCheckFourPoint = true;
    }

	// Update is called once per frame
	void Update ()
	{
		if(isCheckFourPoint)
		{
			if(AreAllPointInOptimalArea())
			{
				isCheckFourPoint = false;
				TakeTexture("anyTextureStr");
			}
		}
	}
	
	bool AreAllPointInOptimalArea()
	{
		// An empty trackPointGrp passes at once.
		for(int i=0;i<trackPointGrp.Length;i++)
		{
			Vector3 vpPoint = Camera.main.WorldToViewportPoint(trackPointGrp[i].position);
			if(!IsViewportPointVisible(vpPoint))
			{
				return false;
			}
		}
		return true;
	}
	
	bool IsViewportPointVisible(Vector3 vpPoint)
	{
		return	vpPoint.x >= Xmin && 
				vpPoint.x <= Xmax && 
				vpPoint.y >= Ymin && 
				vpPoint.y <= Ymax && 
				vpPoint.z >= Camera.main.nearClipPlane && 
				vpPoint.z <= Camera. main.farClipPlane;
	}
	
	public void TakeTexture(string str)
	{ 
		 PicName =str;
		 StartCoroutine(CaptureCamera());
	}

	private IEnumerator CaptureCamera()
	{
		// Waits until rendering has finished for this frame before reading pixels.
		yield return new WaitForEndOfFrame();

    	Rect size = new Rect(0, 0, 1422,1024);
    	RenderTexture rt = new RenderTexture((int)size.width, (int)size.height,0);
        AndroidCamera.targetTexture = rt;
        AndroidCamera.Render();

		// ReadPixels copies from the active render texture, so the texture must be active during
		// the read. Both the camera target and the active texture are cleared afterwards, so later
		// frames render to the screen again.
		RenderTexture.active = rt;
		Texture2D screenShot = new Texture2D((int)size.width, (int)size.height, TextureFormat.RGB24, false);
		screenShot.ReadPixels(size, 0, 0);
    	screenShot.Apply();
		AndroidCamera.targetTexture = null;
		RenderTexture.active = null;
		Destroy(rt);
		
		PSceneManager.GetInstance().SetProtagonistObjTex(screenShot);
		
        if (testMod != null)
        { 
            testMod.renderer.material.mainTexture = screenShot;
        }
	}
}
