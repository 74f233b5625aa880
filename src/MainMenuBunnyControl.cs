using UnityEngine;

//Class : MainMenuBunnyControl

public class MainMenuBunnyControl : MonoBehaviour
{
	public Animator anim;
	public AudioSource voice;


	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnMouseDown()
	{

		anim.SetBool ("pose",true);
		voice.Play ();
	}

	void OnMouseUp()
	{
		anim.SetBool ("pose",false);
	}



}
