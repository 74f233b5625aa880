/*
 * Provides a lazily found scene instance through GetInstance and an internal LG_Num key constant;
 * its Start and Update do nothing.
 */
using UnityEngine;
using LitJson;

public class NewMainMenuManager : MonoBehaviour {

	internal const string LG_Num = "LG_Num";
	private static NewMainMenuManager instance;
	
	public static NewMainMenuManager GetInstance()
	{
		if ( !instance )
		{
			instance = (NewMainMenuManager ) FindObjectOfType( typeof(NewMainMenuManager ) );
			if ( !instance )
				Debug.LogError( "Need one active Class script on a GameObject", instance );
		}
		return instance;
	}
	
	
	void Start () {
	
		
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
