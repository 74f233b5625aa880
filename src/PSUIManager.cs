/*
 * Runs the scene's interface: panel visibility, names narrated in two languages, photo capture and
 * sharing, and the back key. Awake resets the panels and takes the scene number from
 * PSceneManager. It then loads three clips for every sound name in that scene's book: main
 * language, second language and commentary, each keyed by name plus suffix in LanguageSoundsDic.
 * Buttons arrive through OnButtonClick. ReadName alternates the two languages for the name set by
 * SetReadName and may queue commentary with Invoke. takePhoto sets isShareState, which blocks
 * narration until Escape or the cancel button clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Runtime.InteropServices;

public class PSUIManager : MonoBehaviour
{

	/// <summary>
	/// Caches the first PSUIManager found in the scene and returns null when there is none; the
	/// Unity bool check also searches again once the cached object has been destroyed.
	/// </summary>
	public static PSUIManager GetInstance() {  
		//判断instance是否已经存在  
		if (!instance) {  
			//在场景中找PSUIManager的类  
			instance = (PSUIManager)FindObjectOfType(typeof(PSUIManager));  
			if (!instance){ 

			}
		}  
		//返回创建出来的实例  
		return instance;  
	}
	
	public GameObject[] UIPanelGrp; 
	public GameObject UIPhotoImage; 
	/// <summary>
	/// Set by takePhoto and cleared by Escape or btnCancle; while it is true, AnAudioSourcePlay
	/// plays nothing.
	/// </summary>
	public bool isShareState;
	/// <summary>
	/// While true, btnReGetTex is ignored.
	/// </summary>
	public bool isPMove;
	
	private int sceneNum ;
	
	private static PSUIManager instance = null;

	[DllImport("__Internal", EntryPoint = "_SaveImageToPhotosAlbumWithBinaryData")]
	private static extern void _SaveImageToPhotosAlbumWithBinaryData(byte[] imageBytes, long length, string gameObject, string method);

	/// <summary>
	/// Suffixes appended to a sound name to form dictionary keys and resource file names.
	/// </summary>
	string LG_Main = string.Empty;
	string LG_Second  = string.Empty;
	string LG_Commentary  = "_commentary";
	/// <summary>
	/// 1 when the main language is the _c set and 0 for _e; it names the LG folder and gates
	/// commentary in ReadDCN.
	/// </summary>
	int MainLG_num = 1;
	int languageNum;
	/// <summary>
	/// The parity of this counter chooses what ReadName plays next: even means the main language,
	/// odd means the second.
	/// </summary>
	int readNameNum;
	int Second_num;
	bool isReadCN;
	string TrackName;


	List<GameObject> SoundsObjList = new List<GameObject>();
	Dictionary<string, AudioClip> LanguageSoundsDic = new Dictionary<string, AudioClip>();
	

	void Awake()
	{
		UIInitialize();
		// sceneNum must be set before InitialieLanguageSounds, which uses it for folder paths and
		// to pick the book list.
		sceneNum = PSceneManager.GetInstance().sceneNum;

		// "None" means no track: ReadName and ReadDCNStop do nothing until SetReadName supplies a
		// name.
		TrackName = "None" ;

		InitialieLanguageSounds();
	}

	void InitialieLanguageSounds()
	{
		///<summary>
		///根据主张语言读取内容
		///<param name="_c">国语</param>
		///<param name="_e">英语</param>
		///</summary>
		string LGM_c = "_c";
		string LGM_e = "_e";
		///<summary>
		///根据第二语言读取内容
		///<param name="_c">国语</param>
		///<param name="_e">英语</param>
		///<param name="_f">法语</param>
		///<param name="_g">日语</param>
		///</summary>
		string LGS_c = "_c" ;
		string LGS_e = "_e" ;
		string LGS_f = "_f" ;
		string LGS_g = "_g" ;
		
		// LG_Main is fixed to the _c set here, so the else branch below runs, setting MainLG_num
		// to 1 and calling IsIntl(false).
		LG_Main = LGM_c;
		// GetInt returns 0 for a missing key. Any value outside 1 to 3 leaves LG_Second empty and
		// Second_num 0, so the second-language key is the bare sound name, loaded from folder LG0.
		// A value of 2 gives suffix "_f" and folder LanguageSounds/LG2/<scene>/.
		languageNum = PlayerPrefs.GetInt("LG_Num");

		
		if(LG_Main == LGM_e)
		{
			MainLG_num = 0 ;

			SignTextManager.GetInstance().IsIntl(true);	
		}
		else
		{
			MainLG_num = 1;

			SignTextManager.GetInstance().IsIntl(false);	
		}
		
		
		if(languageNum == 1)
		{
			if(LG_Main == LGM_e)
			{
				LG_Second = LGS_c;
				Second_num = 1 ;
			}
			else
			{
				LG_Second = LGS_e;
				Second_num = 0 ;
			}
			
		}
		else if(languageNum == 2)
		{
			LG_Second = LGS_f;
			Second_num = languageNum ;
		}
		else if(languageNum == 3)
		{
			LG_Second = LGS_g;
			Second_num = languageNum ;
		}
		
		// For scene 1, main clips load from LanguageSounds/LG1/1/ as name + "_c", and commentary
		// loads from LanguageSounds/LG_Commentary/1/ as name + "_commentary".
		string LGMFileDir = "LanguageSounds/" + "LG" + MainLG_num + "/" + sceneNum + "/" ;
		string LGSFileDir = "LanguageSounds/" + "LG" + Second_num + "/" + sceneNum + "/" ;
		string commentaryFileDir = "LanguageSounds/" + "LG_Commentary" + "/" + sceneNum + "/" ;

		// Scenes outside 1 to 4 load nothing, and the ContainsKey checks in the reading methods
		// then skip playback.
		if(sceneNum == 1)
		{
			for(int i = 0 ; i < BookStore.Instance.Book1Sounds.Length ; i++ )
			{
				string filename = BookStore.Instance.Book1Sounds[i] ;
				AudioClip LGM_AudioClip = Resources.Load<AudioClip>(LGMFileDir + filename + LG_Main) ;
				AudioClip LGS_AudioClip = Resources.Load<AudioClip>(LGSFileDir + filename + LG_Second) ;
				AudioClip LGSCommentary_AudioClip = Resources.Load<AudioClip>(commentaryFileDir + filename + LG_Commentary) ;

				// Add throws on a repeated key, so a sound name listed twice in a book list aborts
				// the loading. A clip missing from Resources is stored as null and later skipped
				// by ACPlay.
				LanguageSoundsDic.Add(filename + LG_Main , LGM_AudioClip) ;
				LanguageSoundsDic.Add(filename + LG_Second , LGS_AudioClip) ;
				LanguageSoundsDic.Add(filename + LG_Commentary , LGSCommentary_AudioClip) ;
			}
		}
		else if(sceneNum == 2)
		{
			for(int i = 0 ; i < BookStore.Instance.Book2Sounds.Length ; i++ )
			{
				string filename = BookStore.Instance.Book2Sounds[i] ;
				AudioClip LGM_AudioClip = Resources.Load<AudioClip>(LGMFileDir + filename + LG_Main) ;
				AudioClip LGS_AudioClip = Resources.Load<AudioClip>(LGSFileDir + filename + LG_Second) ;
				AudioClip LGSCommentary_AudioClip = Resources.Load<AudioClip>(commentaryFileDir + filename + LG_Commentary) ;

				LanguageSoundsDic.Add(filename + LG_Main , LGM_AudioClip) ;
				LanguageSoundsDic.Add(filename + LG_Second , LGS_AudioClip) ;
				LanguageSoundsDic.Add(filename + LG_Commentary , LGSCommentary_AudioClip) ;
			}
		}
		else if(sceneNum == 3)
		{
			for(int i = 0 ; i < BookStore.Instance.Book3Sounds.Length ; i++ )
			{
				string filename = BookStore.Instance.Book3Sounds[i] ;
				AudioClip LGM_AudioClip = Resources.Load<AudioClip>(LGMFileDir + filename + LG_Main) ;
				AudioClip LGS_AudioClip = Resources.Load<AudioClip>(LGSFileDir + filename + LG_Second) ;
				AudioClip LGSCommentary_AudioClip = Resources.Load<AudioClip>(commentaryFileDir + filename + LG_Commentary) ;

				LanguageSoundsDic.Add(filename + LG_Main , LGM_AudioClip) ;
				LanguageSoundsDic.Add(filename + LG_Second , LGS_AudioClip) ;
				LanguageSoundsDic.Add(filename + LG_Commentary , LGSCommentary_AudioClip) ;
			}
		}
		else if(sceneNum == 4)
		{
			for(int i = 0 ; i < BookStore.Instance.Book4Sounds.Length ; i++ )
			{
				string filename = BookStore.Instance.Book4Sounds[i] ;
				AudioClip LGM_AudioClip = Resources.Load<AudioClip>(LGMFileDir + filename + LG_Main) ;
				AudioClip LGS_AudioClip = Resources.Load<AudioClip>(LGSFileDir + filename + LG_Second) ;
				AudioClip LGSCommentary_AudioClip = Resources.Load<AudioClip>(commentaryFileDir + filename + LG_Commentary) ;

				LanguageSoundsDic.Add(filename + LG_Main , LGM_AudioClip) ;
				LanguageSoundsDic.Add(filename + LG_Second , LGS_AudioClip) ;
				LanguageSoundsDic.Add(filename + LG_Commentary , LGSCommentary_AudioClip) ;
			}
		}

		SignTextManager.GetInstance().UpdateSignText();

	}


	/// <summary>
	/// Indexes the dictionary directly, so a key that was never added throws KeyNotFoundException;
	/// callers in this class check ContainsKey first.
	/// </summary>
	public void AnAudioSourcePlay(string ASName)
	{
		if(GetInstance().isShareState == false)
		{
			ACPlay( LanguageSoundsDic[ ASName ] , 1f);
		}
	}

	
	/// <summary>
	/// Stops every tracked clip first, so only one narration plays at a time. Each clip gets a
	/// temporary object that destroys itself after clip.length seconds; keeping it in SoundsObjList
	/// lets StopSounds cut it short.
	/// </summary>
	private void ACPlay( AudioClip clip , float volume)
	{
		StopSounds();
		if(clip)
		{
			GameObject soundObj = new GameObject("Sound_" + clip.name);
			SoundsObjList.Add(soundObj) ;
			AudioSource asource = soundObj.AddComponent<AudioSource>();
			asource.clip = clip;
			asource.loop = false;
			asource.volume = volume;
			asource.Play();
			
			Destroy(soundObj, clip.length);
		}
	}

	public void StopSounds()
	{
		foreach(GameObject soundObj in SoundsObjList)
		{
			// Objects already destroyed after their clip ended compare equal to null and are
			// skipped.
			if(soundObj != null)
			{
				Destroy(soundObj);
			}
		}
		SoundsObjList.Clear();
	}


	/// <summary>
	/// Panel 0 is left as it is; resetting readNameNum makes the next ReadName start with the main
	/// language.
	/// </summary>
	public void UIInitialize()
	{
		UIPanelShow(  1 );
		UIPanelHide(  2 );
		UIPanelHide(  3 );
		UIPanelHide(  4 );
		readNameNum = 0 ;
		SoundManager.GetInstance().StopAll();
	}


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		//通过ESC键退出图书播放界面
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// In share mode, Escape does what btnCancle does, without the button sound; otherwise
			// it leaves for the book content scene.
			if(isShareState == true)
			{
				isShareState = false;
				SoundManager.GetInstance().isShare = false;
				ProtagonistMoveManager.GetInstance().isPSShare = false;
				UIPanelSetPlay();
				if(sceneNum == 1)
				{
					SoundManager.GetInstance().Play("waterSound", false);
				}
			}
			else
			{
				MainAppManager.GetInstanse().LoadSceneAssetBundle("tuse_BookContent");
			}
		}
	}

	///<summary>
	///UIPanelHide用于将Panel移动到界面之外，用于隐藏panel
	///</summary>
	public void UIPanelHide(int PanelNumber)
	{
		// Panels 0 and 4 are switched off. The rest stay active and are moved to x = 2000, so
		// UIPanelHide(2) sets (2000, 0, 0), and UIPanelShow returns them to the local origin.
		if(PanelNumber == 0 || PanelNumber == 4)
		{
			UIPanelGrp[PanelNumber].SetActive(false);
		}
		else
		{
			UIPanelGrp[PanelNumber].transform.localPosition = new Vector3(2000, 0, 0);
		}
	}

	///<summary>
	///UIPanelShow用于将Panel移动到适当的位置
	///</summary>
	public void UIPanelShow(int PanelNumber)
	{
		if( PanelNumber == 0 || PanelNumber == 4 )
		{
			UIPanelGrp[PanelNumber].SetActive(true);
		}
		else
		{
			UIPanelGrp[PanelNumber].transform.localPosition =  Vector3.zero;
		}

	}


	public void UIPanelSetPlay()
	{
		// Play layout: panels 0 and 2 are shown, panels 1 and 3 are hidden, and panel 4 is
		// untouched.
		UIPanelShow( 0 );
		UIPanelHide( 1 );
		UIPanelShow( 2 );
		UIPanelHide( 3 );
	}

	void takePhoto()
	{
		isShareState = true;
		// Cancels any pending ReadDCN, so commentary cannot start during the capture.
		CancelInvoke();
		SoundManager.GetInstance().isShare = true;
		ProtagonistMoveManager.GetInstance().isPSShare = true;
		// The coroutine runs only as far as its WaitForEndOfFrame here, so the hides below still
		// take effect before the frame renders and panels 1 to 3 stay out of the picture.
		StartCoroutine(TakePicFromCam());
		UIPanelHide(1);
		UIPanelHide(2);
		UIPanelHide(3);
	}
	
	IEnumerator TakePicFromCam()
	{
		// ReadPixels copies from the rendered frame, which is complete only at the end of the
		// frame.
		yield return new WaitForEndOfFrame();
		int width = Screen.width, height = Screen.height;
		// The texture covers the whole screen without alpha; only the encoded bytes are used after
		// it is destroyed.
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		byte[] bytes = tex.EncodeToJPG();
		
		// The album copy is written before the share file, and both get the same JPG bytes; where
		// the album cannot be written (no device gallery), the share still goes on.
		try
		{
			SaveToPhotoLibrary(bytes);
		}
		catch(Exception e)
		{
			Debug.LogWarning("Photo not saved to the album: " + e.Message);
		}
		
		Destroy(tex);
		//First, save the captured image into the phone's memory.
		File.WriteAllBytes(Fancy.Screenshot.screenshotFilePath, bytes);
		
		//Second,load picture.
		StartCoroutine(LoadImage("ScreenShot"));
	}
	
	IEnumerator LoadImage(string filename)
	{
		// Reads the file just written back from disk, so the preview shows what will be shared.
		WWW www = new WWW("file://" + Fancy.Screenshot.screenshotFilePath);
		yield return www;
		//第三，把图片取出来，放到界面上显示
		Texture2D tex = www.texture;
		// Vector2.zero puts the sprite's pivot at its bottom-left corner.
		Sprite sp = Sprite.Create(tex,new Rect(0,0,tex.width,tex.height),Vector2.zero);
		UIPhotoImage.GetComponent<Image>().sprite = sp;

		//第四，显示分享界面，隐藏拍照界面
		UIPanelHide(  1 );
		UIPanelHide(  2 );
		UIPanelShow(  3 );
		if(www.error == null)
		{
		}
		www.Dispose();
	}
	
	/// <summary>
	/// Both share methods send the file written by TakePicFromCam, so they rely on a capture having
	/// finished.
	/// </summary>
	void SharePhotoToWechat()
	{
		Fancy.SocialShare.Instance().ShareImageToWeixin(Fancy.Screenshot.screenshotFilePath);
	}
	
	void SharePhotoToMoments()
	{
		Fancy.SocialShare.Instance().ShareImageToWeixinMoments(Fancy.Screenshot.screenshotFilePath);
	}
	
	/// <summary>
	/// The album file is named by the current time to the second, so two captures within one second
	/// write the same file. The directory is created when missing, then a static Java method is
	/// called with the path so the gallery picks the file up.
	/// </summary>
	static void SaveToPhotoLibrary(byte[] bytes)
	{
		//保存图片到手机相册
		string filename = "Screenshot" + DateTime.Now.ToString ("yyyyMMddHHmmss") + ".jpg";
		string fileLocalPath = "/mnt/sdcard/DCIM/Camera";
		if(!Directory.Exists(fileLocalPath))
			Directory.CreateDirectory( fileLocalPath );
		fileLocalPath  = Path.Combine( fileLocalPath , filename);
		File.WriteAllBytes(fileLocalPath , bytes);
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.teltano.TeltanoActivity");
		//to scan
		jc.CallStatic("scanPhotos", new object[] {fileLocalPath});
	}
	
	/// <summary>
	/// Toggles between the default and front camera: from default it goes to front, and from any
	/// other direction back to default. The camera is stopped and deinitialised first because the
	/// direction is chosen only in Init.
	/// </summary>
	public void SwitchCamera()
	{
		Vuforia.CameraDevice camDevice = Vuforia.CameraDevice.Instance;
		bool isFlip = camDevice.GetCameraDirection() == Vuforia.CameraDevice.CameraDirection.CAMERA_DIRECTION_DEFAULT;
		camDevice.Stop();
		camDevice.Deinit();
		Vuforia.CameraDevice.CameraDirection camDirection = (isFlip) ? Vuforia.CameraDevice.CameraDirection.CAMERA_DIRECTION_FRONT : Vuforia.CameraDevice.CameraDirection.CAMERA_DIRECTION_DEFAULT;
		camDevice.Init(camDirection);
		camDevice.Start();
	}

	/// <summary>
	/// Shows panels 0 and 1 and hides panels 2 to 4; btnConfirm calls it.
	/// </summary>
	public void NoActivateRemind()
	{
		UIPanelShow(  0 );
		UIPanelShow(  1 );
		UIPanelHide(  2 );
		UIPanelHide(  3 );
		UIPanelHide(  4 );
	}

	/// <summary>
	/// Finds the VuforiaBehaviour once and keeps it in vBehaviour, which is declared further down.
	/// </summary>
	private Vuforia.VuforiaBehaviour GetVuforiaBehaviour()
	{
		if(vBehaviour == null)
		{
			vBehaviour = FindObjectOfType<Vuforia.VuforiaBehaviour>();
		}
		return vBehaviour;
	}

	/// <summary>
	/// Only a new name stops playback, cancels pending commentary and resets the language toggle;
	/// repeating the current name changes nothing.
	/// </summary>
	public void SetReadName(string nam)
	{

		if(TrackName != nam)
		{
			ReadDCNStop();
			readNameNum = 0 ;
			TrackName = nam;
		}
	}

	/// <summary>
	/// Plays the second language without advancing readNameNum; the sign text changes even when no
	/// clip exists.
	/// </summary>
	public void ReadSecondName()
	{
		if(LanguageSoundsDic.ContainsKey(TrackName + LG_Second))
		{
			AnAudioSourcePlay(TrackName + LG_Second);
		}
		SignTextManager.GetInstance().SetSignText(TrackName + LG_Second);
	}

	/// <summary>
	/// With the counter at 0, the main clip plays and ReadDCN is queued for 2 s; at 1, that is
	/// cancelled, sound stops and the second clip plays; at 2, it starts over with the main clip.
	/// </summary>
	void ReadName()
	{
		if(TrackName != "None")
		{
			if(readNameNum % 2 == 0)
			{
				if(LanguageSoundsDic.ContainsKey(TrackName + LG_Main))
				{
					AnAudioSourcePlay(TrackName + LG_Main);
				}
				isReadCN = true;
				// Invoke finds the method by name, so renaming ReadDCN leaves this call doing
				// nothing.
				Invoke("ReadDCN", 2f);
				readNameNum ++ ;
				SignTextManager.GetInstance().SetSignText(TrackName + LG_Main);
			}
			else
			{
				ReadDCNStop();
				if(LanguageSoundsDic.ContainsKey(TrackName + LG_Second))
				{
					AnAudioSourcePlay(TrackName + LG_Second);
				}
				isReadCN = false;
				readNameNum ++ ;
				SignTextManager.GetInstance().SetSignText(TrackName + LG_Second);
			}
		}
		
	}

	private Vuforia.VuforiaBehaviour vBehaviour;
	
	void ReadDCN()
	{
		// isReadCN is false once the second language was chosen, so a call arriving after that
		// toggle plays nothing; commentary plays only with the _c main language.
		if(isReadCN && MainLG_num == 1)
		{
			if( LanguageSoundsDic.ContainsKey(TrackName + LG_Commentary) )
			{
				AnAudioSourcePlay(TrackName + LG_Commentary);
			}
		}
	}

	public void ReadDCNStop()
	{
		// CancelInvoke stops every pending Invoke on this component, not only ReadDCN.
		CancelInvoke();
		if(TrackName != "None")
		{
			StopSounds();
		}
	}


	public void OnButtonClick( string  ButtonName)
	{
		// Every click first cancels the protagonist's pending move; unknown button names then do
		// nothing.
		ProtagonistMoveManager.GetInstance().CancelInvokeToMove();
		switch(ButtonName)
		{
		case "btnBack1":
			CancelInvoke();
			MainAppManager.GetInstanse().LoadSceneAssetBundle("tuse_BookContent");
			break;
		case "btnBack2":
			CancelInvoke();
			MainAppManager.GetInstanse().LoadSceneAssetBundle("tuse_BookContent");
			break;
		case "btnTakePhoto":
			takePhoto();
			SoundManager.GetInstance().Play("takePhoto", false);
			break;
		case "btnReGetTex":
			// Runs only while PSceneManager reports isStartAnFinish and isPMove is false.
			// UIInitialize resets the panels and the name toggle and stops SoundManager sounds
			// before the button sound plays. ReadDCNStop stops only clips created by ACPlay, so it
			// does not cut that sound.
			if(PSceneManager.GetInstance().isStartAnFinish && !isPMove)
			{
				CancelInvoke();
				UIInitialize();
				SoundManager.GetInstance().Play("button", false);
				PSceneManager.GetInstance().ReGetTex();
				ReadDCNStop();
			}
			break;
		case "btnReadName":
			ReadName();
			break;
		case "btnCancle":
			isShareState = false;
			SoundManager.GetInstance().isShare = false;
			ProtagonistMoveManager.GetInstance().isPSShare = false;
			UIPanelSetPlay();
			SoundManager.GetInstance().Play("button", false);
			// Leaving share mode in scene 1 restarts waterSound, just as the Escape path does.
			if(sceneNum == 1)
			{
				SoundManager.GetInstance().Play("waterSound", false);
			}
			break;
		case "btnShareWCSession":
			SharePhotoToWechat();
			SoundManager.GetInstance().Play("button", false);
			break;
		case "btnShareWCTimeline":
			SharePhotoToMoments();
			SoundManager.GetInstance().Play("button", false);
			break;
		case "btnConfirm":
			NoActivateRemind();
			SoundManager.GetInstance().Play("button", false);
			break;
		default:
			break;
		}
	}

}
