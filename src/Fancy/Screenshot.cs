/*
 * Captures the rendered screen into a texture and saves it as a JPEG under the app's persistent
 * data folder. It can also hand the texture back as a sprite. Outside the editor it writes a
 * timestamped copy to the device camera folder, asks a Java class to scan it, and reports back
 * through SendMessage with the string "true". TakeScreenshot plays the shutter sound at once,
 * while the coroutine is still waiting for the frame to finish.
 */
using System;
using System.IO;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;

namespace Fancy
{
	public class Screenshot : MonoBehaviour
	{
		public AudioSource takePhotoSoundSource;
	
		#region External
	
		[DllImport("__Internal", EntryPoint = "_SaveImageToPhotosAlbumWithBinaryData")]
		private static extern void _SaveImageToPhotosAlbumWithBinaryData(byte[] imageBytes, long length, string gameObject, string method);
	
		#endregion
	
	
		/// <summary>
		/// The file name is fixed, so each capture replaces the previous one.
		/// </summary>
		public static string screenshotFilePath {
			get {
				return Application.persistentDataPath + "/SceenshotImage.jpg";
			}
		}
		
		public void TakeScreenshot(ScreenshotDidGenerateSprite spriteCallback, GameObject savePhotoLibraryCBObject, string savePhotoLibraryCBMethod)
		{
			StartCoroutine(SaveScreenShot(spriteCallback, savePhotoLibraryCBObject, savePhotoLibraryCBMethod));
						
			if (takePhotoSoundSource) {
				takePhotoSoundSource.Play();
			}
		}
	
		//获取截屏
		private static IEnumerator SaveScreenShot(ScreenshotDidGenerateSprite spriteCallback, GameObject savePhotoLibraryCBObject, string savePhotoLibraryCBMethod)
		{	
			Texture2D screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);  
			
			Rect rect = new Rect(0, 0, Screen.width, Screen.height);
			// ReadPixels copies from the current render target, so waiting for end of frame makes
			// it read the finished frame rather than a partly drawn one.
			yield return new WaitForEndOfFrame();      
			screenshot.ReadPixels(rect, 0, 0, true);    
			
			screenshot.Apply();
			
			// Yielding an ordinary object makes Unity resume the coroutine on the next frame.
			yield return screenshot;  
			
			byte[] bytes = screenshot.EncodeToJPG();
			File.WriteAllBytes(screenshotFilePath, bytes);
			
			// With a callback, the texture stays alive as the sprite's source and passes to the
			// receiver; without one, it is destroyed here.
			if (spriteCallback != null) {
				Sprite sprite = Sprite.Create(screenshot, new Rect(0.0f, 0.0f, screenshot.width, screenshot.height), new Vector2(0.5f, 0.5f));
				spriteCallback(sprite);
			} else {
				Destroy(screenshot);
			}
			
			if(!Application.isEditor)
			{
				SaveToPhotoLibrary(bytes, savePhotoLibraryCBObject, savePhotoLibraryCBMethod);
			}
		}
		
		private static void SaveToPhotoLibrary(byte[] bytes, GameObject callbackObject, string callbackMethod)
		{
				// The timestamp has one-second resolution, so two saves within the same second get
				// the same name and the later write replaces the earlier file.
				string FileName = "Screenshot" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg";	
				string path = "/mnt/sdcard/DCIM/Camera";
				
				if(!Directory.Exists(path))
					{
					Directory.CreateDirectory(path);
					}
				path = System.IO.Path.Combine(path, FileName);
				File.WriteAllBytes(path,bytes); 
				AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.augmreal.AugmrealActivity");	
				unityClass.CallStatic("scanPhotos", path);
				 
				callbackObject.SendMessage(callbackMethod, "true");

		}

	}

}
