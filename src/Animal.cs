/*
 * Moves an animal forward along its local z axis at moveSpeed every frame. It deactivates the
 * animal once it is more than 10 units behind the bunny's camera. After OutlineFlash sets the
 * alpha to 1, it fades a yellow outline on its skinned meshes. Awake turns the required collider
 * into a trigger and makes the rigidbody gravity-free and rotation-locked, so Translate alone
 * moves the animal.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class Animal : MonoBehaviour {
	public float moveSpeed=1;
	public string nameEn;
	public bool canBroadcast=true;
	internal bool canPlaySound=true;
	public AudioClip chineseNameAudio;
	public AudioClip englishNameAudio;
	private Transform trans;
	internal Animator animator;
	internal int currRoadIndex;
	private SkinnedMeshRenderer[]renderers;
	private float outlineAlpha;
	void Awake () {
		this.trans = transform;
		GetComponent<BoxCollider>().isTrigger=true;
		Rigidbody rig=this.GetComponent<Rigidbody>();
		rig.useGravity=false;
		rig.freezeRotation=true;
		this.animator=this.GetComponentInChildren<Animator>();
		// A zero speed becomes 0.01 so the animal never stands still.
		if(this.moveSpeed==0)
		{
			this.moveSpeed=0.01f;
		}
	}
	
	void Start () {
		SetOutlineAlpha(0);
	}

	void Update () {
		trans.Translate(Vector3.forward*moveSpeed*Time.deltaTime);
		if(this.trans.position.z<SceneRunningBunny.instance.bunny._camera.position.z-10)
		{
			this.gameObject.SetActive(false);
		}
		if(outlineAlpha>0)
		{
			// The outline fades at 0.5 per second, so a flash lasts two seconds, and the clamp
			// leaves the last applied alpha at exactly 0.
			outlineAlpha-=0.5f*Time.deltaTime;
			if(outlineAlpha<=0)
			{
				outlineAlpha=0;
			}
			SetOutlineAlpha(outlineAlpha);
		}
	}
	
	

	private void SetOutlineAlpha(float a){
		// Renderers are gathered once on first use, which is the call from Start, and reused
		// afterwards.
		if(this.renderers==null){
			this.renderers=transform.GetComponentsInChildren<SkinnedMeshRenderer>();
		}
		foreach(SkinnedMeshRenderer render in this.renderers){
			for(int i=0;i<render.materials.Length;i++){
				if(render.materials[i]&&render.materials[i].HasProperty("_OutlineColor")){
					render.materials[i].SetColor("_OutlineColor",new Color(1,1,0,a));
				}
			}
		}
	}
	internal void OutlineFlash(){
		this.outlineAlpha=1;
	}

	internal void ShowName(){
		SceneRunningBunny.instance.panelControl.SetName(this.nameEn);
	}
}
