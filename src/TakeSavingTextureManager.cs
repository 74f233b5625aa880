/*
 * Renders the assigned camera into a 2048 by 2048 render texture, reads the pixels into a texture,
 * and writes them as a PNG, named by the string given to TakeTexture, into the persistent data
 * folder.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class TakeSavingTextureManager : MonoBehaviour {

	public Camera camera;

	public GameObject testObj;

	string PicName;

	private static TakeSavingTextureManager instance;
	
	public static TakeSavingTextureManager GetInstance() {
		
		if(!instance) {
			instance = (TakeSavingTextureManager) FindObjectOfType(typeof(TakeSavingTextureManager));
			
			if(!instance) {

			}
		}
		
		return instance;
	}

	public void TakeTexture(string str) {

		PicName = str;

		StartCoroutine(CaptureCamera());
	}

	IEnumerator CaptureCamera() {
		
		// Waits for the end of the frame so the pixels are read after the frame's rendering.
		yield return new WaitForEndOfFrame ();
		
		Rect rect = new Rect (0, 0, 2048, 2048);

		RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 0);

		camera.targetTexture = rt;

		camera.Render();

		RenderTexture.active = rt;
		
		Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);

		screenShot.ReadPixels(rect, 0, 0);

		screenShot.Apply();

		if(testObj != null) {

			testObj.renderer.material.mainTexture = screenShot;
		}

		// Restoring the camera and the active target lets the camera draw to the screen again.
		camera.targetTexture = null;

		RenderTexture.active = null; 

		Destroy(rt);

		byte[] bytes = screenShot.EncodeToPNG();
		
		string filename = Application.persistentDataPath + "/" + PicName + ".png";
		
		File.WriteAllBytes(filename, bytes);

		// The texture is kept only when it is shown on testObj; otherwise it is destroyed after
		// encoding.
		if(testObj == null) {

			Destroy(screenShot);
		}
		
	}
}
