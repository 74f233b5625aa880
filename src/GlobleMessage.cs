/*
 * Keeps one shared scene name string in an instance created lazily on first request.
 */
using UnityEngine;
public class GlobleMessage  {
	private string sceneNam;

	private static GlobleMessage instance;	
	/// <summary>
	/// Instances made directly with this constructor hold their own separate scene name.
	/// </summary>
	public GlobleMessage(){}
	public static GlobleMessage GetInstance(){
		if (instance == null) {
			instance = new GlobleMessage();
		}
		return instance;
	}
	public string SceneNam
	{
		get { 
			return sceneNam; 
		}
		set { 
			sceneNam = value; 
		}
	}
}
